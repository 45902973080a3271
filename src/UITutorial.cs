/*
 * Shows and hides a tutorial panel that loops a row and column selector animation while the game
 * is paused. Display plays the show animations, starts AnimateTutorial, pushes the Tutorial UI and
 * pauses; Hide undoes each step, stopping coroutines, popping the UI and resuming. DisplayTutorial
 * decides from the serialized settings whether to open the tutorial through UIController. The
 * animation waits in real time, so Time.timeScale does not affect it.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

[DisallowMultipleComponent]
public class UITutorial : MonoBehaviour
{
    private enum DisplayType
    {
        FirstLaunch,
        Always
    }

    #region Fields

    [SerializeField]
    private bool _displayTutorial;

    [Sirenix.OdinInspector.ShowIf("_displayTutorial", true)]
    [SerializeField]
    private DisplayType _displayType;

    [SerializeField]
    private GameObject[] _rowSelectorGameObjectArray;

    [SerializeField]
    private GameObject[] _columnSelectorGameObjectArray;

    [SerializeField]
    private float _animationMoveSpeed;       

    [SerializeField]
    private float _animationWaitTime;

    [SerializeField]
    private TMPro.TextMeshProUGUI _xTextMeshProUgui;

    private UIController _uiController;

    private UIAnimator _uiAnimator;

    private UIGame _uiGame;

    #endregion

    void Awake()
    {
        _uiController = FindObjectOfType<UIController>();

        _uiAnimator = GetComponent<UIAnimator>();

        _uiGame = FindObjectOfType<UIGame>();
    }

    void Start()
    {
    }

    public void Display(bool displayUIMiddleground)
    {
        if (displayUIMiddleground == true)
        {
            _uiAnimator.DisplayMiddlegroundAnimation();
        }
        _uiAnimator.DisplayAnimation();
        _uiGame.Tutorial();
        StartCoroutine(AnimateTutorial());
        _uiController.PushUI(UIController.UIType.Tutorial);
        GameController.Instance.PauseGame();
    }

    public void Hide(bool hideUIMiddleground)
    {
        if (hideUIMiddleground == true)
        {
            _uiAnimator.HideMiddlegroundAnimation();
        }
        _uiAnimator.HideAnimation();
        _uiGame.CloseTutorial();
        // Stops every coroutine on this component, ending the endless animation loop; the
        // selectors stay as they were when it stopped.
        StopAllCoroutines();
        _uiController.PopUI();
        GameController.Instance.ResumeGame();
    }

    public void DisplayTutorial()
    {
        if (_displayTutorial == false)
        {
            return;
        }

        if (_displayType == DisplayType.FirstLaunch)
        {
            // Shown only while the play counter is 0 or 1.
            if (GameController.Instance.PlayGameCounter <= 1)
            {
                _uiController.UITutorial();
            }
        }
        else if (_displayType == DisplayType.Always)
        {
            _uiController.UITutorial();
        }
    }

    public IEnumerator AnimateTutorial()
    {
        // Never ends by itself; only StopAllCoroutines in Hide stops it.
        while (true)
        {
            int counter = 0;
            // Eight steps over five rows with wraparound light rows 1, 2, 3, 4, 0, 1, 2, 3 in
            // turn, ending on row 3. Both arrays need at least five entries.
            for (int i = 0; i < 8; i++)
            {
                _rowSelectorGameObjectArray[counter].SetActive(false);
                counter++;
                if (counter >= 5)
                {
                    counter = 0;
                }
                _rowSelectorGameObjectArray[counter].SetActive(true);
                yield return new WaitForSecondsRealtime(_animationMoveSpeed);
            }

            counter = 0;
            // Six steps light columns 1, 2, 3, 4, 0, 1, ending on column 1, where the X then
            // appears.
            for (int i = 0; i < 6; i++)
            {
                _columnSelectorGameObjectArray[counter].SetActive(false);
                counter++;
                if (counter >= 5)
                {
                    counter = 0;
                }
                _columnSelectorGameObjectArray[counter].SetActive(true);
                yield return new WaitForSecondsRealtime(_animationMoveSpeed);
            }

            yield return new WaitForSecondsRealtime(_animationMoveSpeed * 2.0f);

            _xTextMeshProUgui.text = "X";
            yield return new WaitForSecondsRealtime(_animationWaitTime);
            // Resets both arrays to index 0 and clears the X, so the next pass starts from the
            // same state.
            for (int i = 1; i < 5; i++)
            {
                _rowSelectorGameObjectArray[i].SetActive(false);
                _columnSelectorGameObjectArray[i].SetActive(false);
            }
            _rowSelectorGameObjectArray[0].SetActive(true);
            _columnSelectorGameObjectArray[0].SetActive(true);
            _xTextMeshProUgui.text = string.Empty;
        }
    }
}
