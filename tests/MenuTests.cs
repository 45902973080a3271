/*
 * Drives the menus through scene.Press, scene.Control and the Escape key, then checks the active
 * screen, UIController's stack, time scale, gems, save data and host-side effects. The tests cover
 * difficulty unlocking, paid re-spins, letter odds per difficulty, options, reset, credits links,
 * shop buying and equipping, and old saves with fewer skins. They also cover where the back key
 * leads from each screen. Most tests start from a fresh Play.Launch; those checking persistence
 * relaunch on the same folder.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using UIType = UIController.UIType;

public class MenuTests
{
    [Fact]
    public void DifficultySelectShowsWhatIsUnlockedOverAPausedGame()
    {
        Scene scene = Play.Launch();
        // Opening difficulty select pauses the game with time scale 0 and shows the banner; Close
        // restores both.
        scene.Press(UIType.MainMenu, "Play");

        Assert.Equal((UIType.DifficultySelect, 0f, true), (scene.Active(), Time.timeScale, AdController.Instance.BannerShown));
        Assert.Equal((false, false), (Shown(scene, "Medium"), Shown(scene, "Hard")));
        scene.Press(UIType.DifficultySelect, "Close");
        Assert.Equal((UIType.MainMenu, 1f, false), (scene.Active(), Time.timeScale, AdController.Instance.BannerShown));

        // The unlock flags are read each time Play is pressed: Medium shows once Easy is beaten,
        // and Hard once Medium is too.
        SaveGameController.Instance.SaveGameData.EasyBeaten = true;
        scene.Press(UIType.MainMenu, "Play");
        Assert.Equal((true, false), (Shown(scene, "Medium"), Shown(scene, "Hard")));
        scene.Press(UIType.DifficultySelect, "Close");
        SaveGameController.Instance.SaveGameData.MediumBeaten = true;
        scene.Press(UIType.MainMenu, "Play");
        Assert.Equal((true, true), (Shown(scene, "Medium"), Shown(scene, "Hard")));
    }

    /// <summary>
    /// Shown means active in the hierarchy, not merely enabled on itself.
    /// </summary>
    private static bool Shown(Scene scene, string difficulty) => scene.Control<Button>(UIType.DifficultySelect, difficulty).gameObject.activeInHierarchy;

    [Fact]
    public void FirstSpinIsFreeAndRespinsCostFibonacciGemsWhileTheyCanBePaid()
    {
        Scene scene = Play.Launch();
        // A negative amount adds 12 gems.
        GemController.Instance.DecreaseGemCountByAmount(-12);
        scene.Press(UIType.MainMenu, "Play");
        scene.Press(UIType.DifficultySelect, "Easy");
        Assert.Equal(UIType.SpinTutorial, scene.Active());
        scene.Press(UIType.SpinTutorial, "OK");
        // Before any spin, Press reports false for Play.
        Assert.False(scene.Press(UIType.Spin, "Play"));

        // Trace: the spins cost 0, 1, 2, 3 and 5, taking 12 gems to 12, 11, 9, 6 and 1. After each
        // spin, the label shows the next cost: 1, 2, 3, 5, 8. With 1 gem left against a cost of 8,
        // Spin is no longer interactable.
        int[] gemsAfter = { 12, 11, 9, 6, 1 };
        string[] labels = { "Gems: 1", "Gems: 2", "Gems: 3", "Gems: 5", "Gems: 8" };
        for (int spin = 0; spin < 5; spin++)
        {
            Assert.True(scene.Press(UIType.Spin, "Spin"));
            // 1.1 s lets each spin finish before gems and label are read.
            Engine.Run(1.1f);
            Assert.Equal((gemsAfter[spin], labels[spin]), (GemController.Instance.GemCount, scene.Text(UIType.Spin, "Label")));
        }

        Assert.False(scene.Control<Button>(UIType.Spin, "Spin").interactable);
        Assert.InRange(Play.SpunLetter(), 'A', 'Z');
        Assert.True(scene.Press(UIType.Spin, "Play"));
    }

    // The difficulty's modifier flattens the letter weights: E, the commonest, comes up less on Hard.
    [Fact]
    public void HarderDifficultiesSpinCommonLettersLess()
    {
        // Counts how often E comes up in 600 spins on Easy (index 0) and on Hard (index 1), each
        // in a freshly launched scene with both difficulties unlocked.
        int[] commonest = new int[2];
        for (int hard = 0; hard < 2; hard++)
        {
            Scene scene = Play.Launch();
            SaveGameController.Instance.SaveGameData.EasyBeaten = SaveGameController.Instance.SaveGameData.MediumBeaten = true;
            scene.Press(UIType.MainMenu, "Play");
            scene.Press(UIType.DifficultySelect, hard == 1 ? "Hard" : "Easy");
            UISpin spin = UnityEngine.Object.FindObjectOfType<UISpin>();
            for (int i = 0; i < 600; i++)
            {
                spin.SpinWheel();
                commonest[hard] += spin.SpinChar == 'E' ? 1 : 0;
            }
        }

        // The ranges allow about 10 to 16 percent on Easy and 4 to 9 percent on Hard, so they
        // cannot overlap.
        Assert.InRange(commonest[0], 60, 95);
        Assert.InRange(commonest[1], 25, 55);
    }

    [Fact]
    public void OptionsCurveTheVolumesSwitchVibrateGodModeAndSaveOnClose()
    {
        string data = Play.NewFolder();
        Scene scene = Play.Launch(data);
        scene.Press(UIType.MainMenu, "Options");
        // Setting the sliders directly still calls their listeners, since the setter invokes
        // onValueChanged on a change.
        scene.Control<Slider>(UIType.Options, "Music").value = 0.5f;
        scene.Control<Slider>(UIType.Options, "Effects").value = 0.25f;
        scene.Press(UIType.Options, "Vibrate");
        scene.Press(UIType.Options, "God Mode");

        // Music 0.5 becomes a source volume of 0.152 and effects 0.25 a listener volume of 0.023,
        // both curved down. God Mode sets gems to 100000.
        Assert.Equal(0.152f, AudioController.Instance.GetComponent<AudioSource>().volume, 3);
        Assert.Equal(0.023f, AudioListener.volume, 3);
        Assert.Equal(100000, GemController.Instance.GemCount);
        scene.Press(UIType.Options, "Close");

        // The relaunch shows that Close saved the raw slider values, not the curved volumes, along
        // with the vibrate switch.
        Play.Launch(data);
        SaveGameData saved = SaveGameController.Instance.SaveGameData;
        Assert.Equal((0.5f, 0.25f, false), (saved.BackgroundMusicVolume, saved.SoundEffectsVolume, saved.VibrateOn));
    }

    [Fact]
    public void ResetGameThroughTheConfirmDialogClearsGemsShopsAndOptions()
    {
        Scene scene = Play.Launch();
        GemController.Instance.DecreaseGemCountByAmount(-30);
        // Buys the Cowboy hat; the two Escapes then go back from Hats through Shop to the main
        // menu.
        scene.Press(UIType.MainMenu, "Shop");
        scene.Press(UIType.Shop, "Hats");
        scene.Press(UIType.Hats, "Cowboy");
        Play.Key(KeyCode.Escape);
        Play.Key(KeyCode.Escape);
        scene.Press(UIType.MainMenu, "Options");
        scene.Press(UIType.Options, "Vibrate");
        scene.Press(UIType.Options, "Reset");
        Assert.Equal("Reset Game", scene.Text(UIType.Confirm, "Confirm Title"));

        // Yes returns to the main menu with gems at 0, vibrate back on and the hat unowned, its
        // button showing a price again.
        scene.Press(UIType.Confirm, "Yes");

        Assert.Equal(UIType.MainMenu, scene.Active());
        Assert.Equal(0, GemController.Instance.GemCount);
        Assert.True(scene.Control<Toggle>(UIType.Options, "Vibrate").isOn);
        scene.Press(UIType.MainMenu, "Shop");
        scene.Press(UIType.Shop, "Hats");
        Assert.Equal("Gems: 10", Label(scene, UIType.Hats, "Cowboy"));
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, "https://play.example/store/apps/details?id=com.samplestudio.game")]
    [InlineData(RuntimePlatform.WindowsEditor, "https://play.example/store/apps/details?id=com.samplestudio.game")]
    [InlineData(RuntimePlatform.IPhonePlayer, "https://apps.example/us/app/sample-game")]
    [InlineData(RuntimePlatform.LinuxPlayer, null)]
    public void CreditsLinksOpenOnPhonesAndTheWindowsEditorOnly(RuntimePlatform platform, string rateUrl)
    {
        Scene scene = Play.Launch(null, platform);
        scene.Press(UIType.MainMenu, "Credits");
        scene.Press(UIType.Credits, "Rate");
        scene.Press(UIType.Credits, "Social");

        // Android and the Windows editor share one store link and iPhone has its own, while a
        // Linux player opens nothing. The social link follows the rate link.
        Assert.Equal(rateUrl == null ? new string[0] : new[] { rateUrl, "https://social.example/sample-studio/about/" }, Engine.OpenedUrls);
        Engine.Run(0.5f);
        // Half a second in, the credits label has scaled past 1.05, so its pulse is running.
        Assert.True(scene.Control<TMPro.TMP_Text>(UIType.Credits, "Label").transform.localScale.x > 1.05f);

        // Leaving and reopening Credits must not add another endless tween.
        int pulses = Play.EndlessTweens();
        Play.Key(KeyCode.Escape);
        scene.Press(UIType.MainMenu, "Credits");
        Assert.Equal(pulses, Play.EndlessTweens());
    }

    [Fact]
    public void ShopBuysWithGemsRefusesTooFewAndEquipsWhatIsOwned()
    {
        Scene scene = Play.Launch();
        GemController.Instance.DecreaseGemCountByAmount(-30);
        scene.Press(UIType.MainMenu, "Shop");
        scene.Press(UIType.Shop, "Tops");

        // Thirty gems are too few for the Bikini, so an Info dialog titled Purchase opens and no
        // gems are spent.
        scene.Press(UIType.Tops, "Bikini");
        Assert.Equal((UIType.Info, "Purchase", 30), (scene.Active(), scene.Text(UIType.Info, "Info Title"), GemController.Instance.GemCount));
        scene.Press(UIType.Info, "OK");
        // The Shirt costs 25, leaving 5, and its button turns to Equip.
        scene.Press(UIType.Tops, "Shirt");
        Assert.Equal((5, "Equip"), (GemController.Instance.GemCount, Label(scene, UIType.Tops, "Shirt")));
        // A second press equips it, and Default goes back to Equip. A further press reports false,
        // the save records Shirt, and Shirt Top is the only non-default top skin shown.
        scene.Press(UIType.Tops, "Shirt");

        Assert.Equal(("Equipped", "Equip"), (Label(scene, UIType.Tops, "Shirt"), Label(scene, UIType.Tops, "Default")));
        Assert.False(scene.Press(UIType.Tops, "Shirt"));
        Assert.Equal(SaveGameData.Top.Shirt, SaveGameController.Instance.SaveGameData.CurrentTop);
        Assert.Equal(new[] { "Shirt Top" }, scene.Skins.Keys.Where(skin => skin.EndsWith(" Top") && skin != "Default Top" && scene.Skins[skin].activeSelf));
    }

    [Fact]
    public void ShopsOfASaveMadeWithFewerSkinsSellTheNewOnes()
    {
        string data = Play.NewFolder();
        Play.Launch(data);
        // Owned arrays shorter than the current skin lists stand for an older save.
        SaveGameController.Instance.SaveGameData.HatsOwnedBoolArray = new[] { true, true };
        SaveGameController.Instance.SaveGameData.TopsOwnedBoolArray = new[] { true };
        SaveGameController.Instance.SaveGameData.BottomsOwnedBoolArray = new[] { true };
        GemController.Instance.DecreaseGemCountByAmount(-1000);

        // Relaunching must log no errors.
        Scene scene = Play.Launch(data);
        Assert.Empty(Engine.Errors);
        foreach ((UIType shop, string item) in new[] { (UIType.Hats, "Witch"), (UIType.Tops, "Bikini"), (UIType.Bottoms, "Bikini") })
        {
            scene.Press(UIType.MainMenu, "Shop");
            scene.Press(UIType.Shop, shop.ToString());
            scene.Press(shop, item);
            Assert.Equal("Equip", Label(scene, shop, item));
            Play.Key(KeyCode.Escape);
            Play.Key(KeyCode.Escape);
        }
        // The hats array has grown to four entries. The added entry at index 2 stays false, and
        // Witch, at index 3, is bought.
        Assert.Equal(new[] { true, true, false, true }, SaveGameController.Instance.SaveGameData.HatsOwnedBoolArray);
    }

    /// <summary>
    /// Reads the text on an item's button, which shows its price, Equip or Equipped.
    /// </summary>
    private static string Label(Scene scene, UIType shop, string item) => scene.Control<Button>(shop, item).GetComponentInChildren<TMPro.TMP_Text>().text;

    [Theory]
    [InlineData(RuntimePlatform.LinuxPlayer, true)]
    [InlineData(RuntimePlatform.WindowsEditor, false)]
    public void BackOnTheMainMenuAsksToExitAndYesQuits(RuntimePlatform platform, bool quits)
    {
        Scene scene = Play.Launch(null, platform);
        // Escape on the main menu opens the Exit Game confirm.
        Play.Key(KeyCode.Escape);

        Assert.Equal((UIType.Confirm, "Exit Game"), (scene.Active(), scene.Text(UIType.Confirm, "Confirm Title")));
        scene.Press(UIType.Confirm, "Yes");
        // Yes requests a quit on a Linux player but not in the Windows editor.
        Assert.Equal(quits, Engine.QuitRequested);
    }

    [Theory]
    [InlineData("", UIType.Confirm)]
    [InlineData("MainMenu Options", UIType.MainMenu)]
    [InlineData("MainMenu Credits", UIType.MainMenu)]
    [InlineData("MainMenu Shop,Shop Hats", UIType.Shop)]
    [InlineData("MainMenu Shop,Shop Hats,Hats Witch", UIType.Hats)]
    [InlineData("MainMenu Play", UIType.Game)]
    [InlineData("MainMenu Play,DifficultySelect Easy", UIType.Spin)]
    [InlineData("MainMenu Play,DifficultySelect Easy,SpinTutorial OK", UIType.Pause)]
    [InlineData("MainMenu Quit", UIType.Confirm)]
    public void BackKeyGoesWhereUIHideSays(string presses, UIType expected)
    {
        // Each press is a screen and a button name split at the space, so button names with spaces
        // cannot be used here; an empty string makes no presses. Every press must report true.
        Scene scene = Play.Launch();
        foreach (string press in presses.Split(',', StringSplitOptions.RemoveEmptyEntries))
        {
            Assert.True(scene.Press(Enum.Parse<UIType>(press.Split(' ')[0]), press.Split(' ')[1]));
        }

        Play.Key(KeyCode.Escape);

        // The expected screen must be both active and on top of UIController's stack.
        Assert.Equal(expected, scene.Active());
        Assert.Equal(expected, scene.UIController.UIStack.Peek());
    }

    [Fact]
    public void BackFromDifficultySelectInARoundResumesIt()
    {
        Scene scene = Play.Launch();
        // Opening difficulty select from a running round and then pressing Escape resumes the
        // round: time scale is back to 1, Game is on top and DifficultySelect is gone from the
        // stack.
        scene.StartRound("Easy");
        scene.Press(UIType.Game, "Difficulty");
        Play.Key(KeyCode.Escape);

        Assert.Equal((1f, UIType.Game), (Time.timeScale, scene.UIController.UIStack.Peek()));
        Assert.DoesNotContain(UIType.DifficultySelect, scene.UIController.UIStack);
        // The active row must change within two seconds, which shows the round is moving again.
        int row = Array.FindIndex(scene.Rows, r => r.activeSelf);
        Assert.True(Play.RunUntil(() => Array.FindIndex(scene.Rows, r => r.activeSelf) != row, 2f));
    }

    [Fact]
    public void BackKeyIsIgnoredOnIPhoneAndScreensOnlyOpenFromTheirOwn()
    {
        Scene scene = Play.Launch(null, RuntimePlatform.IPhonePlayer);
        scene.Press(UIType.MainMenu, "Options");
        // On iPhone, Escape does nothing, so Options stays active.
        Play.Key(KeyCode.Escape);
        Assert.Equal(UIType.Options, scene.Active());

        // Called while Options is open, these three open nothing, and the stack is still Options
        // over Display.
        scene.UIController.UISpin();
        scene.UIController.UIPause();
        scene.UIController.UIHats();

        Assert.Equal(new[] { UIType.Options, UIType.Display }, scene.UIController.UIStack);
    }
}
