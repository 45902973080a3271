/*
 * Checks what a launch sets up: save data loaded into the counters, options and audio, the
 * launch-time engine settings, the counters' count-up, the camera's screen-edge helpers, the
 * vibrate option and the single AssetController. Tests that need saved data launch twice on one
 * folder from Play.NewFolder and change the save between launches; the others take a fresh launch.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using UIType = UIController.UIType;

public class LaunchTests
{
    [Fact]
    public void LaunchLoadsTheSaveIntoCountersAndOptionsOnTheMainMenu()
    {
        string data = Play.NewFolder();
        // The first launch only prepares the save. A negative decrease adds 42 gems.
        Play.Launch(data);
        SaveGameController.Instance.SaveGameData.Score = 7;
        SaveGameController.Instance.SaveGameData.SoundEffectsVolume = 0.5f;
        SaveGameController.Instance.SaveGameData.VibrateOn = false;
        GemController.Instance.DecreaseGemCountByAmount(-42);

        // The second launch on the same folder must read back what was set above.
        Scene scene = Play.Launch(data);

        Assert.Equal((60, 0, true), (Application.targetFrameRate, QualitySettings.vSyncCount, Input.multiTouchEnabled));
        Assert.True(AudioController.Instance.IsBackgroundMusicPlaying() && AudioController.Instance.GetComponent<AudioSource>().loop);
        Assert.Equal(("42", "7"), (Counter<UIViewCoin>(), Counter<UIViewScore>()));
        // The saved 0.5 effects volume does not reach the listener as is; it is curved down to
        // 0.152.
        Assert.Equal(0.152f, AudioListener.volume, 3);
        Assert.False(scene.Control<Toggle>(UIType.Options, "Vibrate").isOn);
        // UIStack enumerates from its top, so MainMenu sits above Display.
        Assert.Equal(new[] { UIType.MainMenu, UIType.Display }, scene.UIController.UIStack);
        Assert.False(AdController.Instance.BannerShown);
    }

    /// <summary>
    /// Reads the first text under the one object of the counter type.
    /// </summary>
    private static string Counter<T>() where T : MonoBehaviour => Object.FindObjectOfType<T>().GetComponentInChildren<TMP_Text>().text;

    [Fact]
    public void CountersCountUpToTheSavedValue()
    {
        Play.Launch();
        // Half a second lets the launch settle before new targets of 100 gems and 50 points are
        // set.
        Engine.Run(0.5f);
        SaveGameController.Instance.SaveGameData.Score = 50;
        GemController.Instance.DecreaseGemCountByAmount(-100);
        Object.FindObjectOfType<UIViewScore>().UpdateScoreText();

        Engine.Run(0.1f);
        // A tenth of a second later, both counters are partway, neither at 0 nor at the target.
        // 0.3 s more brings them to it.
        Assert.InRange(int.Parse(Counter<UIViewCoin>()), 1, 99);
        Assert.InRange(int.Parse(Counter<UIViewScore>()), 1, 49);
        Engine.Run(0.3f);
        Assert.Equal(("100", "50"), (Counter<UIViewCoin>(), Counter<UIViewScore>()));
    }

    [Fact]
    public void CameraHelpersGiveTheWorldPointsOfTheScreenEdges()
    {
        Play.Launch();
        Camera camera = Camera.main;

        // Half the view width is orthographicSize times 1080 / 1920, so 5 × 0.5625 = 2.8125, shown
        // as 2.81. Half the height is the size itself, 5.
        Assert.Equal(
            new[] { "(-2.81, 5.00, -9.70)", "(2.81, 5.00, -9.70)", "(2.81, -5.00, -9.70)", "(-2.81, -5.00, -9.70)", "(0.00, 5.00, -9.70)", "(2.81, 0.00, -9.70)", "(0.00, -5.00, -9.70)", "(-2.81, 0.00, -9.70)" },
            new[] { camera.ViewportTopLeftToWorldPoint(), camera.ViewportTopRightToWorldPoint(), camera.ViewportBottomRightToWorldPoint(), camera.ViewportBottomLeftToWorldPoint(), camera.ViewportMiddleTopToWorldPoint(), camera.ViewportMiddleRightToWorldPoint(), camera.ViewportMiddleBottomToWorldPoint(), camera.ViewportMiddleLeftToWorldPoint() }.Select(point => point.ToString()));
    }

    [Fact]
    public void VibrateOnlyWhileTheOptionIsOn()
    {
        Scene scene = Play.Launch();
        // This call counts while the option is on. The Vibrate toggle then switches it off, so the
        // second call adds nothing and the count stays 1.
        GameController.Instance.Vibrate();
        scene.Press(UIType.MainMenu, "Options");
        scene.Press(UIType.Options, "Vibrate");
        GameController.Instance.Vibrate();

        Assert.Equal(1, Engine.Vibrations);
    }

    [Fact]
    public void AssetControllerKeepsOneInstanceWithTheCreatureAsset()
    {
        Play.Launch();
        AssetController first = AssetController.Instance;
        GameObject copy = Object.Instantiate(first.gameObject);
        // One frame is enough for the duplicate to be removed while the first stays as Instance.
        Engine.Frame();

        Assert.True(copy == null);
        Assert.Same(first, AssetController.Instance);
        CreatureExampleAsset creature = AssetController.Instance.CreatureExampleAsset;
        // The asset it holds carries these values.
        Assert.Equal(("Frank", 1, 0.25f), (creature.Name, creature.Level, creature.SpawnProbability));
    }
}
