/*
 * Backs a shared yes/no dialog: QuitApplication and ResetGame store which action is pending, with
 * its title and message, through Setup, then ask the UIController to show the confirm screen. Yes
 * then carries out whichever action was stored last. Display and Hide animate the dialog and the
 * middleground layer through the sibling UIAnimator and push or pop it on the controller.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UIConfirm : MonoBehaviour
{
    #region Variables

    // **************************************************
    //     Enums
    // **************************************************
    public enum ConfirmType
    {
        QuitApplication = 0,
        ResetGame = 1
    }

    // **************************************************
    //     Private Serializable Variables
    // **************************************************
    [SerializeField] private TMPro.TextMeshProUGUI _titleText = default;
    [SerializeField] private TMPro.TextMeshProUGUI _contentText = default;

    // **************************************************
    // Private Non Serializable Variables
    // **************************************************
    private ConfirmType _confirm;

    private UIController _uiController;
    private UIOptions _uiOptions;
    private UIAnimator _uiAnimator;
    #endregion

    #region Unity Methods
    private void Awake()
    {
        _uiController = UIController.FindObjectOfType<UIController>();
        _uiOptions = UIOptions.FindObjectOfType<UIOptions>();
        _uiAnimator = GetComponent<UIAnimator>();
    }

    private void Start()
    {
        
    }
    #endregion

    #region Public Methods	
    public void Display(bool displayUIMiddleground)
    {
        if (displayUIMiddleground)
        {
            _uiAnimator.DisplayMiddlegroundAnimation();
        }

        _uiAnimator.DisplayAnimation();

        _uiController.PushUI(UIController.UIType.Confirm);
    }

    public void Hide(bool hideUIMiddleground)
    {
        if (hideUIMiddleground)
        {
            _uiAnimator.HideMiddlegroundAnimation();
        }

        _uiAnimator.HideAnimation();

        _uiController.PopUI();
    }

    public void Yes()
    {
        if (_confirm == ConfirmType.QuitApplication)
        {
            // In the Windows editor the quit branch does nothing; on other platforms
            // Application.Quit is called.
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
            }
            else
            {
                Application.Quit();
            }
        }
        else if (_confirm == ConfirmType.ResetGame)
        {
            // Two UIHide calls on the controller come before the gems and save data are reset.
            _uiController.UIHide();
            _uiController.UIHide();
            GemController.Instance.ResetGems();

            // With BottomsMenuUpdatedBefore false, the next UIBottoms.UpdateShop rebuilds
            // ownership with only the default owned; the hats and tops flags are cleared the same
            // way.
            SaveGameController.Instance.SaveGameData.HatsMenuUpdatedBefore = false;
            SaveGameController.Instance.SaveGameData.TopsMenuUpdatedBefore = false;
            SaveGameController.Instance.SaveGameData.BottomsMenuUpdatedBefore = false;

            // The data is reset, then saved, and only after that is the options UI refreshed from
            // it.
            SaveGameController.Instance.SaveGameData.ResetGame();
            SaveGameController.Instance.SaveGame();
            _uiOptions.UpdateGameUI();
        }
    }

    public void QuitApplication()
    {
        ConfirmType confirmType = ConfirmType.QuitApplication;
        string titleText = "Exit Game";
        // The message holds a TextMeshPro colour tag, which is rendered as rich text rather than
        // shown literally.
        string contentText = "Would you like to <#FF5765FF>exit the game</color>?";

        Setup(confirmType, titleText, contentText);

        _uiController.UIConfirm();
    }

    public void ResetGame()
    {
        ConfirmType confirmType = ConfirmType.ResetGame;
        string titleText = "Reset Game";
        string contentText = "Are you sure you want to <#FF5765FF>reset the game</color>?";

        Setup(confirmType, titleText, contentText);

        _uiController.UIConfirm();
    }
    #endregion

    #region Private and Protected Methods	
    /// <summary>
    /// Must run before Yes is pressed; until then _confirm holds QuitApplication, the enum's zero
    /// value.
    /// </summary>
    private void Setup(ConfirmType confirm, string titleText, string contentText)
    {
        _confirm = confirm;
        _titleText.text = titleText;
        _contentText.text = contentText;
    }
    #endregion
}
