/*
 * Drives the pause panel. Display plays its animations, optionally with the middleground layer,
 * pushes the Pause entry and pauses the game. Hide reverses each step and is the only place here
 * that resumes the game, so each Display needs a matching Hide.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UIPause : MonoBehaviour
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
    }

    public void Display(bool displayUIMiddleground)
    {
        if (displayUIMiddleground)
        {
            _uiAnimator.DisplayMiddlegroundAnimation();
        }
        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.Pause);
        GameController.Instance.PauseGame();
    }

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
}
