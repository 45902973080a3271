using UnityEngine;
using Sirenix.OdinInspector;

/// <summary>
/// Decides whether the spin tutorial pops up. It is off unless enabled in the inspector, and then
/// either always or only while no game has been played yet.
/// </summary>
[DisallowMultipleComponent]
public class UISpinTutorial : MonoBehaviour
{
    private UIController _uiController = null;
    private UIAnimator _uiAnimator = null;
    [SerializeField]
    private bool _displayTutorial = false;
    [ShowIf("_displayTutorial", true)]
    [SerializeField]
    private DisplayType _displayType;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiAnimator = GetComponent<UIAnimator>();
    }

    /// <summary>
    /// Use the displayUIMiddleground bool to determine if we should display the UIMiddleground along with the current UI.
    /// </summary>
    public void Display(bool displayUIMiddleground)
    {
        if (displayUIMiddleground)
        {
            _uiAnimator.DisplayMiddlegroundAnimation();
        }
        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.SpinTutorial);
        // Gameplay is paused while the tutorial is shown. Hide resumes it, so the two calls must
        // stay paired.
        GameController.Instance.PauseGame();
    }

    /// <summary>
    /// Use the hideUIMiddleground bool to determine if we should hide the UIMiddleground along with the current UI.
    /// </summary>
    public void Hide(bool hideUIMiddleground)
    {
        if (hideUIMiddleground)
        {
            _uiAnimator.HideMiddlegroundAnimation();
        }
        _uiAnimator.HideAnimation();

        _uiController.PopUI();
        GameController.Instance.ResumeGame();
    }

    public void DisplayTutorial()
    {
        if (!_displayTutorial)
        {
            return;
        }

        if (_displayType == DisplayType.FirstLaunch)
        {
            // PlayGameCounter below 1 means no game has been played, so the tutorial repeats on
            // each spin screen visit until a first game is played.
            if (GameController.Instance.PlayGameCounter < 1)
            {
                _uiController.UISpinTutorial();
            }
        }
        else if (_displayType == DisplayType.Always)
        {
            _uiController.UISpinTutorial();
        }
    }

    private enum DisplayType
    {
        FirstLaunch,
        Always
    }
}
