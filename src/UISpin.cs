/*
 * Runs the letter spinner. A spin picks a weighted random letter, scrolls the spinner strip to it,
 * and then lets the player play with that letter or pay gems to spin again. Each letter's chance
 * is its value in _spinChancesFloatArray plus one offset chosen by the current difficulty. The
 * first spin after each Display is free, and each respin costs the sum of the two previous costs.
 * Spin runs as a coroutine that disables both buttons until the strip's move has had time to
 * finish.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using System.Collections;

[DisallowMultipleComponent]
public class UISpin : MonoBehaviour
{
    [SerializeField]
    private float[] _spinChancesFloatArray = null;
    [SerializeField]
    private char[] _alphabetCharArray = null;
    [SerializeField]
    private float[] _spinChanceModifierFloatArray = null;
    [SerializeField]
    private Button _spinButton = null;
    [SerializeField]
    private Button _playButton = null;
    [SerializeField]
    private RectTransform _spinnerContentRectTransform = null;
    [SerializeField]
    private float _spinSpeed = 0.0f;

    public char SpinChar { get { return _spinChar; } private set { _spinChar = value; } }

    private UIController _uiController = null;
    private UIAnimator _uiAnimator = null;
    private char _spinChar;
    private int _spinChanceModiferToUse = 0;
    private UIDifficultySelect _uiDifficultySelect = null;
    private float[] _modifiedSpinChanceFloatArray = null;
    private int _costToRespin;
    private int _previousCostToRespin;
    private TextMeshProUGUI _spinButtonTextMeshProUgui;
    private UISpinTutorial _uiSpinTutorial;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiAnimator = GetComponent<UIAnimator>();
        _uiDifficultySelect = FindObjectOfType<UIDifficultySelect>();
        _spinButtonTextMeshProUgui = _spinButton.GetComponentInChildren<TextMeshProUGUI>();
        _uiSpinTutorial = FindObjectOfType<UISpinTutorial>();

        // This is a copy, so each spin rebuilds the modified chances from the unchanged base
        // values instead of stacking the offset on the last spin's numbers.
        _modifiedSpinChanceFloatArray = _spinChancesFloatArray != null ? (float[])_spinChancesFloatArray.Clone() : null;
    }

    private void Start()
    {
    }

    /// <summary>
    /// Use the displayUIBackground bool to determine if we should animation in the UIBackground along with the current UI.
    /// </summary>
    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }
        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.Spin);
        _spinButton.interactable = true;
        _spinButtonTextMeshProUgui.text = "Spin";

        _playButton.interactable = false;
        // Restarts the cost sequence each time the panel opens; the Spin label marks the next spin
        // as free.
        _costToRespin = 1;
        _previousCostToRespin = 0;
        _uiSpinTutorial.DisplayTutorial();
    }

    /// <summary>
    /// Use the hideUIBackground bool to determine if we should hide the UIBackground along with the current UI.
    /// </summary>
    public void Hide(bool hideUIBackground)
    {
        if (hideUIBackground)
        {
            _uiAnimator.HideBackgroundAnimation();
        }
        _uiAnimator.HideAnimation();

        _uiController.PopUI();
    }

    public void DisplayUIDifficultySelect()
    {
        if (_uiController.ActiveUI == UIController.UIType.Game)
        {
            _uiController.UIDifficultySelect();
        }
    }

    public void SpinWheel()
    {
        StartCoroutine(Spin());
    }

    public IEnumerator Spin()
    {
        _spinButton.interactable = false;
        _playButton.interactable = false;

        // A duration of 0 snaps the strip back to its start before the new move is tweened.
        _spinnerContentRectTransform.DOLocalMoveX(-0.25f, 0.0f);
        
        // The label acts as the free-spin flag. It reads Spin only until the first spin ends, and
        // after that each spin charges the cost shown on the button.
        if (_spinButtonTextMeshProUgui.text != "Spin")
        {
            GemController.Instance.DecreaseGemCountByAmount(_costToRespin);
        }

        if (_uiDifficultySelect.CurrentDifficulty == UIDifficultySelect.Difficulty.Easy)
        {
            _spinChanceModiferToUse = 0;
        }
        else if (_uiDifficultySelect.CurrentDifficulty == UIDifficultySelect.Difficulty.Medium)
        {
            _spinChanceModiferToUse = 1;
        }
        else
        {
            _spinChanceModiferToUse = 2;
        }

        // The loop is fixed at 26, so both chance arrays need at least 26 entries.
        for (int i = 0; i < 26; i++)
        {
            _modifiedSpinChanceFloatArray[i] = _spinChancesFloatArray[i] + _spinChanceModifierFloatArray[_spinChanceModiferToUse];
        }

        _spinChar = _alphabetCharArray[RandomExtension.WeightedFloatsMultipleRolls(_modifiedSpinChanceFloatArray)];
        SpinAnimation();
        yield return new WaitForSeconds(_spinSpeed);
        // Each new cost is the sum of the last two. Starting from 1 and 0, the first respin costs
        // 1, then 2, 3, 5 and 8.
        int temp = _previousCostToRespin;
        _previousCostToRespin = _costToRespin;
        _costToRespin += temp;
        _spinButtonTextMeshProUgui.text = "Gems: " + _costToRespin;
        _playButton.interactable = true;

        // Play is always re-enabled, but Spin is re-enabled only if the player can pay the next
        // cost.
        if (GemController.Instance.GemCount >= _costToRespin)
        {
            _spinButton.interactable = true;
        }
    }

    public void CloseToMainMenu()
    {
        _uiController.UIMainMenu();
    }

    public void Play()
    {
        _uiController.UIGame();
    }

    public void SpinAnimation()
    {
        // Subtracting 65 turns 'A' into 0, and each later letter sits 50 units further left: 'A'
        // ends at -1325 and 'C' at -1425. The tween lasts _spinSpeed, the same time Spin waits
        // before re-enabling the buttons.
        _spinnerContentRectTransform.DOLocalMoveX(-1325f - 50 * (_spinChar - 65), _spinSpeed);
    }
}
