/*
 * Drives the shop panel's opening and closing. Display plays the enter animation, plus the
 * background one when asked, then pushes the Shop entry on the UI controller. Hide plays the exit
 * animations and pops that entry. The bool argument only decides whether the shared background
 * animates with the panel.
 */
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class UIShop : MonoBehaviour
{
    private UIController _uiController = null;
    private UIInfo _uiInfo = null;
    private UIViewCoin _uiViewCoin = null;
    private UIAnimator _uiAnimator = null;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiInfo = FindObjectOfType<UIInfo>();
        _uiViewCoin = FindObjectOfType<UIViewCoin>();
        _uiAnimator = GetComponent<UIAnimator>();
    }

    private void Start()
    {
    }

    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }
        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.Shop);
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
