/*
 * Ties the options panel's music slider, sound slider and vibrate toggle to both the audio
 * controller and the save data. Control callbacks change the live audio and the in-memory save
 * values at once, but the save is written only when the panel is hidden. UpdateGameUI works the
 * other way: it pushes saved values into the audio controller and the controls and refreshes the
 * coin and score views. It runs on Start and is public, so it can run again after the save data
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class UIOptions : MonoBehaviour
{
    private UIController _uiController = null;
    private UIConfirm _uiConfirm = null;
    private UIViewCoin _uiViewCoin = null;
    private UIViewScore _uiViewScore = null;
    private UIAnimator _uiAnimator = null;
    [SerializeField]
    private Slider _backgroundMusicSlider = null;
    [SerializeField]
    private Slider _soundEffectsSlider = null;
    [SerializeField]
    private Toggle _vibrateToggle = null;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiConfirm = FindObjectOfType<UIConfirm>();
        _uiViewCoin = FindObjectOfType<UIViewCoin>();
        _uiViewScore = FindObjectOfType<UIViewScore>();
        _uiAnimator = GetComponent<UIAnimator>();
    }

    private void Start()
    {
        UpdateGameUI();
    }

    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }
        _uiAnimator.DisplayAnimation();

        Debug.Log("Displaying Options");
        _uiController.PushUI(UIController.UIType.Options);
    }

    public void Hide(bool hideUIBackground)
    {
        if (hideUIBackground)
        {
            _uiAnimator.HideBackgroundAnimation();
        }
        _uiAnimator.HideAnimation();

        _uiController.PopUI();
        // This is the only save in this class, so slider and toggle changes made while the panel
        // is open reach the save only once Hide runs.
        SaveGameController.Instance.SaveGame();
    }

    public void SetBackgroundMusicVolume(float volume)
    {
        AudioController.Instance.SetBackgroundMusicVolume(volume);
        SaveGameController.Instance.SaveGameData.BackgroundMusicVolume = volume;
    }

    public void SetSoundEffectsVolume(float volume)
    {
        AudioController.Instance.SetSoundEffectsVolume(volume);
        SaveGameController.Instance.SaveGameData.SoundEffectsVolume = volume;
    }

    public void SwitchVibrate()
    {
        AudioController.Instance.PlayButtonClickSoundEffect();
        // The new state is read straight from the toggle rather than flipped from the saved value.
        SaveGameController.Instance.SaveGameData.VibrateOn = _vibrateToggle.isOn;
        SetupVibrate();
    }

    /// <summary>
    /// The reset is handed to the confirm panel instead of being done here.
    /// </summary>
    public void ConfirmResetGame()
    {
        _uiConfirm.ResetGame();
    }

    public void UpdateGameUI()
    {
        SetupBackgroundMusic();
        SetupSoundEffects();
        SetupVibrate();
        _uiViewCoin.UpdateCoinText();
        _uiViewScore.UpdateScoreText();
    }

    /// <summary>
    /// The audio level and the slider are set from the same saved value, so the sound and the
    /// control agree after loading.
    /// </summary>
    private void SetupBackgroundMusic()
    {
        AudioController.Instance.SetBackgroundMusicVolume(SaveGameController.Instance.SaveGameData.BackgroundMusicVolume);
        _backgroundMusicSlider.value = SaveGameController.Instance.SaveGameData.BackgroundMusicVolume;
    }

    private void SetupSoundEffects()
    {
        AudioController.Instance.SetSoundEffectsVolume(SaveGameController.Instance.SaveGameData.SoundEffectsVolume);
        _soundEffectsSlider.value = SaveGameController.Instance.SaveGameData.SoundEffectsVolume;
    }

    private void SetupVibrate()
    {
        _vibrateToggle.isOn = SaveGameController.Instance.SaveGameData.VibrateOn;
    }

    public void GodMode()
    {
        GemController.Instance.GodMode();
    }
}
