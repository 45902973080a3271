using UnityEngine;


/// <summary>
/// UIGameOver is in charge of the game over screen.
/// </summary>
[DisallowMultipleComponent]
public class UIGameOver : MonoBehaviour
{
    /// <summary>
    /// This is a reference to the UIController.
    /// </summary>
    private UIController _uiController;

    /// <summary>
    /// This is a reference to the UIAnimator class.
    /// </summary>
    private UIAnimator _uiAnimator;

    /// <summary>
    /// This is the Unity method that is called on the first frame.
    /// This is used to initialize _uiAnimator pointer.
    /// </summary>
    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiAnimator = GetComponent<UIAnimator>();
    }

    /// <summary>
    /// This is the Unity method that is called on the first frame.
    /// </summary>
    private void Start()
    {

    }

    /// <summary>
    /// This method displays the UI.
    /// </summary>
    public void Display(bool displayUIMiddleground)
    {
        if (displayUIMiddleground)
        {
            _uiAnimator.DisplayMiddlegroundAnimation();
        }

        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.GameOver);
        // The game is paused while this screen is up and resumed in Hide; unscaled tweens keep
        // playing.
        GameController.Instance.PauseGame();
    }

    /// <summary>
    /// This mehtod hides the UI.
    /// </summary>
    public void Hide(bool hideUIMiddleground)
    {
        if (hideUIMiddleground)
        {
            _uiAnimator.HideMiddlegroundAnimation();
        }

        _uiAnimator.HideAnimation();
        // Pops this screen before resuming so the UI stack and pause state change together.
        _uiController.PopUI();
        GameController.Instance.ResumeGame();
    }
}
