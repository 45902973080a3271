/*
 * Shows the credits screen. Display animates it in, restarts the looping rate-game pulse and
 * pushes Credits onto UIController's stack; Hide animates it out and pops. The button handlers
 * play the click sound and open store or social pages through DisplayWebpage. DisplayWebpage calls
 * Application.OpenURL only on Android, the Windows editor and iPhone.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

[DisallowMultipleComponent]
public class UICredits : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI _rateGameTextMeshProUgui;

    private UIController _uiController = null;
    private UIAnimator _uiAnimator = null;
    /// <summary>
    /// Holds the running pulse so the next AnimateRateGameText call can kill it before starting
    /// another.
    /// </summary>
    private Sequence _rateGameSequence = null;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiAnimator = GetComponent<UIAnimator>();
    }

    private void Start()
    {
    }

    /// <summary>
    /// The flag only adds the background animation; the screen's own animation always plays.
    /// </summary>
    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }

        _uiAnimator.DisplayAnimation();
        // Each opening replaces the looping pulse of the last one.
        AnimateRateGameText();
        _uiController.PushUI(UIController.UIType.Credits);
    }

    public void Hide(bool hideUIBackground)
    {
        if (hideUIBackground)
        {
            _uiAnimator.HideBackgroundAnimation();
        }

        _uiAnimator.HideAnimation();
        _uiController.PopUI();
    }

    public void AnimateRateGameText()
    {
    	// Kills the earlier pulse so repeated openings never stack loops on the same text.
    	_rateGameSequence.Kill();
    	Sequence mySequence = DOTween.Sequence();
    	_rateGameSequence = mySequence;
    	// One second up to 1.2 and one second back gives a two-second pulse. It repeats without
    	// end and ignores Time.timeScale.
    	mySequence.Append(_rateGameTextMeshProUgui.rectTransform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 1));
    	mySequence.Append(_rateGameTextMeshProUgui.rectTransform.DOScale(Vector3.one, 1));
    	mySequence.SetLoops(-1);
    	mySequence.SetUpdate(true);
    }

    public void IxdetroGames()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();
        // The Windows editor takes the Android link. On any platform other than these three,
        // neither branch runs, so the button only plays its click.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            DisplayWebpage("https://play.example/store/apps/developer?id=Sample+Studio");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            DisplayWebpage("https://apps.example/us/developer/sample-studio");
        }    
    }

    public void IxdetroGamesFacebook()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();
        DisplayWebpage("https://social.example/sample-studio/about/");
    }

    public void RateGame()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            DisplayWebpage("https://play.example/store/apps/details?id=com.samplestudio.game");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            DisplayWebpage("https://apps.example/us/app/sample-game");
        }
    }

    private void DisplayWebpage(string url)
    {
        // Repeats the platform check, so a call from any other platform only writes a log line.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL(url);
        }
        else
        {
            Debug.Log("Display webpage not implemented for this platform...");
        }

    }
}
