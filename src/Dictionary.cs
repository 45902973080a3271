/*
 * Keeps a word list chosen by the current difficulty and picks random words from it.
 * BuildDictionary reads UIDifficultySelect.CurrentDifficulty and loads the Easy list, the Medium
 * list, or a third list for any other value. ChooseRandomWord reads the array that BuildDictionary
 * fills, so BuildDictionary must run first, and again after the difficulty changes. Some entries
 * are multi-word phrases that contain spaces.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class Dictionary : MonoBehaviour
{
    private UIDifficultySelect _uiDifficultySelect;

    private string[] _dictionaryStringArray;

    private void Awake()
    {
        // Finds the first UIDifficultySelect in the scene; BuildDictionary depends on this
        // reference.
        _uiDifficultySelect = FindObjectOfType<UIDifficultySelect>();
    }

    private void Start()
    {

    }

    /// <summary>
    /// Each call replaces the whole array, so words from an earlier difficulty do not carry over.
    /// </summary>
    public void BuildDictionary()
    {
        if (_uiDifficultySelect.CurrentDifficulty == UIDifficultySelect.Difficulty.Easy)
        {
            _dictionaryStringArray = new string[] {"SNOWMAN", "MERRY CHRISTMAS", "DECORATE", "FROSTY", "RUDOLPH",
            "HOLIDAY", "WINTER", "SHIVERING", "SCARF", "BUTTONS", "SNOW CONE", "ICE CREAM", "SUNLIGHT", "HAIRY", "HAPPY",
            "WHEEL", "SUNDAY", "WEDDING", "IGLOO", "CROCODILE", "CIGARETTE", "ELEVATOR", "WARRIOR", "DANCER", "PARTY", "PRESENT",
            "SNOWBALL", "TELEPHONE", "VACATION", "EASY", "COUCH"};
        }
        else if(_uiDifficultySelect.CurrentDifficulty == UIDifficultySelect.Difficulty.Medium)
        {
            _dictionaryStringArray = new string[] {"DYNASTY", "BLISSFUL", "APARTMENT", "COMPARTMENT", "CARROT", "KNAPSACK",
            "CANDY CANE", "HARVEST", "THIRSTY", "XYLOPHONE", "PRACTICAL JOKE", "HANUKKAH", "JUMBO SHRIMP", "JAZZ MUSIC", "MATRIX",
            "MICROWAVE", "LUXURY", "SWALLOW", "KHAKI PANTS", "RETRO MUSIC", "BIKINI", "FISHING TACKLE", "RETRIEVER", "CHIMPANZEE",
            "MICROORGANISM", "PLASMA", "CELLULITE", "OXYGEN", "HYDROGEN", "JELLYFISH", "KAYAK"};
        }
        else
        {
            _dictionaryStringArray = new string[] {"RAMBUTAN", "FUCHSIA", "HIEROGLYPHICS", "RHYTHM", "FRAZZLED",
            "BUFFALO", "JIGSAW", "NYMPH", "MNEMONIC", "HAPHAZARD", "PHLEGM", "QUARTZ", "QUANDARY", "RHUBARB", "ZODIAC", "TWELFTHS",
            "OXIDIZE", "JIUJITSU", "PNEUMONIA", "AWKWARD", "BAGPIPES", "FJORD", "ROQUE", "WILDEBEEST", "FLUFF", "UNOBTANIUM",
            "UNUNHEXIUM", "BERKELIUM", "ARGON", "HANDKERCHIEF", "PHARAOH"};
        }
    }

    public string ChooseRandomWord()
    {
        // The integer overload of Random.Range excludes the upper bound, so a 31-word list yields
        // indices 0 to 30.
        int randomWordIndex = Random.Range(0, _dictionaryStringArray.Length);

        return _dictionaryStringArray[randomWordIndex];
    }
}
