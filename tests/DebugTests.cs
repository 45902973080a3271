/*
 * Exercises the debug overlay under scene.DebugObject: logs written both to Debug.txt and to a
 * short on-screen log, the FPS overlay and the tap that moves it across, the demo button's
 * methods, the main-menu animators, and the stop and start calls of UITextAlphaAnimator. Each test
 * launches its own scene through Play.Launch. It then moves time on with Engine.Run or
 * Engine.Frame before checking text, colours or transforms. Tests that read the on-screen log go
 * through NewProcessDebug first.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DebugTests
{
    // Debug looks up the DebugFile once a process; in this process of many scenes it is pointed at
    // this scene's, as a new process would find it.
    private static TMP_Text NewProcessDebug(Scene scene)
    {
        // The field is found by its private name. If Debug renames it, GetField returns null and
        // SetValue throws, which fails every test that uses this helper.
        typeof(Debug).GetField("_debugFile", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, scene.DebugObject.GetComponent<DebugFile>());
        return Overlay(scene, "Debug Screen");
    }

    /// <summary>
    /// Single throws unless exactly one text under the debug object bears the name, so overlay
    /// names must stay unique there.
    /// </summary>
    private static TMP_Text Overlay(Scene scene, string name) => scene.DebugObject.GetComponentsInChildren<TMP_Text>().Single(text => text.gameObject.name == name);

    /// <summary>
    /// Read afresh on each call, so it sees every line logged up to that moment, in the folder
    /// persistentDataPath holds at the time.
    /// </summary>
    private static string[] DebugFile() => File.ReadAllLines(Path.Combine(Application.persistentDataPath, "Debug.txt"));

    [Fact]
    public void LogsGoToTheDebugFileAndTheOnScreenLogKeepingItsLastLines()
    {
        Scene scene = Play.Launch();
        TMP_Text screen = NewProcessDebug(scene);

        Debug.Log("one");
        Debug.LogWarning("two");
        Debug.LogError("three");
        for (int i = 0; i < 5; i++)
        {
            Debug.Log(i);
        }

        // Three named logs plus five numbers make eight file lines, each prefixed with its log
        // type, so the file keeps every entry.
        Assert.Equal(new[] { "[Log] one", "[LogWarning] two", "[LogError] three", "[Log] 0" }, DebugFile().Take(4));
        Assert.Equal(8, DebugFile().Length);
        // The on-screen log has lost "one". Each line ends in a newline, so Split gives eight
        // parts, and minus one leaves seven lines: two, three and 0 to 4, the last seven logged,
        // each in its type's colour tag.
        Assert.StartsWith("<#ECE058FF>two</color>\n<#F95B5BFF>three</color>\n<#FFFFFFFF>0</color>\n", screen.text);
        Assert.Equal(7, screen.text.Split('\n').Length - 1);
    }

    [Fact]
    public void FpsOverlayShowsItsLinesEachIntervalAndATapSwapsItsCorner()
    {
        Scene scene = Play.Launch();
        TMP_Text fps = Overlay(scene, "Debug FPS");

        // Runs a little over a second before reading. 16.67 ms is 1000 divided by 60, the frame
        // time at the 60 frames a second the first line expects.
        Engine.Run(1.1f);

        foreach (string line in new[] { "<#5BF96FFF>FPS: 60 [16.67 MS]", "<#5BF96FFF>AVG: ", "MEM TOTAL: ", "MEM ALLOC: ", "OS: ", "CPU: ", "RAM: ", "SCR: 1080x1920@60Hz [window size: 1080x1920]", "Model: " })
        {
            Assert.Contains(line, fps.text);
        }
        // Pivot (0, 1) is the top-left corner. After a press and one frame, the pivot is top-right
        // and the text aligns right to match.
        Assert.Equal(new Vector2(0f, 1f), fps.rectTransform.pivot);
        Engine.Press(fps.GetComponent<Button>());
        Engine.Frame();
        Assert.Equal((new Vector2(1f, 1f), TextAlignmentOptions.TopRight), (fps.rectTransform.pivot, fps.alignment));
    }

    [Fact]
    public void DemoButtonRunsTheFirstDemoAndTheOthersRollTiersAndShakeOnce()
    {
        Scene scene = Play.Launch();
        TMP_Text screen = NewProcessDebug(scene);
        Button button = scene.DebugObject.GetComponentsInChildren<Button>().Single(b => b.gameObject.name == "Demo Button");
        Demo demo = scene.DebugObject.GetComponent<Demo>();

        // The demo button sits at the top right. Pressing it runs the first demo, which logs
        // "demo" as the only, white, line on screen.
        Assert.Equal(new Vector2(1f, 1f), button.GetComponent<RectTransform>().pivot);
        Engine.Press(button);
        Assert.Equal("<#FFFFFFFF>demo</color>\n", screen.text);

        demo.SecondDemoMethod();
        // Skip(1) drops the "demo" line, so the hundred lines left show SecondDemoMethod logging
        // one tier per roll over a hundred rolls. Weak must outnumber medium, and hard must come
        // up at least once.
        string[] tiers = DebugFile().Skip(1).ToArray();
        Assert.Equal(100, tiers.Length);
        Assert.True(tiers.Count(t => t == "[Log] Weak Enemy") > tiers.Count(t => t == "[Log] Medium Enemy") && tiers.Count(t => t == "[Log] Hard Enemy") > 0);

        // Positions are compared through ToString, which rounds to two decimals, so float noise
        // below that does not fail the test.
        Vector3 place = Camera.main.transform.position;
        demo.ThirdDemoMethod();
        Engine.Run(0.1f);
        Assert.NotEqual(place.ToString(), Camera.main.transform.position.ToString());
        // Calling the shake again mid-shake does not prolong it: within 0.35 s of the first call,
        // the camera is back where it started.
        demo.ThirdDemoMethod();
        Engine.Run(0.25f);
        Assert.Equal(place.ToString(), Camera.main.transform.position.ToString());
    }

    /// <summary>
    /// Each row names a main-menu element, the property Measure reads from it, and the largest
    /// distance from its start value that property should reach.
    /// </summary>
    public static TheoryData<string, string, float> Animators => new TheoryData<string, string, float>
    {
        { "Title", "alpha", 0.5f },
        { "Subtitle", "color", 1f },
        { "Snowflake", "color", 1f },
        { "Star", "sprite", 1f },
        { "Banner", "position", 0.2f },
        { "Badge", "scale", 0.1f },
        { "Plate", "size", 0.2f },
        { "Cloud", "position", 0.3f },
        { "Sun", "scale", 0.2f }
    };

    [Theory]
    [MemberData(nameof(Animators))]
    public void AnimatorLoopsOutAndBackAfterItsStartDelay(string element, string property, float change)
    {
        Scene scene = Play.Launch();
        // Searches every transform under the main menu screen, so Single needs the element name to
        // be unique there.
        GameObject animated = scene.Screens[UIController.UIType.MainMenu].GetComponentsInChildren<Transform>().Single(t => t.gameObject.name == element).gameObject;
        float start = Measure(animated, property);
        float furthest = 0f;

        // Nothing moves during the first 0.45 s, the start delay.
        Engine.Run(0.45f);
        Assert.Equal(start, Measure(animated, property));
        // Thirty frames, about half a second at 60 frames a second, record the largest distance
        // either way from the start. It must equal the row's change to three decimals.
        for (int frame = 0; frame < 30; frame++)
        {
            Engine.Frame();
            furthest = Mathf.Max(furthest, Mathf.Max(Measure(animated, property) - start, start - Measure(animated, property)));
        }

        Assert.Equal(change, furthest, 3);
        // 0.3 s later the value is back at its start, and a second after that it has left it
        // again, which shows the animation loops.
        Engine.Run(0.3f);
        Assert.Equal(start, Measure(animated, property), 3);
        Engine.Run(1f);
        Assert.NotEqual(start, Measure(animated, property));
    }

    /// <summary>
    /// Reduces each property to one float. Colour is read through its green channel only. A sprite
    /// counts as 0 for none and 1 for any. A position counts as x plus y, so movement on either
    /// axis shows. Anything else, here "size", is the width of sizeDelta.
    /// </summary>
    private static float Measure(GameObject animated, string property)
    {
        switch (property)
        {
            case "alpha":
                return animated.GetComponent<TMP_Text>().alpha;
            case "color":
                return animated.GetComponent<Graphic>().color.g;
            case "sprite":
                return animated.GetComponent<Image>().sprite == null ? 0f : 1f;
            case "position":
                return animated.transform.localPosition.x + animated.transform.localPosition.y;
            case "scale":
                return animated.transform.localScale.x;
            default:
                return animated.GetComponent<RectTransform>().sizeDelta.x;
        }
    }

    [Fact]
    public void AnimatorStopsStartsAndStopsRepeating()
    {
        Scene scene = Play.Launch();
        UITextAlphaAnimator animator = Object.FindObjectOfType<UITextAlphaAnimator>();
        TMP_Text title = animator.GetComponent<TMP_Text>();

        // Once stopped, the title stays fully opaque through two seconds.
        animator.StopAnimation();
        Engine.Run(2f);
        Assert.Equal(1f, title.alpha);

        // Started again, alpha falls below 0.9 within 0.7 s.
        animator.StartAnimation();
        Engine.Run(0.7f);
        Assert.True(title.alpha < 0.9f);

        // After StopRepeating, alpha is back at 1 within half a second and stays there over the
        // next 0.85 s, so no new loop begins.
        animator.StopRepeating();
        Engine.Run(0.5f);
        Assert.Equal(1f, title.alpha, 3);
        Engine.Run(0.85f);
        Assert.Equal(1f, title.alpha, 3);
    }
}
