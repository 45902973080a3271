/*
 * Runs the hat shop panel. It keeps the saved hat ownership array in step with the hat objects in
 * the scene, shows the equipped hat, and labels each button Equipped, Equip or with its gem price.
 * The three serialized arrays are read by the same index, so button i, price i and skin object i
 * must describe the same hat, and index 0 is the default hat, owned from the start. UpdateShop
 * runs on Start, on every Display and after each PurchaseEquipSkin, and each run ends by saving
 * the game. Display and Hide play the panel animations and push or pop the Hats entry on the UI
 * controller.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[DisallowMultipleComponent]
public class UIHats : MonoBehaviour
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
        // Each button's label is looked up once here, so UpdateShop can relabel buttons without
        // searching their children every time; the label array has one entry per button.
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
        _uiController.PushUI(UIController.UIType.Hats);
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
        // The ownership array is sized here from the scene's skin count. If skins are added later,
        // a save created earlier has a shorter array, which grows below with the new skins not
        // owned.
        if (!SaveGameController.Instance.SaveGameData.HatsMenuUpdatedBefore)
        {
            SaveGameController.Instance.SaveGameData.HatsOwnedBoolArray = new bool[skinCountInt];
            SaveGameController.Instance.SaveGameData.HatsOwnedBoolArray[0] = true;
            for (int i = 1; i < skinCountInt; i++)
            {
                SaveGameController.Instance.SaveGameData.HatsOwnedBoolArray[i] = false;
            }
            SaveGameController.Instance.SaveGameData.CurrentHat = SaveGameData.Hat.Default;

            SaveGameController.Instance.SaveGameData.HatsMenuUpdatedBefore = true;
        }
        // Math.Max lets the array only grow. A saved array of 3 with 4 hats in the scene becomes
        // 4, and the new slot is false; a saved array longer than the scene's count keeps its
        // length. Passing by ref lets Resize store the new array back into SaveGameData.
        System.Array.Resize(ref SaveGameController.Instance.SaveGameData.HatsOwnedBoolArray, System.Math.Max(SaveGameController.Instance.SaveGameData.HatsOwnedBoolArray.Length, skinCountInt));

        // Every hat object is hidden first, so after the branch below only the equipped hat is
        // visible.
        for (int i = 0; i < skinCountInt; i++)
        {
            _skinGameObjectArray[i].SetActive(false);
        }

        // Each Hat value maps to a fixed index: Default 0, Cowboy 1, Santa 2, Witch 3.
        // PurchaseEquipSkin uses the same mapping in reverse. The equipped button is disabled and
        // labelled Equipped, and the loop below skips it.
        int equippedInt = 0;
        if (SaveGameController.Instance.SaveGameData.CurrentHat == SaveGameData.Hat.Default)
        {
            equippedInt = 0;
            _skinGameObjectArray[equippedInt].SetActive(true);
            _purchaseEquipButtonArray[equippedInt].interactable = false;
            _purchaseEquipButtonTextMeshProUguiArray[equippedInt].text = "Equipped";
        }
        else if (SaveGameController.Instance.SaveGameData.CurrentHat == SaveGameData.Hat.Cowboy)
        {
            equippedInt = 1;
            _skinGameObjectArray[equippedInt].SetActive(true);
            _purchaseEquipButtonArray[equippedInt].interactable = false;
            _purchaseEquipButtonTextMeshProUguiArray[equippedInt].text = "Equipped";
        }
        else if (SaveGameController.Instance.SaveGameData.CurrentHat == SaveGameData.Hat.Santa)
        {
            equippedInt = 2;
            _skinGameObjectArray[equippedInt].SetActive(true);
            _purchaseEquipButtonArray[equippedInt].interactable = false;
            _purchaseEquipButtonTextMeshProUguiArray[equippedInt].text = "Equipped";
        }
        else if (SaveGameController.Instance.SaveGameData.CurrentHat == SaveGameData.Hat.Witch)
        {
            equippedInt = 3;
            _skinGameObjectArray[equippedInt].SetActive(true);
            _purchaseEquipButtonArray[equippedInt].interactable = false;
            _purchaseEquipButtonTextMeshProUguiArray[equippedInt].text = "Equipped";
        }

        // Every other button stays clickable. Owned hats read Equip, and the rest show their price
        // from the same index of _purchasePriceIntArray even when the player cannot afford it,
        // because the gem check happens only in PurchaseEquipSkin.
        for (int i = 0; i < skinCountInt; i++)
        {
            if (i != equippedInt)
            {
                if (SaveGameController.Instance.SaveGameData.HatsOwnedBoolArray[i])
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

        // This save also stores the first-run seeding and any resize done above.
        SaveGameController.Instance.SaveGame();
    }

    /// <summary>
    /// Handles a press on button skinNumber. An owned hat is equipped; an unowned one is bought if
    /// the gem count covers its price; otherwise the info panel reports the failure. Buying does
    /// not equip: the refreshed button reads Equip, and a second press equips it. With 60 gems and
    /// a price of 50 the purchase leaves 10 gems, and exactly 50 also succeeds because the check is
    /// &gt;=.
    /// </summary>
    public void PurchaseEquipSkin(int skinNumber)
    {
        if (SaveGameController.Instance.SaveGameData.HatsOwnedBoolArray[skinNumber])
        {
            // An owned index above 3 matches no branch, so CurrentHat is left unchanged.
            if (skinNumber == 0)
            {
                SaveGameController.Instance.SaveGameData.CurrentHat = SaveGameData.Hat.Default;
            }
            else if (skinNumber == 1)
            {
                SaveGameController.Instance.SaveGameData.CurrentHat = SaveGameData.Hat.Cowboy;
            }
            else if (skinNumber == 2)
            {
                SaveGameController.Instance.SaveGameData.CurrentHat = SaveGameData.Hat.Santa;
            }
            else if (skinNumber == 3)
            {
                SaveGameController.Instance.SaveGameData.CurrentHat = SaveGameData.Hat.Witch;
            }
        }
        else
        {
            if (GemController.Instance.GemCount >= _purchasePriceIntArray[skinNumber])
            {
                GemController.Instance.DecreaseGemCountByAmount(_purchasePriceIntArray[skinNumber]);
                SaveGameController.Instance.SaveGameData.HatsOwnedBoolArray[skinNumber] = true;
                SaveGameController.Instance.SaveGame();
            }
            else
            {
                _uiInfo.FailedCoinPurchase();
            }
        }

        // Runs on every path, including a failed purchase, so the labels and the save match the
        // latest state.
        UpdateShop();
    }
}
