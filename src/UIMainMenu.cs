/*
 * Drives the main menu panel. Display and Hide play its enter and exit animations, optionally with
 * the shared background, and push or pop the MainMenu entry on the UI controller. The ad banner is
 * hidden when the scene starts and again on every Display, so it stays off while this menu shows.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UIMainMenu : MonoBehaviour
{
    private UIController _uiController = null;
    private UIAnimator _uiAnimator = null;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiAnimator = GetComponent<UIAnimator>();
    }

    private void Start()
    {
        AdController.Instance.HideBanner();
    }

    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }
        _uiAnimator.DisplayAnimation();
        AdController.Instance.HideBanner();
        _uiController.PushUI(UIController.UIType.MainMenu);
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
}
