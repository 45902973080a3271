/*
 * Shows the screen that congratulates the player for beating a difficulty. Display animates it in,
 * writes text and colors for the difficulty read from UIDifficultySelect, pushes Congratulations
 * onto UIController's stack and pauses the game. Hide reverses those steps, popping the stack and
 * resuming. A looping pulse on the rate-game text starts once in Awake and is never stopped here.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

[DisallowMultipleComponent]
public class UICongratulations : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI _congratulationsTextMeshProUgui;
	[SerializeField]
	private TextMeshProUGUI _unlockTextMeshProUgui;
	[SerializeField]
	private TextMeshProUGUI _rateGameTextMeshProUgui;

	private UIController _uiController = null;
	private UIAnimator _uiAnimator = null;
	private UIDifficultySelect _uiDifficultySelect = null;

	/// <summary>
	/// Awake caches the controller, the animator on this object and the difficulty screen, so
	/// Display and UpdateMenu must not run before it.
	/// </summary>
	private void Awake()
	{
		_uiController = FindObjectOfType<UIController>();
		_uiAnimator = GetComponent<UIAnimator>();
		_uiDifficultySelect = FindObjectOfType<UIDifficultySelect>();

		AnimateRateGameText();
	}

	/// <summary>
	/// The flag only adds the middleground animation; the screen's own animation always plays.
	/// </summary>
	public void Display(bool displayUIMiddleground)
	{
		if (displayUIMiddleground) {
			_uiAnimator.DisplayMiddlegroundAnimation();
		}

		_uiAnimator.DisplayAnimation();
		UpdateMenu();
		_uiController.PushUI(UIController.UIType.Congratulations);
		GameController.Instance.PauseGame();
	}

	public void Hide(bool hideUIMiddleground)
	{
		if (hideUIMiddleground) {
			_uiAnimator.HideMiddlegroundAnimation();
		}

		_uiAnimator.HideAnimation();
		_uiController.PopUI();
		GameController.Instance.ResumeGame();
	}

	/// <summary>
	/// The text depends on CurrentDifficulty at the moment of display. The unlock line reuses the
	/// next tier's congratulations color: Easy's unlock text gets Color32(255, 117, 2), the same
	/// value Medium's congratulations text uses.
	/// </summary>
	public void UpdateMenu()
	{
		if (_uiDifficultySelect.CurrentDifficulty == UIDifficultySelect.Difficulty.Easy) {
			// Apply cool colors for easy difficulty.
			_congratulationsTextMeshProUgui.color = new Color32(41, 225, 35, 255);
			_congratulationsTextMeshProUgui.text = "You've beaten the Easy difficulty for the first time!";

			_unlockTextMeshProUgui.color = new Color32(255, 117, 2, 255);
			_unlockTextMeshProUgui.text = "You've unlocked the Medium difficulty!";
		} else if (_uiDifficultySelect.CurrentDifficulty == UIDifficultySelect.Difficulty.Medium) {
			// Apply cool colors for medium difficulty.
			_congratulationsTextMeshProUgui.color = new Color32(255, 117, 2, 255);
			_congratulationsTextMeshProUgui.text = "You've beaten the Medium difficulty for the first time!";

			_unlockTextMeshProUgui.color = new Color32(231, 68, 24, 255);
			_unlockTextMeshProUgui.text = "You've unlocked the Hard difficulty!";
		} else {
			// Apply cool colors for hard difficulty.
			_congratulationsTextMeshProUgui.color = new Color32(231, 68, 24, 255);
			// Every value other than Easy or Medium lands in this branch, which with the
			// three-member Difficulty enum means Hard.
			_congratulationsTextMeshProUgui.text = "You've beaten the Hard difficulty for the first time!";

			_unlockTextMeshProUgui.color = new Color32(41, 225, 35, 255);
			_unlockTextMeshProUgui.text = "We at Sample Studio would like to wish you a Happy Holiday and hope you are loving Abominable Hang Man!";
		}
	}

	public void AnimateRateGameText()
	{
		// Two one-second scale steps make a two-second pulse, out to 1.2 and back to 1.
		// SetLoops(-1) repeats it without end. SetUpdate(true) makes DOTween ignore
		// Time.timeScale, so the pulse keeps running while the game is paused.
		Sequence mySequence = DOTween.Sequence();
		mySequence.Append(_rateGameTextMeshProUgui.rectTransform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1));
		mySequence.Append(_rateGameTextMeshProUgui.rectTransform.DOScale(Vector3.one, 1));
		mySequence.SetLoops(-1);
		mySequence.SetUpdate(true);
	}
}	
