/*
 * Shows one reusable message panel whose title and body are filled in by one of three entry
 * methods: Hacked, FailedInternetConnection or FailedCoinPurchase. Each entry method calls Setup
 * to store the message kind and its texts, then asks the UI controller to bring up the panel.
 * Display reads the stored kind, so Setup has to run first. Display and Hide play the animations
 * and push or pop the Info entry.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class UIInfo : MonoBehaviour
{
    private UIController _uiController = null;
    private UIAnimator _uiAnimator = null;
    [SerializeField]
    private TextMeshProUGUI _titleText = null;
    [SerializeField]
    private TextMeshProUGUI _contentText = null;
    [SerializeField]
    private Button _okButton = null;

    /// <summary>
    /// Holds Hacked, the enum's first value, until Setup stores another kind, so a Display with no
    /// earlier Setup behaves as the Hacked case.
    /// </summary>
    private InfoType _info;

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
        _uiController.PushUI(UIController.UIType.Info);

        // For Hacked, the OK button is disabled and the background buttons lose their listeners,
        // so neither can close the panel; the other kinds leave both as they are.
        if (_info == InfoType.Hacked)
        {
            _okButton.interactable = false;
            _uiController.RemoveUIBackgroundButtonListeners();
        }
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

    public void Hacked()
    {
        InfoType info = InfoType.Hacked;
        string titleText = "Hacked";
        string contentText = "The game was hacked! Change save file back to original data!";

        Setup(info, titleText, contentText);
        _uiController.UIInfo();
    }

    public void FailedInternetConnection()
    {
        InfoType info = InfoType.FailedInternetConnection;
        string titleText = "Internet Failed";
        string contentText = "Not connected to the internet!";

        Setup(info, titleText, contentText);
        _uiController.UIInfo();
    }

    public void FailedCoinPurchase()
    {
        InfoType info = InfoType.FailedCoinPurchase;
        string titleText = "Purchase";
        string contentText = "The purchase failed, not enough gems!";

        Setup(info, titleText, contentText);
        _uiController.UIInfo();
    }

    private void Setup(InfoType info, string titleText, string contentText)
    {
        _info = info;
        _titleText.text = titleText;
        _contentText.text = contentText;
    }

    private enum InfoType
    {
        Hacked,
        FailedInternetConnection,
        FailedCoinPurchase
    }
}
