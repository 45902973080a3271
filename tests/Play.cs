using System.IO;
using System.Linq;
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

    /// <summary>Presses a control of a screen and runs a frame; false when it would not press.</summary>
    public static bool Press(this Scene scene, UIController.UIType screen, string name)
    {
        Selectable control = scene.Screens[screen].GetComponentsInChildren<Selectable>().Single(c => c.gameObject.name == name);
        bool pressed = Engine.Press(control);
        Engine.Frame();
        return pressed;
    }

    public static void Key(KeyCode key)
    {
        Engine.PressKey(key);
        Engine.Frame();
    }
}
