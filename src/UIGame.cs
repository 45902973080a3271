using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// UIGame is in charge of the game screen.
/// </summary>
[DisallowMultipleComponent]
public class UIGame : MonoBehaviour
{
    #region "UIGame member variables"

    /// <summary>
    /// These values represent the current selection state in the game.
    /// </summary>
    public enum SelectionState
    {
        SelectingRow,
        SelectingColumn,
        Hit,
        Wrong,
        Miss
    };

    #endregion

    #region "UIGame variables"

    public SelectionState CurrentSelectionState
    {
        get { return _currentSelectionState; }
        private set { _currentSelectionState = value; }
    }

    /// <summary>
    /// This game object holds the letter grid.
    /// </summary>
    [SerializeField]
    private GameObject _letterGridGameObject;

    /// <summary>
    /// this gameobject holds the column sector game objects.
    /// </summary>
    [SerializeField]
    private GameObject[] _columnSelectorGameObjectArray;

    /// <summary>
    /// this is an array of float values that represent the possible movement speeds for the selector.
    /// </summary>
    [SerializeField]
    private float[] _selectorMovementSpeedPossibilityFloatArray;

    /// <summary>
    /// this gameobject holds the row sector game objects.
    /// </summary>
    [SerializeField]
    private GameObject[] _rowSelectorGameObjectArray;

    /// <summary>
    /// This is the button that contains the letter grid.
    /// </summary>
    [SerializeField]
    private Button _letterGridButton;

    /// <summary>
    /// This is the game object that holds tells which letters were hit or missed.
    /// </summary>
    [SerializeField]
    private GameObject _xMarksGameObject;

    /// <summary>
    /// This is a game object that holds the text that displays the resulting word.
    /// </summary>
    [SerializeField]
    private GameObject _letterSpaceGameObject;

    /// <summary>
    /// This is a game object that holds the text that displays a win or lose.
    /// </summary>
    [SerializeField]
    private TextMeshProUGUI _winLoseTextMeshProUgui;

    [SerializeField]
    private Transform _snowballTransform;

    [SerializeField]
    private Transform _snowmanTransform;

    [SerializeField]
    private GameObject _snowballsGameObject;

    [SerializeField]
    private GameObject _gemsGameObject;

    /// <summary>
    /// This is the game object that holds the 5 row selector game objects.
    /// </summary>
    [SerializeField]
    private GameObject _rowSelectorGameObjectArrayParentGameObject;

    /// <summary>
    /// This is a reference to the UIController.
    /// </summary>
    private UIController _uiController;

    /// <summary>
    /// This is a reference to the UITutorial class.
    /// </summary>
    private UITutorial _uiTutorial;

    /// <summary>
    /// This is a reference to the UIAnimator class.
    /// </summary>
    private UIAnimator _uiAnimator;

    /// <summary>
    /// This is a reference to the UIDifficultySelect class.
    /// </summary>
    private UIDifficultySelect _uiDifficultySelect;

    /// <summary>
    /// This is a reference to the FlyByText class.
    /// </summary>
    private FlyByText _flyByText;

    /// <summary>
    /// This is the endless pulse of the win or lose text, replaced at each end of a round.
    /// </summary>
    private Sequence _winLoseSequence;

    /// <summary>
    /// This is the movement speed for the selector.
    /// </summary>
    private float _selectorMovementSpeed;

    /// <summary>
    /// This is a reference to the UISpin class.
    /// </summary>
    private UISpin _uiSpin;

    /// <summary>
    /// This array of TextMeshPro gameobjects holds all the letters for selection.
    /// </summary>
    private TextMeshProUGUI[] _letterGridTextMeshProUguiArray;

    /// <summary>
    /// This variable stores the current UIGame state.
    /// </summary>
    private SelectionState _currentSelectionState;

    /// <summary>
    /// This variable stores the current row selected.
    /// </summary>
    private int _rowSelected;

    /// <summary>
    /// This variable stores the current column selected.
    /// </summary>
    private int _columnSelected;

    /// <summary>
    /// This is an array of chars that stores the characters that have already been selected.
    /// </summary>
    private char[] _selectedCharArray;

    /// <summary>
    /// This tells how many snowballs have been used in the game.
    /// </summary>
    private int _snowballsUsed;

