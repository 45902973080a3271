/// <summary>
/// Everything the game saves. The enums are in the order the shops index their skins.
/// </summary>
[System.Serializable]
public class SaveGameData
{
    public enum Hat
    {
        Default,
        Cowboy,
        Santa,
        Witch
    }

    public enum Top
    {
        Default,
        Suit,
        Shirt,
        Bikini
    }

    public enum Bottom
    {
        Default,
        Suit,
        Skirt,
        Bikini
    }

    public int Gem;
    public int Score;
    public bool VibrateOn = true;
    public float BackgroundMusicVolume = 1f;
    public float SoundEffectsVolume = 1f;
    public bool EasyBeaten;
    public bool MediumBeaten;
    public bool HardBeaten;
    public bool HatsMenuUpdatedBefore;
    public bool TopsMenuUpdatedBefore;
    public bool BottomsMenuUpdatedBefore;
    public bool[] HatsOwnedBoolArray;
    public bool[] TopsOwnedBoolArray;
    public bool[] BottomsOwnedBoolArray;
    public Hat CurrentHat;
    public Top CurrentTop;
    public Bottom CurrentBottom;

    /// <summary>
    /// Puts every field back to the values of a new game.
    /// </summary>
    public void ResetGame()
    {
        SaveGameData newGame = new SaveGameData();

        foreach (System.Reflection.FieldInfo field in typeof(SaveGameData).GetFields())
        {
            field.SetValue(this, field.GetValue(newGame));
        }
    }
}
