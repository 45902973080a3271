/*
 * Runs the tops shop panel, in parallel to the hat shop. It seeds and grows the saved tops
 * ownership array, shows the equipped top, and labels buttons Equipped, Equip or with a gem price,
 * using one index across the button, price and skin arrays. UpdateShop only toggles skin objects
 * from index 1 up, so the object at index 0 keeps whatever active state it has in the scene while
 * another top is shown. UpdateShop runs on Start, on Display and after every PurchaseEquipSkin,
 * and saves each time.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[DisallowMultipleComponent]
public class UITops : MonoBehaviour
{
    [SerializeField]
    private UnityEngine.UI.Button[] _purchaseEquipButtonArray = null;
    [SerializeField]
    private int[] _purchasePriceIntArray = null;
    [SerializeField]
    private GameObject[] _skinGameObjectArray = null;

    private UIController _uiController = null;
    private UIInfo _uiInfo = null;
    private UIAnimator _uiAnimator = null;
    private TextMeshProUGUI[] _purchaseEquipButtonTextMeshProUguiArray = null;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiInfo = FindObjectOfType<UIInfo>();
        _uiAnimator = GetComponent<UIAnimator>();
        // Caches one label per button, so UpdateShop can change button text directly.
        _purchaseEquipButtonTextMeshProUguiArray = new TextMeshProUGUI[_purchaseEquipButtonArray.Length];
        for (int i = 0; i < _purchaseEquipButtonArray.Length; i++)
        {
            _purchaseEquipButtonTextMeshProUguiArray[i] = _purchaseEquipButtonArray[i].GetComponentInChildren<TextMeshProUGUI>();
        }
    }

    private void Start()
    {
        UpdateShop();
    }

    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }
        _uiAnimator.DisplayAnimation();

        UpdateShop();
        _uiController.PushUI(UIController.UIType.Tops);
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
        int skinCountInt = _skinGameObjectArray.Length;
        // On first run, ownership is seeded with only the default top, sized to the scene's skin
        // count. A save made before more skins were added has a shorter array, which grows below
        // with the new skins not owned.
        if (!SaveGameController.Instance.SaveGameData.TopsMenuUpdatedBefore)
        {
            SaveGameController.Instance.SaveGameData.TopsOwnedBoolArray = new bool[skinCountInt];
            SaveGameController.Instance.SaveGameData.TopsOwnedBoolArray[0] = true;
            for (int i = 1; i < skinCountInt; i++)
            {
                SaveGameController.Instance.SaveGameData.TopsOwnedBoolArray[i] = false;
            }
            SaveGameController.Instance.SaveGameData.CurrentTop = SaveGameData.Top.Default;

            SaveGameController.Instance.SaveGameData.TopsMenuUpdatedBefore = true;
        }
        // The array never shrinks: a saved length of 2 with 4 tops in the scene grows to 4, with
        // slots 2 and 3 false, while a longer saved array is kept as is.
        System.Array.Resize(ref SaveGameController.Instance.SaveGameData.TopsOwnedBoolArray, System.Math.Max(SaveGameController.Instance.SaveGameData.TopsOwnedBoolArray.Length, skinCountInt));

        // Starts at 1, so only objects 1 and up are hidden before the equipped one is shown again
        // below.
        for (int i = 1; i < skinCountInt; i++)
        {
            _skinGameObjectArray[i].SetActive(false);
        }

        // Top values map to indices Default 0, Suit 1, Shirt 2 and Bikini 3. The Default branch
        // only marks the button and activates no object.
        int equippedInt = 0;
        if (SaveGameController.Instance.SaveGameData.CurrentTop == SaveGameData.Top.Default)
        {
            equippedInt = 0;
            _purchaseEquipButtonArray[equippedInt].interactable = false;
            _purchaseEquipButtonTextMeshProUguiArray[equippedInt].text = "Equipped";
        }
        else if (SaveGameController.Instance.SaveGameData.CurrentTop == SaveGameData.Top.Suit)
        {
            equippedInt = 1;
            _skinGameObjectArray[equippedInt].SetActive(true);
            _purchaseEquipButtonArray[equippedInt].interactable = false;
            _purchaseEquipButtonTextMeshProUguiArray[equippedInt].text = "Equipped";
        }
        else if (SaveGameController.Instance.SaveGameData.CurrentTop == SaveGameData.Top.Shirt)
        {
            equippedInt = 2;
            _skinGameObjectArray[equippedInt].SetActive(true);
            _purchaseEquipButtonArray[equippedInt].interactable = false;
            _purchaseEquipButtonTextMeshProUguiArray[equippedInt].text = "Equipped";
        }
        else if (SaveGameController.Instance.SaveGameData.CurrentTop == SaveGameData.Top.Bikini)
        {
            equippedInt = 3;
            _skinGameObjectArray[equippedInt].SetActive(true);
            _purchaseEquipButtonArray[equippedInt].interactable = false;
            _purchaseEquipButtonTextMeshProUguiArray[equippedInt].text = "Equipped";
        }


        // Buttons other than the equipped one stay interactable whether owned or not; unowned ones
        // show their price, and affordability is checked only when pressed.
        for (int i = 0; i < skinCountInt; i++)
        {
            if (i != equippedInt)
            {
                if (SaveGameController.Instance.SaveGameData.TopsOwnedBoolArray[i])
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

        // Saving here also stores the first-run seeding and any resize.
        SaveGameController.Instance.SaveGame();
    }

    /// <summary>
    /// An owned top is equipped by mapping the index back to its Top value, and an index above 3
    /// changes nothing. An unowned top is bought when gems are at least its price (a price of 40
    /// with 40 gems leaves 0), and the top becomes owned but not equipped. If gems fall short, the
    /// info panel shows the failed purchase.
    /// </summary>
    public void PurchaseEquipSkin(int skinNumber)
    {
        if (SaveGameController.Instance.SaveGameData.TopsOwnedBoolArray[skinNumber])
        {
            if (skinNumber == 0)
            {
                SaveGameController.Instance.SaveGameData.CurrentTop = SaveGameData.Top.Default;
            }
            else if (skinNumber == 1)
            {
                SaveGameController.Instance.SaveGameData.CurrentTop = SaveGameData.Top.Suit;
            }
            else if (skinNumber == 2)
            {
                SaveGameController.Instance.SaveGameData.CurrentTop = SaveGameData.Top.Shirt;
            }
            else if (skinNumber == 3)
            {
                SaveGameController.Instance.SaveGameData.CurrentTop = SaveGameData.Top.Bikini;
            }
        }
        else
        {
            if (GemController.Instance.GemCount >= _purchasePriceIntArray[skinNumber])
            {
                GemController.Instance.DecreaseGemCountByAmount(_purchasePriceIntArray[skinNumber]);
                SaveGameController.Instance.SaveGameData.TopsOwnedBoolArray[skinNumber] = true;
                SaveGameController.Instance.SaveGame();
            }
            else
            {
				_uiInfo.FailedCoinPurchase();
            }
        }

        // Refreshes the buttons and saves on every path, including a failed purchase.
        UpdateShop();
    }
}