    /// <summary>
    /// This holds a array of text mesh pros whom are X's that represents whether a letter was hit or miss.
    /// </summary>
    private TextMeshProUGUI[] _xMarksTextMeshProUguiArray;

    /// <summary>
    /// This is a reference to the Dictionary class.
    /// </summary>
    private Dictionary _dictionary;

    /// <summary>
    /// This is an array of char that represents the actual random chars of the word guessed.
    /// </summary>
    private char[] _wordToGuessCharArray;

    /// <summary>
    /// This is an array of booleans that tells which letters of the word have been guessed or not.
    /// </summary>
    private bool[] _letterGuessedBoolArray;

    /// <summary>
    /// This is an array of game object images that displays a picture a white for each _character of the word.
    /// </summary>
    private Image[] _lettersSpaceImageArray;

    /// <summary>
    /// This is an array of text mesh pro gameobjects that represents the characters from the word chosen.
    /// </summary>
    private TextMeshProUGUI[] _lettersInWordTextMeshProUguiArray;

    /// <summary>
    /// This is a char that represents the character that spins.
    /// </summary>
    private char _spunChar;

    /// <summary>
    /// This tells whether the player has won the game or not.
    /// </summary>
    private bool _win;

    /// <summary>
    /// This is an array of Snowball classes that represents all of the snowballs in the game.
    /// </summary>
    private Snowball[] _snowballsGameObjectSnowballArray;

    /// <summary>
    /// This tells the amount of snowballs in the snowball slots.
    /// </summary>
    private int _maxNumberOfSnowballs;

    private AnimalController _animalController;

    private PowerUpSpawner _powerUpSpawner;

    private Gem[] _gemGridGemArray;

    #endregion

    #region "UIGame methods"

    #region "UIGame Unity methods"

    /// <summary>
    /// This is the Unity method that is called on the first frame.
    /// This is used to initialize _uiAnimator pointer.
    /// </summary>
    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiTutorial = FindObjectOfType<UITutorial>();
        _uiAnimator = GetComponent<UIAnimator>();
        _uiDifficultySelect = FindObjectOfType<UIDifficultySelect>();
        _flyByText = FindObjectOfType<FlyByText>();
        _uiSpin = FindObjectOfType<UISpin>();
        _currentSelectionState = SelectionState.SelectingRow;
        _letterGridTextMeshProUguiArray = _letterGridGameObject.GetComponentsInChildren<TextMeshProUGUI>();

        // Initial players shot is one because of the spun character.
        _snowballsUsed = 1;

        _xMarksTextMeshProUguiArray = _xMarksGameObject.GetComponentsInChildren<TextMeshProUGUI>();
        _dictionary = FindObjectOfType<Dictionary>();
        _lettersSpaceImageArray = _letterSpaceGameObject.GetComponentsInChildren<Image>();
        int imageArrayLength = _lettersSpaceImageArray.Length;
        _lettersInWordTextMeshProUguiArray = new TextMeshProUGUI[imageArrayLength];
        for (int i = 0; i < imageArrayLength; i++)
        {
            _lettersInWordTextMeshProUguiArray[i] = _lettersSpaceImageArray[i].GetComponentInChildren<TextMeshProUGUI>();
        }

