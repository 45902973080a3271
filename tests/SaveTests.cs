/*
 * Checks saving: a save file edited outside the game is flagged as hacked, traps the player on the
 * Info screen and is never overwritten; ResetGame is also checked to return all data to that of a
 * new SaveGameData.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests
{
    [Fact]
    public void EditedSaveIsHackedAndKeptAsEdited()
    {
        // Both launches share one data folder, so the second reads the file written by the first.
        string data = Play.NewFolder();
        Play.Launch(data);
        string file = Path.Combine(data, "SaveGameData.json");
        File.WriteAllText(file, File.ReadAllText(file).Replace("\"Gem\":0", "\"Gem\":99999"));
        string edited = File.ReadAllText(file);

        Scene scene = Play.Launch(data);
        // Neither Escape nor the OK button leaves the Info screen, and an explicit save leaves the
        // edited file unchanged.
        Play.Key(KeyCode.Escape);
        SaveGameController.Instance.SaveGame();

        Assert.True(SaveGameController.Instance.Hacked);
        Assert.Equal(UIController.UIType.Info, scene.UIController.ActiveUI);
        Assert.False(scene.Press(UIController.UIType.Info, "OK"));
        Assert.False(scene.UIController.UIBackgroundGO.GetComponent<UnityEngine.UI.Button>().enabled);
        Assert.Equal(edited, File.ReadAllText(file));
    }

    [Fact]
    public void ResetGamePutsBackANewGame()
    {
        // Fields set away from their defaults, so that the JSON comparison shows ResetGame
        // clearing each of them.
        SaveGameData data = new SaveGameData { Gem = 7, VibrateOn = false, SoundEffectsVolume = 0.2f, HardBeaten = true, HatsOwnedBoolArray = new[] { true, true }, CurrentTop = SaveGameData.Top.Bikini };

        data.ResetGame();

        Assert.Equal(JsonUtility.ToJson(new SaveGameData()), JsonUtility.ToJson(data));
    }
}
