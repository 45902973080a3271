using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: builds the scene, runs the frames and turns typed commands into taps, then
/// prints what changed. dotnet run --project example [-- --data DIR --platform NAME --seed N]
/// </summary>
public static class Program
{
    private static Scene _scene;
    private static readonly Dictionary<TMP_Text, string> _texts = new Dictionary<TMP_Text, string>();
    private static int _sounds;
    private static int _urls;
    private static int _vibrations;
    private static bool _banner;
    private static int _errors;
    private static long _logLength;
    private static string _logPath;

    public static int Main(string[] args)
    {
        Application.persistentDataPath = Path.GetFullPath("save");
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data")
            {
                Application.persistentDataPath = Path.GetFullPath(args[i + 1]);
            }
            else if (args[i] == "--platform")
            {
                Application.platform = Enum.Parse<RuntimePlatform>(args[i + 1], true);
            }
            else if (args[i] == "--seed")
            {
                UnityEngine.Random.InitState(int.Parse(args[i + 1]));
            }
        }

        _logPath = Path.Combine(Application.persistentDataPath, "Debug.txt");
        _logLength = File.Exists(_logPath) ? new FileInfo(_logPath).Length : 0;
        _scene = Scene.Load();
        Engine.Frame();
        Print(true);

        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            bool show = Command(line.Trim());
            Engine.Frame();
            Print(show);
        }
        return 0;
    }

    // Carries out one command; true for show.
    private static bool Command(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return false;
        }

        switch (words[0].ToLowerInvariant())
        {
            case "help" when words.Length == 1:
                foreach (KeyValuePair<UIController.UIType, GameObject> screen in _scene.Screens)
                {
                    Console.WriteLine("  " + screen.Key + ": " + string.Join(", ", Controls(screen.Value).Select(Name)));
                }
                Console.WriteLine("  every screen: " + string.Join(", ", Controls(_scene.DebugObject).Select(Name)));
                Console.WriteLine("  wait S, key escape, touch X Y, show, quit; a slider takes a value: Music 0.5");
                return false;
            case "wait" when words.Length == 2:
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                return false;
            case "key" when words.Length == 2 && words[1].ToLowerInvariant() == "escape":
                Engine.PressKey(KeyCode.Escape);
                return false;
            case "touch" when words.Length == 3:
                Engine.Touch(new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture)));
                return false;
            case "show" when words.Length == 1:
                return true;
        }

        float value = 0f;
        bool hasValue = words.Length > 1 && float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        string name = hasValue ? string.Join(" ", words.Take(words.Length - 1)) : string.Join(" ", words);
        UIController.UIType active = _scene.UIController.ActiveUI;
        Selectable control = _scene.Screens.TryGetValue(active, out GameObject activeScreen) ? Find(activeScreen, name) : null;
        control = control ?? Find(_scene.DebugObject, name);
        if (control == null)
        {
            KeyValuePair<UIController.UIType, GameObject> other = _scene.Screens.FirstOrDefault(s => Find(s.Value, name) != null);
            Console.WriteLine(other.Value == null ? "  unknown command: " + command : "  " + name + " is on the " + other.Key + " screen, not on " + active);
        }
        else if (!control.interactable || !control.enabled || !control.gameObject.activeInHierarchy)
        {
            Console.WriteLine("  " + Name(control) + " is " + (control.gameObject.activeInHierarchy ? "not interactable" : "not active"));
        }
        else if (control is Slider slider)
        {
            slider.value = value;
        }
        else
        {
            Engine.Press(control);
        }
        return false;
    }

    // The buttons, sliders and toggles under an object, inactive ones too.
    private static IEnumerable<Selectable> Controls(GameObject root)
    {
        Selectable own = root.GetComponent<Selectable>();
        IEnumerable<Selectable> children = Enumerable.Range(0, root.transform.childCount).SelectMany(i => Controls(root.transform.GetChild(i).gameObject));
        return own == null ? children : new[] { own }.Concat(children);
    }

    private static Selectable Find(GameObject root, string name) =>
        Controls(root).FirstOrDefault(c => string.Equals(Name(c), name, StringComparison.OrdinalIgnoreCase));

    private static string Name(Component component) => component.gameObject.name.Replace("(Clone)", "");

    private static void Print(bool all)
    {
        UIController.UIType active = _scene.UIController.ActiveUI;
        Console.WriteLine("[" + active + "]");

        foreach (TMP_Text text in Engine.SceneObjects().Select(go => go.GetComponent<TMP_Text>()).Where(t => t != null && Shown(t)).ToArray())
        {
            if (all || !_texts.TryGetValue(text, out string old) ? text.text != string.Empty : old != text.text)
            {
                string name = text.gameObject.name == "Label" ? text.transform.parent.gameObject.name : text.gameObject.name;
                Console.WriteLine("  " + name + ": " + text.text);
            }
            _texts[text] = text.text;
        }

        foreach (Selectable control in all && _scene.Screens.TryGetValue(active, out GameObject screen) ? Controls(screen) : new Selectable[0])
        {
            if (control is Slider slider)
            {
                Console.WriteLine("  " + Name(slider) + " " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
            }
            else if (control is Toggle toggle)
            {
                Console.WriteLine("  " + Name(toggle) + (toggle.isOn ? " on" : " off"));
            }
        }

        if (all)
        {
            // The FPS overlay, without its colour markup, and the corner it is pinned to.
            TMP_Text fps = _scene.DebugObject.GetComponentsInChildren<TMP_Text>().First(text => text.gameObject.name == "Debug FPS");
            string corner = fps.alignment == TextAlignmentOptions.TopLeft ? "top left" : "top right";
            Console.WriteLine("  Debug FPS (" + corner + "): " + System.Text.RegularExpressions.Regex.Replace(fps.text, "<[^>]+>", "").Replace("\n", " | "));
        }

        if (File.Exists(_logPath))
        {
            using (FileStream stream = new FileStream(_logPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Position = Math.Min(_logLength, stream.Length);
                string log = new StreamReader(stream).ReadToEnd();
                _logLength = stream.Length;
                foreach (string line in log.Split('\n', StringSplitOptions.RemoveEmptyEntries))
                {
                    Console.WriteLine("  log " + line);
                }
            }
        }

        if (AdController.Instance.BannerShown != _banner)
        {
            _banner = AdController.Instance.BannerShown;
            Console.WriteLine("  banner " + (_banner ? "shown" : "hidden"));
        }
        Engine.Errors.Skip(_errors).ToList().ForEach(error => Console.WriteLine("  error " + error.GetType().Name + ": " + error.Message + error.StackTrace.Split('\n')[0]));
        _errors = Engine.Errors.Count;
        Engine.Sounds.Skip(_sounds).ToList().ForEach(sound => Console.WriteLine("  sound " + sound));
        Engine.OpenedUrls.Skip(_urls).ToList().ForEach(url => Console.WriteLine("  url " + url));
        for (int i = _vibrations; i < Engine.Vibrations; i++)
        {
            Console.WriteLine("  vibrate");
        }
        _sounds = Engine.Sounds.Count;
        _urls = Engine.OpenedUrls.Count;
        _vibrations = Engine.Vibrations;

        if (active == UIController.UIType.Game)
        {
            PrintGame();
        }
        if (Engine.QuitRequested)
        {
            Console.WriteLine("  the game quit");
        }
    }

    // The texts of the active screen and of no screen (the counters); the debug overlays print as
    // log lines and the board prints as a board.
    private static bool Shown(TMP_Text text)
    {
        for (Transform t = text.transform; t != null; t = t.parent)
        {
            if (t.gameObject == _scene.DebugObject || t.GetComponent<LetterGrid>() != null || t.GetComponent<XGrid>() != null || t.gameObject.name == "Letter Spaces")
            {
                return false;
            }
            if (_scene.Screens.ContainsValue(t.gameObject))
            {
                return t.gameObject == _scene.Screens[_scene.UIController.ActiveUI];
            }
        }
        return true;
    }

    private static void PrintGame()
    {
        // Word slots: a letter shown, _ for a hidden one, lower case for one revealed in red.
        for (int line = 0; line < 2; line++)
        {
            string slots = "";
            for (int i = line * 9; i < line * 9 + 9; i++)
            {
                TextMeshProUGUI letter = _scene.LetterSpaceTexts[i];
                string shown = letter.color.r > 1f ? letter.text.ToLowerInvariant() : letter.text;
                slots += !_scene.LetterSpaces[i].gameObject.activeInHierarchy ? "  " : letter.gameObject.activeInHierarchy ? shown + " " : "_ ";
            }
            Console.WriteLine("  word   " + slots);
        }

        // The grid: x marks a thrown cell, a digit a gem of that value, ~ a pulsing cell; > and v the
        // lit row and column.
        Console.WriteLine("          " + string.Concat(Enumerable.Range(0, 5).Select(c => _scene.Columns[c].activeInHierarchy ? "v   " : "    ")));
        for (int row = 0; row < 5; row++)
        {
            string cells = "";
            for (int column = 0; column < 5; column++)
            {
                int i = row * 5 + column;
                Image gem = _scene.Gems[i];
                string mark = _scene.XMarks[i].text == "X" ? "x" : gem.enabled ? new[] { "1", "3", "5" }[Array.IndexOf(_scene.GemSprites, gem.sprite)] : " ";
                string pulse = _scene.LetterGrid[i].transform.localScale.x != 1f ? "~" : " ";
                cells += _scene.LetterGrid[i].text.PadRight(1) + mark + pulse + " ";
            }
            Console.WriteLine("  grid " + (_scene.Rows[row].activeInHierarchy ? "> " : "  ") + " " + cells);
        }

        Console.WriteLine("  snowballs " + _scene.Snowballs.Count(s => s.gameObject.activeInHierarchy));
        foreach (Animal animal in _scene.AnimalController.GetComponentsInChildren<Animal>())
        {
            Vector3 p = animal.transform.position;
            string holding = animal.GetComponentInChildren<Snowball>() != null ? " with a snowball" : "";
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  animal at touch {0:F0} {1:F0}{2}", (p.x / 5.625f + 0.5f) * 1080f, (p.y / 10f + 0.5f) * 1920f, holding));
        }
        foreach (Button powerUp in _scene.Screens[UIController.UIType.Game].GetComponentsInChildren<Button>().Where(b => b.gameObject.name.EndsWith("(Clone)")))
        {
            Console.WriteLine("  power-up " + Name(powerUp));
        }
        if (Time.timeScale != 1f)
        {
            Console.WriteLine("  time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
        }
    }
}