        // Gets the snowball slots
        _snowballsGameObjectSnowballArray = _snowballsGameObject.GetComponentsInChildren<Snowball>();
        _snowballsGameObject.SetActive(false);
        _snowmanTransform.gameObject.SetActive(false);
        // The extra slot counts the spun character, which takes the first entry of the selected
        // character array without using a thrown snowball.
        _maxNumberOfSnowballs = _snowballsGameObjectSnowballArray.Length + 1;
        // One entry per possible pick including the spun character, so with 15 snowball slots this
        // holds 16 characters.
        _selectedCharArray = new char[_maxNumberOfSnowballs];
        _animalController = FindObjectOfType<AnimalController>();
        _powerUpSpawner = FindObjectOfType<PowerUpSpawner>();
        _gemGridGemArray = _gemsGameObject.GetComponentsInChildren<Gem>();
    }

    /// <summary>
    /// This is the Unity method that is called on the first frame.
    /// </summary>
    private void Start()
    {
        _snowmanTransform.gameObject.SetActive(false);
    }

    #endregion

    #region "UIGame Display and Hide methods"

    /// <summary>
    /// This method displays the UI.
    /// </summary>
    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }

        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.Game);
        GameController.Instance.IncrementPlayGameCounter();

        // Each round starts from the full count taken in Awake; Medium and Hard lower it below.
        _maxNumberOfSnowballs = _snowballsGameObjectSnowballArray.Length + 1;
        _spunChar = _uiSpin.SpinChar;
        _selectedCharArray[0] = _spunChar;
        _win = false;

        GenerateLetterGrid();
        GenerateWordBlanks();
        GemController.Instance.SpawnGems();
        _snowmanTransform.gameObject.SetActive(true);
        _snowballsGameObject.SetActive(true);
        _powerUpSpawner.StartSpawning();
        _animalController.gameObject.SetActive(true);

        StartCoroutine("AnimateRowSelectorEnumerator");

        if (_uiDifficultySelect.CurrentDifficulty == UIDifficultySelect.Difficulty.Easy)
        {
            _selectorMovementSpeed = _selectorMovementSpeedPossibilityFloatArray[0];
        }
        else if (_uiDifficultySelect.CurrentDifficulty == UIDifficultySelect.Difficulty.Medium)
        {
            _selectorMovementSpeed = _selectorMovementSpeedPossibilityFloatArray[1];

            // Medium keeps snowball slots 0 to 11 visible and hides the rest, giving 12 throws
            // plus the spun character.
            for (int i = 12; i < _maxNumberOfSnowballs - 1; i++)
            {
                _snowballsGameObjectSnowballArray[i].gameObject.SetActive(false);
            }


            // Set after the loop because the loop bound still needs the full count from Awake.
            _maxNumberOfSnowballs = 13;
        }
        else
        {
            _selectorMovementSpeed = _selectorMovementSpeedPossibilityFloatArray[2];

            // Hard keeps snowball slots 0 to 8 visible, giving 9 throws plus the spun character.
            for (int i = 9; i < _maxNumberOfSnowballs - 1; i++)
            {
                _snowballsGameObjectSnowballArray[i].gameObject.SetActive(false);
            }

            _maxNumberOfSnowballs = 10;

        }

        // Fills every pick slot with the spun character so earlier picks from a previous round
        // cannot match as repeats.
        for (int i = 0; i < _maxNumberOfSnowballs; i++)
        {
            _selectedCharArray[i] = _uiSpin.SpinChar;
        }

        _uiTutorial.DisplayTutorial();
    }

    /// <summary>
    /// This mehtod hides the UI.
    /// </summary>
    public void Hide(bool hideUIBackground)
    {
        if (hideUIBackground)
        {
            _uiAnimator.HideBackgroundAnimation();
        }

        _uiAnimator.HideAnimation();
        _win = false;
        Reset();
        _snowmanTransform.gameObject.SetActive(false);
        _snowballsGameObject.SetActive(false);
        _powerUpSpawner.StopSpawning();
        _powerUpSpawner.Reset();
        _animalController.gameObject.SetActive(false);
        GemController.Instance.DespawnGems();
        _flyByText.Hide();

        StopAllCoroutines();
        _letterGridButton.interactable = true;
        _uiController.PopUI();
        AdController.Instance.HideBanner();
    }

    #endregion

    #region "UIGame methods"

    /// <summary>
    /// This method generates the letter grid.
    /// </summary>
    public void GenerateLetterGrid()
    {
        int textMeshProGuiElements = _letterGridTextMeshProUguiArray.Length;
        bool shiftLetters = false;

        for (int i = 0; i < textMeshProGuiElements; i++)
        {
            // Letters run from 'A' upward in grid order, one per cell.
            char letter = ((char)(65 + i));
            // Once the spun character is reached, every later cell shifts up by one letter, so the
            // spun character never appears in the grid; with 25 cells and spun 'C' the grid runs
            // A, B, D through Z.
            if (letter == _spunChar)
            {
                shiftLetters = true;
            }

            if (shiftLetters)
            {
                letter = ((char)(66 + i));
            }

            _letterGridTextMeshProUguiArray[i].text = letter.ToString();
        }
    }

    /// <summary>
    /// This method selects chooses the position of the grid selected by the user.
    /// </summary>
    public void SelectLetter()
    {
        int lettersSpaceImageArrayLength = _lettersSpaceImageArray.Length;

        if (_currentSelectionState == SelectionState.SelectingRow)
        {
            StopAllCoroutines();
            _currentSelectionState = SelectionState.SelectingColumn;
            StartCoroutine(AnimateColumnSelectorEnumerator());

            // Exactly one row selector is active at a time, so the first active one is the row the
            // player stopped on.
            for (int i = 0; i < 5; i++)
            {
                if (_rowSelectorGameObjectArray[i].activeInHierarchy)
                {
                    _rowSelected = i;
                    break;
                }
            }
        }

        else if (_currentSelectionState == SelectionState.SelectingColumn)
        {
            StopAllCoroutines();
            StartCoroutine(SelectionAnimation());

            for (int i = 0; i < 5; i++)
            {
                if (_columnSelectorGameObjectArray[i].activeInHierarchy)
                {
                    _columnSelected = i;
                    break;
                }
            }

            // This _character is the character grid that the user chose.
            char character = (_letterGridTextMeshProUguiArray[(5 * _rowSelected) + _columnSelected]).text.ToCharArray()[0];

            GemController.Instance.CollectGem(_gemGridGemArray[(5 * _rowSelected) + _columnSelected]);

            // Starts as Wrong and is raised to Hit if the character is in the word, then to Miss
            // if it was already picked, so a repeat always counts as Miss.
            _currentSelectionState = SelectionState.Wrong;

            // Checks to see if _character is a hit
            for (int i = 0; i < lettersSpaceImageArrayLength; i++)
            {
                if (_lettersInWordTextMeshProUguiArray[i].text == character.ToString())
                {
                    _currentSelectionState = SelectionState.Hit;
                }
            }

            // Checks to see if _character is in the _selectedCharArray
            for (int i = 0; i < _snowballsUsed; i++)
            {
                if (_selectedCharArray[i] == character)
                {
                    _currentSelectionState = SelectionState.Miss;
                }
            }

            // FlyBy runs while the state still holds Hit, Wrong or Miss; the state is reset to
            // SelectingRow right after.
            _flyByText.FlyBy();

            // Back to default collection state.
            _currentSelectionState = SelectionState.SelectingRow;
            // Every pick uses up a snowball, including repeats and wrong letters.
            _selectedCharArray[_snowballsUsed++] = character;
        }

        // Runs after a row pick as well, where it rechecks the last stored character and changes
        // nothing new.
        for (int i = 0; i < lettersSpaceImageArrayLength; i++)
            {
                if (_lettersInWordTextMeshProUguiArray[i].text == _selectedCharArray[_snowballsUsed - 1].ToString())
                {
                    _lettersInWordTextMeshProUguiArray[i].gameObject.SetActive(true);
                }
            }

            //Checks to see if the player wins
            _win = true;
            for (int i = 0; i < lettersSpaceImageArrayLength; i++)
            {
                // Only slots still holding a letter count towards the win; hidden blank slots are
                // skipped.
                if (_lettersSpaceImageArray[i].gameObject.activeInHierarchy)
                {
                    if (!_lettersInWordTextMeshProUguiArray[i].gameObject.activeInHierarchy)
                    {
                        _win = false;
                        break;
                    }
                }
            }

            if (_win)
            {
                StartCoroutine(Win());
            }
            else if (_snowballsUsed >= _maxNumberOfSnowballs)
            {
                StartCoroutine(Lose());
            }
    }

    /// <summary>
    /// This method Animates the row selector.
    /// </summary>
    public System.Collections.IEnumerator AnimateRowSelectorEnumerator()
    {
        // Sets all row and column selectors to be inactive
        for (int i = 1; i < 5; i++)
        {
            _rowSelectorGameObjectArray[i].SetActive(false);
            _columnSelectorGameObjectArray[i].SetActive(false);
        }

        _columnSelectorGameObjectArray[0].SetActive(true);

        int rowElement = 0;
        while (true)
        {
            // Turning off the current row before moving keeps exactly one row selector active,
            // which SelectLetter relies on.
            _rowSelectorGameObjectArray[rowElement].SetActive(false);
            rowElement++;

            if (rowElement >= 5)
            {
                rowElement = 0;
            }

            _rowSelectorGameObjectArray[rowElement].SetActive(true);
            // Lower values sweep faster; the speed is set per difficulty in Display.
            yield return new WaitForSeconds(_selectorMovementSpeed);
        }
    }

    /// <summary>
    /// This method Animates the column selector.
    /// </summary>
    public System.Collections.IEnumerator AnimateColumnSelectorEnumerator()
    {
        int columnElement = 0;
        while (true)
        {
            // Same single-active rule as the row selector, needed by the column check in
            // SelectLetter.
            _columnSelectorGameObjectArray[columnElement].SetActive(false);
            columnElement++;

            if (columnElement >= 5)
            {
                columnElement = 0;
            }

            _columnSelectorGameObjectArray[columnElement].SetActive(true);
            yield return new WaitForSeconds(_selectorMovementSpeed);
        }
    }

    /// <summary>
    /// This method animates a selection.
    /// </summary>
    public System.Collections.IEnumerator SelectionAnimation()
    {
        _letterGridButton.interactable = false;
        StartCoroutine(ThrowAnimation());
        // The X mark appears after the 1.0 second throw tween has landed.
        yield return new WaitForSeconds(1.5f);
        _xMarksTextMeshProUguiArray[(5 * _rowSelected) + _columnSelected].text = "X";
        yield return new WaitForSeconds(0.75f);
        // Index 0 is turned on here because the row animation first turns it off and then steps to
        // row 1.
        _rowSelectorGameObjectArray[0].SetActive(true);
        _columnSelectorGameObjectArray[0].SetActive(true);
        StartCoroutine(AnimateRowSelectorEnumerator());
        // The grid button stays disabled through the throw so a second press cannot start another
        // pick mid-animation.
        _letterGridButton.interactable = true;
    }

    /// <summary>
    /// This method animates a throw of a snowball.
    /// </summary>
    public System.Collections.IEnumerator ThrowAnimation()
    {
        // Hides snowball slots from the end of the row; with 13 picks and 1 used, slot 11 goes
        // first. This reads the count before SelectLetter increments it.
        _snowballsGameObjectSnowballArray[_maxNumberOfSnowballs - _snowballsUsed - 1].gameObject.SetActive(false);
        yield return new WaitForSeconds(0.0f);

        int rowNumber = -1;
        int columnNumber = -1;
        for (int i = 0; i < 5; i++)
        {
            if (_rowSelectorGameObjectArray[i].activeInHierarchy)
            {
                rowNumber = i;
            }

            if (_columnSelectorGameObjectArray[i].activeInHierarchy)
            {
                columnNumber = i;
            }
        }

        AudioController.Instance.PlayThrowSoundEffect();
        // Target cell position: each column is 0.81 units right and each row 0.53 units down from
        // cell (0, 0).
        Vector3 positionToMoveToVector3 = new Vector3(-1.66f + (0.81f * columnNumber), -1.55f - (0.53f * rowNumber), _snowballTransform.position.z);
        Vector3 returnPositionVector3 = _snowballTransform.position;
        float speed = 1.0f;

        Sequence throwSequence = DOTween.Sequence();
        throwSequence.Append(_snowballTransform.DOMove(positionToMoveToVector3, speed, false));
        // The zero-duration step snaps the snowball straight back to its start for the next throw.
        throwSequence.Append(_snowballTransform.DOMove(returnPositionVector3, 0f, false));

        throwSequence.SetLoops(1);
        // Runs on unscaled time so the throw still plays if the game is paused.
        throwSequence.SetUpdate(true);
    }

    /// <summary>
    /// This method generates the word blanks based on the chosen word.
    /// </summary>
    public void GenerateWordBlanks()
    {
        string randomWord = _dictionary.ChooseRandomWord();
        _wordToGuessCharArray = randomWord.ToCharArray();
        Debug.Log("Word to guess: " + randomWord);
        int randomWordCharacterArrayLength = _wordToGuessCharArray.Length;
        _letterGuessedBoolArray = new bool[randomWordCharacterArrayLength];
        int whiteSpaceIndex = -1;
        for (int i = 0; i < randomWordCharacterArrayLength; i++)
        {
            // Occurrences of the spun character start out guessed.
            if (_wordToGuessCharArray[i] == _spunChar)
            {
                _letterGuessedBoolArray[i] = true;
            }
            else
            {
                _letterGuessedBoolArray[i] = false;
            }

            // This tells us where the white space is or if there is one.
            if (_wordToGuessCharArray[i] == ' ')
            {
                whiteSpaceIndex = i;
            }
        }

        // This _character is to help in positioning the characters evenly.
        int halfOfLettersSpaceArray = _lettersSpaceImageArray.Length / 2;
        int[] sizeOffSet = new int[2];

        // This is the case whether the word has no white space.
        if (whiteSpaceIndex == -1)
        {
            // This is the case whether the word is smaller than the alloted space.
            if (randomWordCharacterArrayLength < halfOfLettersSpaceArray)
            {
                // Centres a short word on the first line; with 9 slots per line and a 5-letter
                // word the offset is 2.
                sizeOffSet[0] = Mathf.FloorToInt((halfOfLettersSpaceArray - randomWordCharacterArrayLength) / 2);
                for (int i = sizeOffSet[0]; i < randomWordCharacterArrayLength + sizeOffSet[0]; i++)
                {
                    _lettersInWordTextMeshProUguiArray[i].text = (_wordToGuessCharArray[i - sizeOffSet[0]]).ToString();
                }
            }

            // This is the case whether the word is the same size of the alloted space.
            else if (randomWordCharacterArrayLength == halfOfLettersSpaceArray)
            {
                for (int i = 0; i < halfOfLettersSpaceArray; i++)
                {
                    _lettersInWordTextMeshProUguiArray[i].text = (_wordToGuessCharArray[i]).ToString();
                }
            }

            // This is the case whether the word is bigger than the alloted space.
            else
            {
                // A long word fills the first line up to its last slot, which gets a hyphen, and
                // continues on the second line.
                sizeOffSet[1] = Mathf.FloorToInt((halfOfLettersSpaceArray - (randomWordCharacterArrayLength - halfOfLettersSpaceArray + 1)) / 2);
                for (int i = 0; i < halfOfLettersSpaceArray - 1; i++)
                {
                    _lettersInWordTextMeshProUguiArray[i].text = (_wordToGuessCharArray[i]).ToString();
                }

                _lettersInWordTextMeshProUguiArray[halfOfLettersSpaceArray - 1].text = "-";
                for (int i = 0; i < randomWordCharacterArrayLength - halfOfLettersSpaceArray + 1; i++)
                {
                    // Checks to see that we arent checking outside of the random word character array.
                    if ((i + halfOfLettersSpaceArray - 1) < randomWordCharacterArrayLength)
                    {
                        _lettersInWordTextMeshProUguiArray[i + halfOfLettersSpaceArray + sizeOffSet[1]].text = (_wordToGuessCharArray[i + halfOfLettersSpaceArray - 1]).ToString();
                    }
                }
            }
        }
        else
        {
            // Centres the part before the space on the first line, for example 9 slots and 3
            // letters gives an offset of 2.
            sizeOffSet[0] = Mathf.FloorToInt((halfOfLettersSpaceArray - whiteSpaceIndex - 1) / 2);
            sizeOffSet[1] = Mathf.FloorToInt((halfOfLettersSpaceArray - (randomWordCharacterArrayLength - whiteSpaceIndex - 1)) / 2);

            for (int i = 0; i < whiteSpaceIndex; i++)
            {
                _lettersInWordTextMeshProUguiArray[i + sizeOffSet[0]].text = (_wordToGuessCharArray[i]).ToString();
            }

            // The bound runs two past the remaining letters; the check inside drops the extra
            // iterations.
            for (int i = 0; i < randomWordCharacterArrayLength - whiteSpaceIndex + 1; i++)
            {
                // Checks to see that we arent checking outside of the random word character array.
                if ((i + whiteSpaceIndex + 1) < randomWordCharacterArrayLength)
                {
                    _lettersInWordTextMeshProUguiArray[i + halfOfLettersSpaceArray + sizeOffSet[1]].text = (_wordToGuessCharArray[i + whiteSpaceIndex + 1]).ToString();
                }
            }
        }

        // Hides the letter spaces that are not used.
        for (int i = 0; i < halfOfLettersSpaceArray * 2; i++)
        {
            // Slots never written stay empty from Reset and are hidden so the blanks match the
            // word length.
            if (_lettersInWordTextMeshProUguiArray[i].text == string.Empty)
            {
                _lettersSpaceImageArray[i].gameObject.SetActive(false);
            }
        }

        // Only slots showing the spun character start revealed.
        for (int i = 0; i < halfOfLettersSpaceArray * 2; i++)
        {
            if (_lettersInWordTextMeshProUguiArray[i].text != _spunChar.ToString())
            {
                _lettersInWordTextMeshProUguiArray[i].gameObject.SetActive(false);
            }
        }

        // This is the case whether the word has no white space and is bigger than the alloted space.
        if (whiteSpaceIndex == -1 && randomWordCharacterArrayLength > halfOfLettersSpaceArray)
        {
            // Reveals the hyphen placed in a long unspaced word.
            _lettersInWordTextMeshProUguiArray[halfOfLettersSpaceArray - 1].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// This method resets the UIGame back to default.
    /// </summary>
    public void Reset()
    {
        // Restores all slots so the next GenerateWordBlanks starts from empty text on active
        // objects.
        for (int i = 0, imageArrayLength = _lettersSpaceImageArray.Length; i < imageArrayLength; i++)
        {
            _lettersSpaceImageArray[i].gameObject.SetActive(true);
            _lettersInWordTextMeshProUguiArray[i].text = string.Empty;
            _lettersInWordTextMeshProUguiArray[i].color = Color.black;
            _lettersInWordTextMeshProUguiArray[i].gameObject.SetActive(true);
        }

        for (int i = 0; i < 25; i++)
        {
            _xMarksTextMeshProUguiArray[i].text = string.Empty;
        }

        // Every slot is cleared and shown again, whatever the last round's difficulty hid.
        for (int i = 0; i < _snowballsGameObjectSnowballArray.Length; i++)
        {
            _selectedCharArray[i] = '\0';
            _snowballsGameObjectSnowballArray[i].gameObject.SetActive(true);
        }

        // One pick is already used by the spun character.
        _snowballsUsed = 1;
    }

    /// <summary>
    /// This method is called when the player wins the game.
    /// </summary>
    public System.Collections.IEnumerator Win()
    {
        GemController.Instance.WinLevel();

        if (_uiDifficultySelect.CurrentDifficulty == UIDifficultySelect.Difficulty.Easy)
        {
            AudioController.Instance.PlayWinSoundEffect();
        }
        else if (_uiDifficultySelect.CurrentDifficulty == UIDifficultySelect.Difficulty.Medium)
        {
            AudioController.Instance.PlayGemSoundEffect();
        }
        else
        {
            AudioController.Instance.PlayHardWinSoundEffect();
        }

        yield return new WaitForSeconds(1.75f);
        _winLoseTextMeshProUgui.text = "You Win!";

        // A first win on each difficulty is recorded and shows the congratulations screen instead
        // of game over.
        if (_uiDifficultySelect.CurrentDifficulty == UIDifficultySelect.Difficulty.Easy && !SaveGameController.Instance.SaveGameData.EasyBeaten)
        { 
            SaveGameController.Instance.SaveGameData.EasyBeaten = true;
            _uiController.UICongratulations();

        }
        else if (_uiDifficultySelect.CurrentDifficulty == UIDifficultySelect.Difficulty.Medium && !SaveGameController.Instance.SaveGameData.MediumBeaten)
        {
            SaveGameController.Instance.SaveGameData.MediumBeaten = true;
            _uiController.UICongratulations();
        }
        else if (_uiDifficultySelect.CurrentDifficulty == UIDifficultySelect.Difficulty.Hard && !SaveGameController.Instance.SaveGameData.HardBeaten)
        {
            SaveGameController.Instance.SaveGameData.HardBeaten = true;
            _uiController.UICongratulations();
        }
        else
        {
            _uiController.UIGameOver();
        }

        // Saved after the flags change so a first win persists.
        SaveGameController.Instance.SaveGame();
        _winLoseSequence.Kill();
        Sequence sequenceWinAndLose = DOTween.Sequence();
        _winLoseSequence = sequenceWinAndLose;
        sequenceWinAndLose.Append(_winLoseTextMeshProUgui.rectTransform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.5f).SetUpdate(true));
        sequenceWinAndLose.Append(_winLoseTextMeshProUgui.rectTransform.DOScale(Vector3.one, 0.5f).SetUpdate(true));
        // Loops forever on unscaled time, so the pulse continues while the game over screen pauses
        // the game.
        sequenceWinAndLose.SetLoops(-1);
        sequenceWinAndLose.SetUpdate(true);
    }
    
    /// <summary>
    /// This method is called when the player loses the game.
    /// </summary>
    public System.Collections.IEnumerator Lose()
    {
        AudioController.Instance.PlayLoseSoundEffect();
        for (int i = 0; i < _lettersSpaceImageArray.Length; i++)
        {
            // Reveals only letters still hidden in used slots, marking the missed ones in red.
            if (!_lettersInWordTextMeshProUguiArray[i].gameObject.activeInHierarchy && _lettersSpaceImageArray[i].gameObject.activeInHierarchy)
            {
                _lettersInWordTextMeshProUguiArray[i].gameObject.SetActive(true);
                _lettersInWordTextMeshProUguiArray[i].color = new Color(233f, 0f, 0f);
            }
        }

        yield return new WaitForSeconds(1.5f);
        _winLoseTextMeshProUgui.text = "You Lose!";
        _uiController.UIGameOver();
        _winLoseSequence.Kill();
        Sequence sequenceWinAndLose = DOTween.Sequence();
        _winLoseSequence = sequenceWinAndLose;
        
        sequenceWinAndLose.Append(_winLoseTextMeshProUgui.rectTransform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 0.5f).SetUpdate(true));
        sequenceWinAndLose.Append(_winLoseTextMeshProUgui.rectTransform.DOScale(Vector3.one, 0.5f).SetUpdate(true));
        sequenceWinAndLose.SetLoops(-1);
        sequenceWinAndLose.SetUpdate(true);
    }

    /// <summary>
    /// This method returns a random character in the word that is not guessed yet and removes it from the list.
    /// </summary>
    /// <returns>
    /// This method returns a random character in the word that is not guessed yet and removes it from the list.
    /// </returns>
    public char FindRandomLetterInWord()
    {
        int lettersSpaceImageArrayLength = _lettersSpaceImageArray.Length;
        // Collects the characters of slots that are shown but not yet revealed; repeated letters
        // appear once per slot.
        Boo.Lang.List<char> randomCharacterInTheWord = new Boo.Lang.List<char>();
        for (int i = 0; i < lettersSpaceImageArrayLength; i++)
        {
            if (_lettersSpaceImageArray[i].gameObject.activeInHierarchy)
            {
                if (!_lettersInWordTextMeshProUguiArray[i].gameObject.activeInHierarchy)
                {
                    randomCharacterInTheWord.Add(_lettersInWordTextMeshProUguiArray[i].text.ToCharArray()[0]);
                }
            }
        }

        return randomCharacterInTheWord.GetAndRemoveRandomItem();
    }

    /// <summary>
    /// This is a debug method that forces a win.
    /// </summary>
    public void DebugWin()
    {
        StartCoroutine(Win());
    }

    /// <summary>
    /// This is a debug method that forces a lose.
    /// </summary>
    public void DebugLose()
    {
        StartCoroutine(Lose());
    }

    /// <summary>
    /// This method removes game objects for the UITutorial.
    /// </summary>
    public void Tutorial()
    {
        // Hides every row selector and the first column selector while the tutorial shows.
        _rowSelectorGameObjectArrayParentGameObject.SetActive(false);
        _columnSelectorGameObjectArray[0].SetActive(false);
    }

    /// <summary>
    /// This method puts game objects back after the tutorial has closed.
    /// </summary>
    public void CloseTutorial()
    {
        _columnSelectorGameObjectArray[0].SetActive(true);
        _rowSelectorGameObjectArrayParentGameObject.SetActive(true);
    }


    #endregion

    #endregion
}
