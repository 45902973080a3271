using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in's state is global: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Launches the example's scene and plays it as a person would.</summary>
public static class Play
{
    public static string NewFolder() => Directory.CreateTempSubdirectory("snowman").FullName;

    /// <summary>A launch on LinuxPlayer with a fixed seed; the first frame has run.</summary>
    public static Scene Launch(string data = null, RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
    {
        Application.persistentDataPath = data ?? NewFolder();
        Application.platform = platform;
        UnityEngine.Random.InitState(1);
        Scene scene = Scene.Load();
        Engine.Frame();
        return scene;
    }

    public static UIController.UIType Active(this Scene scene) => scene.UIController.ActiveUI;

    /// <summary>A component of a screen by its object's name, on an inactive object too.</summary>
    public static T Control<T>(this Scene scene, UIController.UIType screen, string name) where T : Component =>
        Below(scene.Screens[screen].transform).Select(t => t.GetComponent<T>()).Single(c => c != null && c.gameObject.name == name);

    private static IEnumerable<Transform> Below(Transform transform) =>
        new[] { transform }.Concat(Enumerable.Range(0, transform.childCount).SelectMany(i => Below(transform.GetChild(i))));

    /// <summary>Presses a control of a screen and runs a frame; false when it would not press.</summary>
    public static bool Press(this Scene scene, UIController.UIType screen, string name)
    {
        bool pressed = Engine.Press(scene.Control<Selectable>(screen, name));
        Engine.Frame();
        Assert.Empty(Engine.Errors);
        return pressed;
    }

    public static void Key(KeyCode key)
    {
        Engine.PressKey(key);
        Engine.Frame();
    }

    public static string Text(this Scene scene, UIController.UIType screen, string name) => scene.Control<TMPro.TMP_Text>(screen, name).text;

    /// <summary>Runs frames until the condition holds; false if it never does within the seconds.</summary>
    public static bool RunUntil(Func<bool> condition, float seconds = 30f)
    {
        for (int frame = 0; frame < seconds * 60f && !condition(); frame++)
        {
            Engine.Frame();
        }
        Assert.Empty(Engine.Errors);
        return condition();
    }

    /// <summary>From the main menu to a round of the difficulty, past the spin and the tutorials.</summary>
    public static void StartRound(this Scene scene, string difficulty, string words = null)
    {
        scene.Press(UIController.UIType.MainMenu, "Play");
        scene.Press(UIController.UIType.DifficultySelect, difficulty);
        if (scene.Active() == UIController.UIType.SpinTutorial)
        {
            scene.Press(UIController.UIType.SpinTutorial, "OK");
        }
        scene.Press(UIController.UIType.Spin, "Spin");
        Engine.Run(1.2f);
        if (words != null)
        {
            // The list the round draws its word from; a 0 stands for the spun letter.
            string[] list = words.Replace('0', SpunLetter()).Split(',');
            typeof(Dictionary).GetField("_dictionaryStringArray", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(UnityEngine.Object.FindObjectOfType<Dictionary>(), list);
        }
        scene.Press(UIController.UIType.Spin, "Play");
        if (scene.Active() == UIController.UIType.Tutorial)
        {
            scene.Press(UIController.UIType.Tutorial, "OK");
        }
    }

    public static char SpunLetter() => UnityEngine.Object.FindObjectOfType<UISpin>().SpinChar;

    /// <summary>Stops the row, then the column, on the cell of the letter, and waits out the throw.</summary>
    public static void Pick(this Scene scene, char letter)
    {
        int cell = Array.FindIndex(scene.LetterGrid, text => text.text == letter.ToString());
        Assert.True(RunUntil(() => scene.Rows[cell / 5].activeInHierarchy && scene.Control<Button>(UIController.UIType.Game, "Grid").interactable));
        scene.Press(UIController.UIType.Game, "Grid");
        Assert.True(RunUntil(() => scene.Columns[cell % 5].activeInHierarchy));
        scene.Press(UIController.UIType.Game, "Grid");
    }

    /// <summary>A grid letter that is neither spun nor one of the given ones.</summary>
    public static char OtherLetter(this Scene scene, string not) =>
        scene.LetterGrid.Select(text => text.text[0]).First(letter => !not.Contains(letter));

    /// <summary>The two lines of word slots: a letter shown, _ hidden, . an unused slot.</summary>
    public static string Word(this Scene scene) => string.Concat(Enumerable.Range(0, 18).Select(i =>
        (i == 9 ? "|" : "") + (!scene.LetterSpaces[i].gameObject.activeInHierarchy ? "." : scene.LetterSpaceTexts[i].gameObject.activeInHierarchy ? scene.LetterSpaceTexts[i].text : "_")));

    public static int SnowballsLeft(this Scene scene) => scene.Snowballs.Count(s => s.gameObject.activeInHierarchy);

    /// <summary>How many endless tweens the DOTween stand-in's hidden runner steps.</summary>
    public static int EndlessTweens()
    {
        object runner = typeof(DG.Tweening.DOTween).GetField("_runner", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        IEnumerable<DG.Tweening.Tween> tweens = (IEnumerable<DG.Tweening.Tween>)runner.GetType().GetField("_tweens", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(runner);
        return tweens.Count(tween => (int)typeof(DG.Tweening.Tween).GetField("_loops", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(tween) < 0);
    }
}
