/*
 * Runs a shop for bottoms skins whose three serialized arrays are parallel by index: a purchase or
 * equip button, a gem price and a skin object. UpdateShop reads and writes the saved ownership
 * array and current bottom in SaveGameController, sets up that data on first use, shows the
 * equipped skin object and labels each button, then saves. PurchaseEquipSkin either equips an
 * owned skin or buys an unowned one with gems, and always finishes by calling UpdateShop. Display
 * and Hide drive the sibling UIAnimator and push or pop this screen on the UIController.
 */
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class UIBottoms : MonoBehaviour
{
    #region Variables

    // **************************************************
    //     Private Serializable Variables
    // **************************************************
    [SerializeField] private Button[] _purchaseEquipButtonArray = default;
    [SerializeField] private int[] _purchasePriceIntArray = default;
    [SerializeField] private GameObject[] _skinGameObjectArray = default;

    // **************************************************
    //     Private Non Serializable Variables
    // **************************************************
    private UIController _uiController;
    private UIInfo _uiInfo;
    private UIAnimator _uiAnimator;

    private TMPro.TextMeshProUGUI[] _purchaseEquipButtonTextMeshProUguiArray;
    #endregion

    #region Unity Methods
    private void Awake()
    {
        _uiController = UIController.FindObjectOfType<UIController>();
        _uiInfo = UIInfo.FindObjectOfType<UIInfo>();
        _uiAnimator = GetComponent<UIAnimator>();
        // Each button needs a TextMeshProUGUI somewhere under it; the label array follows the
        // button array index for index.
        _purchaseEquipButtonTextMeshProUguiArray = new TMPro.TextMeshProUGUI[_purchaseEquipButtonArray.Length];

        for (int i = 0; i < _purchaseEquipButtonArray.Length; i++)
        {
            _purchaseEquipButtonTextMeshProUguiArray[i] = _purchaseEquipButtonArray[i].GetComponentInChildren<TMPro.TextMeshProUGUI>();
        }
    }

    private void Start()
    {
        UpdateShop();
    }
    #endregion

    #region Public Methods	
    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }

        _uiAnimator.DisplayAnimation();

        UpdateShop();

        // Display refreshes the shop after starting the animation and before pushing Bottoms on
        // the controller.
        _uiController.PushUI(UIController.UIType.Bottoms);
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

    public void UpdateShop()
    {
        int length = _skinGameObjectArray.Length;

        if (!SaveGameController.Instance.SaveGameData.BottomsMenuUpdatedBefore)
        {
            // First use: a fresh ownership array sized to the skins, with only index 0 owned and
            // the default bottom equipped.
            SaveGameController.Instance.SaveGameData.BottomsOwnedBoolArray = new bool[length];
            SaveGameController.Instance.SaveGameData.BottomsOwnedBoolArray[0] = true; ;
            for (int i = 1; i < length; i++)
            {
                SaveGameController.Instance.SaveGameData.BottomsOwnedBoolArray[i] = false;
            }
            SaveGameController.Instance.SaveGameData.CurrentBottom = SaveGameData.Bottom.Default;
            SaveGameController.Instance.SaveGameData.BottomsMenuUpdatedBefore = true;
        }
        // A save made before more skins were added grows to the skin count, the new ones not owned.
        System.Array.Resize(ref SaveGameController.Instance.SaveGameData.BottomsOwnedBoolArray, System.Math.Max(SaveGameController.Instance.SaveGameData.BottomsOwnedBoolArray.Length, length));

        // Index 0 is the default bottom and has no skin object switched here; every other skin
        // object is hidden before the equipped one is shown.
        for (int i = 1; i < length; i++)
        {
            _skinGameObjectArray[i].SetActive(false);
        }

        int equippedSkinNumber = 0;

        // The current bottom maps to an index as Default 0, Suit 1, Skirt 2, Bikini 3, the same
        // mapping PurchaseEquipSkin uses in reverse; the equipped button is disabled and labelled
        // Equipped.
        if (SaveGameController.Instance.SaveGameData.CurrentBottom == SaveGameData.Bottom.Default)
        {
            equippedSkinNumber = 0;
            _purchaseEquipButtonArray[equippedSkinNumber].interactable = false;
            _purchaseEquipButtonTextMeshProUguiArray[equippedSkinNumber].text = "Equipped";
        }
        else if (SaveGameController.Instance.SaveGameData.CurrentBottom == SaveGameData.Bottom.Suit)
        {
            equippedSkinNumber = 1;
            _skinGameObjectArray[equippedSkinNumber].SetActive(true);
            _purchaseEquipButtonArray[equippedSkinNumber].interactable = false;
            _purchaseEquipButtonTextMeshProUguiArray[equippedSkinNumber].text = "Equipped";
        }
        else if (SaveGameController.Instance.SaveGameData.CurrentBottom == SaveGameData.Bottom.Skirt)
        {
            equippedSkinNumber = 2;
            _skinGameObjectArray[equippedSkinNumber].SetActive(true);
            _purchaseEquipButtonArray[equippedSkinNumber].interactable = false;
            _purchaseEquipButtonTextMeshProUguiArray[equippedSkinNumber].text = "Equipped";
        }
        else if (SaveGameController.Instance.SaveGameData.CurrentBottom == SaveGameData.Bottom.Bikini)
        {
            equippedSkinNumber = 3;
            _skinGameObjectArray[equippedSkinNumber].SetActive(true);
            _purchaseEquipButtonArray[equippedSkinNumber].interactable = false;
            _purchaseEquipButtonTextMeshProUguiArray[equippedSkinNumber].text = "Equipped";
        }

        // Every other button stays clickable: owned skins read Equip and unowned ones show their
        // price, for example a price of 250 reads Gems: 250.
        for (int i = 0; i < length; i++)
        {
            if (i != equippedSkinNumber)
            {
                if (SaveGameController.Instance.SaveGameData.BottomsOwnedBoolArray[i])
                {
                    _purchaseEquipButtonArray[i].interactable = true;
                    _purchaseEquipButtonTextMeshProUguiArray[i].text = "Equip";
                }
                else
                {
                    _purchaseEquipButtonTextMeshProUguiArray[i].text = "Gems: " + _purchasePriceIntArray[i];
                    _purchaseEquipButtonArray[i].interactable = true;
                }
            }
        }

        // Saving here also persists the first-use setup, the resize and any equip made by
        // PurchaseEquipSkin.
        SaveGameController.Instance.SaveGame();
    }

    /// <summary>
    /// skinNumber indexes the ownership and price arrays directly, so it must be below their
    /// lengths; an owned skin with a number above 3 changes nothing.
    /// </summary>
    public void PurchaseEquipSkin(int skinNumber)
    {
        if (SaveGameController.Instance.SaveGameData.BottomsOwnedBoolArray[skinNumber])
        {
            if (skinNumber == 0)
            {
                SaveGameController.Instance.SaveGameData.CurrentBottom = SaveGameData.Bottom.Default;
            }
            else if (skinNumber == 1)
            {
                SaveGameController.Instance.SaveGameData.CurrentBottom = SaveGameData.Bottom.Suit;
            }
            else if (skinNumber == 2)
            {
                SaveGameController.Instance.SaveGameData.CurrentBottom = SaveGameData.Bottom.Skirt;
            }
            else if (skinNumber == 3)
            {
                SaveGameController.Instance.SaveGameData.CurrentBottom = SaveGameData.Bottom.Bikini;
            }
        }
        else
        {
            // Buying only marks the skin owned and does not equip it: with 300 gems and a price of
            // 250, 250 is passed to DecreaseGemCountByAmount and the button then reads Equip.
            if (GemController.Instance.GemCount >= _purchasePriceIntArray[skinNumber])
            {
                GemController.Instance.DecreaseGemCountByAmount(_purchasePriceIntArray[skinNumber]);
                SaveGameController.Instance.SaveGameData.BottomsOwnedBoolArray[skinNumber] = true;
                SaveGameController.Instance.SaveGame();
            }
            else
            {
                // Too few gems leaves ownership unchanged and hands off to
                // UIInfo.FailedCoinPurchase.
                _uiInfo.FailedCoinPurchase();
            }
        }

        UpdateShop();
    }
    #endregion
}
