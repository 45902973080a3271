/*
 * Plays full rounds through the Play helpers and checks the power-ups that spawn during a round
 * and the animals that steal snowballs. Each test launches a fresh scene, starts an Easy round,
 * then runs frames until the spawner or the animal controller has produced something to act on.
 * Power-ups are pressed through their Button and checked for their effect, their timeout and their
 * removal when the round ends. Animals are hit by a screen touch at their world position, and the
 * snowball each one carries is checked to return to its row.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using UIType = UIController.UIType;

public class PowerUpAndAnimalTests
{
    /// <summary>
    /// Runs up to 120 seconds of frames (7200 at 60 per frame-second) until a power-up of the type
    /// exists, then returns the first one found, so the caller always gets a live instance.
    /// </summary>
    private static T WaitForPowerUp<T>(Scene scene) where T : MonoBehaviour
    {
        Assert.True(Play.RunUntil(() => Object.FindObjectOfType<T>() != null, 120f));
        return Object.FindObjectOfType<T>();
    }

    [Fact]
    public void HelpPulsesALetterOfTheWordAndOthersWhileItsTextShows()
    {
        Scene scene = Play.Launch();
        scene.StartRound("Easy", "SNOW");
        HelpPowerup help = WaitForPowerUp<HelpPowerup>(scene);

        // The power-up is pressed directly through its Button, since it is a spawned object and
        // not a named control of a screen.
        Engine.Press(help.GetComponent<Button>());
        Engine.Run(0.3f);

        Assert.Null(Object.FindObjectOfType<HelpPowerup>());
        Assert.Equal("Pick one of the three!", scene.Text(UIType.Game, "Power-Up Explanation"));
        // A grid cell whose scale differs from 1 is mid-pulse, so the letters of these cells are
        // the ones the help highlights.
        string pulsing = string.Concat(scene.LetterGrid.Where(cell => cell.transform.localScale.x != 1f).Select(cell => cell.text));
        Assert.Equal(3, pulsing.Length);
        // At least one of the three pulsing letters belongs to the round's word "SNOW".
        Assert.Contains(pulsing, letter => "SNOW".Contains(letter));
        // After five more seconds the explanation text is cleared back to empty.
        Engine.Run(5f);
        Assert.Equal("", scene.Text(UIType.Game, "Power-Up Explanation"));
    }

    [Fact]
    public void SlowDownSlowsTimeThenPutsItBackToOne()
    {
        Scene scene = Play.Launch();
        scene.StartRound("Easy");
        SlowDownPowerUp slowDown = WaitForPowerUp<SlowDownPowerUp>(scene);

        Engine.Press(slowDown.GetComponent<Button>());
        Engine.Frame();

        // One frame after the press, time runs at half speed and the power-up has removed itself.
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Null(Object.FindObjectOfType<SlowDownPowerUp>());
        // 5.1 seconds is just past the slow-down's span; afterwards the time scale is back at
        // exactly 1.
        Engine.Run(5.1f);
        Assert.Equal(1f, Time.timeScale);
    }

    [Theory]
    [InlineData(typeof(HelpPowerup))]
    [InlineData(typeof(SlowDownPowerUp))]
    public void UnusedPowerUpsVanishAfterTheirLifetimeAndAllGoWhenTheRoundEnds(System.Type powerUp)
    {
        Scene scene = Play.Launch();
        scene.StartRound("Easy");
        Transform spawner = Object.FindObjectOfType<PowerUpSpawner>().transform;
        // Spawned power-ups live as descendants of the spawner, so every transform under it is
        // searched for a component of the theory's type.
        Assert.True(Play.RunUntil(() => spawner.GetComponentsInChildren<Transform>().Any(t => t.gameObject.GetComponent(powerUp) != null), 120f));
        Component unused = spawner.GetComponentsInChildren<Transform>().Select(t => t.gameObject.GetComponent(powerUp)).First(c => c != null);
        // The sound count is recorded so that only sounds played after this point are searched for
        // the disappear sound.
        int sounds = Engine.Sounds.Count;

        Engine.Run(5.1f);
        // Unity's overloaded == makes a destroyed component compare equal to null, which
        // Assert.Null on the plain reference would not see.
        Assert.True(unused == null);
        Assert.Contains("PowerupDisappear", Engine.Sounds.Skip(sounds));

        // A second power-up is waited for so that the spawner has children when the round is left;
        // leaving through the pause menu must remove them all.
        Assert.True(Play.RunUntil(() => spawner.childCount > 0, 120f));
        scene.Press(UIType.Game, "Pause");
        scene.Press(UIType.Pause, "Main Menu");
        Assert.Equal(0, spawner.childCount);
    }

    [Fact]
    public void AnimalFromACornerSnatchesASnowballAndATouchKillsIt()
    {
        Scene scene = Play.Launch();
        scene.StartRound("Easy");
        Assert.True(Play.RunUntil(() => scene.AnimalController.GetComponentInChildren<Animal>() != null, 60f));
        Vector3 spawn = scene.AnimalController.GetComponentInChildren<Animal>().transform.position;
        // Mathf.Max(v, -v) is the absolute value, so the animal appears beyond 4 on x and beyond
        // 5.5 on y, that is, near a corner.
        Assert.True(Mathf.Max(spawn.x, -spawn.x) > 4f && Mathf.Max(spawn.y, -spawn.y) > 5.5f);

        Assert.True(Play.RunUntil(() => scene.AnimalController.GetComponentsInChildren<Animal>().Any(a => a.GetComponentInChildren<Snowball>() != null), 60f));
        Animal thief = scene.AnimalController.GetComponentsInChildren<Animal>().First(a => a.GetComponentInChildren<Snowball>() != null);
        Snowball snowball = thief.GetComponentInChildren<Snowball>();
        // The snowball's home slot in the row: index 0 gives x = -2.45, index 14 gives 2.45, all
        // at y = -4.5.
        Vector3 place = new Vector3(-2.45f + 0.35f * System.Array.IndexOf(scene.Snowballs, snowball), -4.5f, 0f);
        Engine.Run(0.5f);
        Vector3 p = thief.transform.position;

        // Maps the world position to a pixel on a 1080 by 1920 screen whose view spans 5.625 by 10
        // world units around the origin; for example, world (0, 0) becomes pixel (540, 960).
        Engine.Touch(new Vector2((p.x / 5.625f + 0.5f) * 1080f, (p.y / 10f + 0.5f) * 1920f));
        Engine.Frame();

        // The touched thief is destroyed, and its snowball is back under the "Snowballs" object at
        // its home slot.
        Assert.True(thief == null);
        Assert.Equal("Snowballs", snowball.transform.parent.gameObject.name);
        Assert.Equal(place.ToString(), snowball.transform.position.ToString());
    }

    [Fact]
    public void AnimalRobbedOfItsSnowballStillDiesByATouch()
    {
        Scene scene = Play.Launch();
        scene.StartRound("Easy");
        // Waits for exactly one animal without a snowball and exactly one snowball held among all
        // animals, so one animal can rob the other.
        Assert.True(Play.RunUntil(() => scene.AnimalController.GetComponentsInChildren<Animal>().Count(a => a.GetComponentInChildren<Snowball>() == null) == 1 && scene.AnimalController.GetComponentsInChildren<Snowball>().Length == 1, 120f));
        Animal[] animals = scene.AnimalController.GetComponentsInChildren<Animal>();
        Animal robbed = animals.Single(a => a.GetComponentInChildren<Snowball>() != null);
        Animal robber = animals.Single(a => a != robbed);
        Snowball snowball = robbed.GetComponentInChildren<Snowball>();

        // Moving the robber to within 0.1 of the held snowball makes it take the snowball within
        // the next frame.
        robber.transform.position = snowball.transform.position + new Vector3(0.1f, 0.1f, 0f);
        Engine.Frame();
        Assert.True(snowball.transform.parent == robber.transform);
        Vector3 p = robbed.transform.position;
        // The robbed animal, now empty-handed, is touched; it must still be destroyed without any
        // logged error.
        Engine.Touch(new Vector2((p.x / 5.625f + 0.5f) * 1080f, (p.y / 10f + 0.5f) * 1920f));
        Engine.Frame();

        Assert.Empty(Engine.Errors);
        Assert.True(robbed == null);
    }
}
