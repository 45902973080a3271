/*
 * Plays whole rounds the way a player would and checks the rules of a round: the grid and word
 * layout, hits and misses with their texts and sounds, gem payouts, throw counts per difficulty,
 * winning and losing, tutorials, pausing and the screens after a round. Most tests call
 * Play.StartRound with a forced word list, so the word is known, and then pick letters or tap the
 * grid. The shared WinRound helper forces a word made only of the spun letter, so a single grid
 * press completes it. Save flags are set before starting Medium or Hard so that those difficulties
 * are open.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using UIType = UIController.UIType;

public class RoundTests
{
    [Fact]
    public void EasyRoundIsWonLetterByLetter()
    {
        Scene scene = Play.Launch();
        scene.StartRound("Easy", "SNOWMAN");
        char spun = Play.SpunLetter();
        // At least one grid gem starts visible with one of the known gem sprites; all gems are
        // then hidden so that picks in this test pay only the win reward.
        Assert.Contains(scene.Gems, gem => gem.enabled && scene.GemSprites.Contains(gem.sprite));
        scene.Gems.ToList().ForEach(gem => gem.enabled = false);
        int gems = GemController.Instance.GemCount;

        // The grid is the alphabet without the spun letter, and removing one letter from 26 leaves
        // exactly 25 cells; for example, a spun C gives A, B, D to Z.
        Assert.Equal(Enumerable.Range('A', 26).Select(c => ((char)c).ToString()).Where(c => c != spun.ToString()).Take(25), scene.LetterGrid.Select(text => text.text));
        foreach (char letter in "SNOWMA".Where(letter => letter != spun))
        {
            scene.Pick(letter);
        }

        // The seven letters are centred in the first nine-slot line, leaving one unused slot on
        // each side and the second line unused.
        Assert.Equal(".SNOWMAN.|.........", scene.Word());
        Assert.True(Play.RunUntil(() => scene.Active() == UIType.Congratulations, 3f));
        // An Easy win pays 4 gems, matching 4 times a gem value of 1 in the first-win test.
        Assert.Equal(gems + 4, GemController.Instance.GemCount);
        Assert.Equal("You've beaten the Easy difficulty for the first time!", scene.Text(UIType.Congratulations, "Congratulations Text"));
        Assert.Contains("\"EasyBeaten\":true", File.ReadAllText(Path.Combine(Application.persistentDataPath, "SaveGameData.json")));
    }

    [Fact]
    public void PicksHitGoWrongOrMissWithTheirTextsAndSounds()
    {
        Scene scene = Play.Launch();
        scene.StartRound("Easy", "SNOW");
        char wrong = scene.OtherLetter("SNOW");
        string flyBy = scene.Text(UIType.Game, "Fly By Text");

        scene.Pick(wrong);
        Assert.Contains(scene.Text(UIType.Game, "Fly By Text"), new[] { "Back to the drawing board!", "Not quite!", "Wrong letter!", "Keep thinking!" });
        // The sound checked is the one before the latest, not the last one played.
        Assert.Equal("WrongLetter", Engine.Sounds[Engine.Sounds.Count - 2]);
        // The first wrong pick marks one X within three seconds; the second wrong pick of the same
        // letter counts as a miss with its own texts and sound.
        Assert.True(Play.RunUntil(() => scene.XMarks.Count(x => x.text == "X") == 1, 3f));

        scene.Pick(wrong);
        Assert.Contains(scene.Text(UIType.Game, "Fly By Text"), new[] { "Ooh... Tough break...", "Are you even trying?", "Well that certainly didn't help...", "Oops! Try again!" });
        Assert.Equal("Miss", Engine.Sounds[Engine.Sounds.Count - 2]);

        char hit = "SNOW".First(letter => letter != Play.SpunLetter());
        scene.Pick(hit);
        Assert.Contains(scene.Text(UIType.Game, "Fly By Text"), new[] { "Nice One!", "Nailed it!", "You're making this look easy!", "Keep up the great work!" });
        Assert.Equal("RightLetter", Engine.Sounds[Engine.Sounds.Count - 2]);
        Assert.Contains(hit.ToString(), scene.Word());
        // Three throws spent from Easy's 15 leave 12 snowballs.
        Assert.Equal(12, scene.SnowballsLeft());
    }

    [Theory]
    [InlineData("IGLOO", "..IGLOO..|.........")]
    [InlineData("SHIVERING", "SHIVERING|.........")]
    [InlineData("MICROORGANISM", "MICROORG-|..ANISM..")]
    [InlineData("SNOW CONE", "..SNOW...|..CONE...")]
    public void WordBlanksAreLaidOutOnTwoLines(string word, string blanks)
    {
        Scene scene = Play.Launch();
        scene.StartRound("Easy", word);

        // Unlike Play.Word, the slot text is read even while it is hidden, so the whole word shows
        // in the layout.
        Assert.Equal(blanks, string.Concat(Enumerable.Range(0, 18).Select(i =>
            (i == 9 ? "|" : "") + (scene.LetterSpaces[i].gameObject.activeInHierarchy ? scene.LetterSpaceTexts[i].text : "."))));
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(1, 3)]
    [InlineData(2, 5)]
    public void GemOnThePickedCellPaysByItsSprite(int sprite, int value)
    {
        Scene scene = Play.Launch();
        scene.StartRound("Easy", "SNOW");
        char letter = scene.OtherLetter("SNOW");
        // Gems are parallel to the grid cells, so the gem on the picked letter's cell has the same
        // index.
        Image gem = scene.Gems[scene.LetterGrid.ToList().FindIndex(text => text.text == letter.ToString())];
        gem.sprite = scene.GemSprites[sprite];
        gem.enabled = true;
        int gems = GemController.Instance.GemCount;

        scene.Pick(letter);

        // The gem is hidden once it has been collected, and only then is the count compared.
        Assert.True(Play.RunUntil(() => !gem.enabled, 2f));
        Assert.Equal(gems + value, GemController.Instance.GemCount);
    }

    [Theory]
    [InlineData("Easy", 1)]
    [InlineData("Medium", 3)]
    [InlineData("Hard", 5)]
    public void FirstWinCongratulatesAndUnlocksThenWinsGoToGameOver(string difficulty, int gemValue)
    {
        Scene scene = Play.Launch();
        // A Medium round needs Easy beaten and a Hard round also needs Medium beaten, so the
        // chosen difficulty is open but not yet beaten.
        SaveGameController.Instance.SaveGameData.EasyBeaten = difficulty != "Easy";
        SaveGameController.Instance.SaveGameData.MediumBeaten = difficulty == "Hard";
        int pulses = 0;
        // The first win shows Congratulations and the second goes straight to Game Over.
        for (int round = 0; round < 2; round++)
        {
            int gems = GemController.Instance.GemCount;
            WinRound(scene, difficulty);

            Assert.Equal(gems + 4 * gemValue, GemController.Instance.GemCount);
            Assert.Equal(round == 0 ? UIType.Congratulations : UIType.GameOver, scene.Active());
            if (round == 1)
            {
                // The result text's pulse of the first round is replaced, not joined.
                Assert.Equal(pulses, Play.EndlessTweens());
            }
            // The number of endless tweens after each round is kept so that the next round can be
            // compared against it.
            pulses = Play.EndlessTweens();
            scene.Press(scene.Active(), "Main Menu");
        }

        SaveGameData data = SaveGameController.Instance.SaveGameData;
        Assert.Equal("You Win!", scene.Text(UIType.GameOver, "Result"));
        // The beaten flag of the played difficulty ends up set.
        Assert.True(difficulty == "Easy" ? data.EasyBeaten : difficulty == "Medium" ? data.MediumBeaten : data.HardBeaten);
    }

    // Each round starts from the full count: a round after one of fewer throws still has its own.
    [Theory]
    [InlineData("Medium", "Easy", 15)]
    [InlineData("Hard", "Medium", 12)]
    [InlineData("Easy", "Hard", 9)]
    public void RoundHasTheThrowsOfItsDifficultyThenLosesRevealingInRed(string before, string difficulty, int throws)
    {
        Scene scene = Play.Launch();
        SaveGameController.Instance.SaveGameData.EasyBeaten = true;
        SaveGameController.Instance.SaveGameData.MediumBeaten = true;
        scene.StartRound(before);
        scene.Press(UIType.Game, "Pause");
        scene.Press(UIType.Pause, "Main Menu");
        // The throw count is checked only after a round of a different difficulty has been played
        // and left.
        scene.StartRound(difficulty, "SNOW");
        char wrong = scene.OtherLetter("SNOW");

        Assert.Equal(throws, scene.SnowballsLeft());
        // One throw short of the total keeps the round going; the last wrong pick ends it with a
        // loss.
        for (int i = 0; i < throws - 1; i++)
        {
            scene.Pick(wrong);
        }
        Assert.Equal(UIType.Game, scene.Active());
        scene.Pick(wrong);

        Assert.True(Play.RunUntil(() => scene.Active() == UIType.GameOver, 3f));
        Assert.Equal("You Lose!", scene.Text(UIType.GameOver, "Result"));
        // Every word letter other than the spun one, which was shown from the start, is revealed
        // with a red channel above 1 and an active object.
        Assert.All(scene.LetterSpaceTexts.Where(text => text.text.Length == 1 && "SNOW".Contains(text.text) && text.text != Play.SpunLetter().ToString()), text => Assert.True(text.color.r > 1f && text.gameObject.activeSelf));
    }

    [Fact]
    public void TutorialOverlaysTheFirstGamesAndBackRestoresTheSelectors()
    {
        Scene scene = Play.Launch();
        scene.Press(UIType.MainMenu, "Play");
        scene.Press(UIType.DifficultySelect, "Easy");
        // On the first game both tutorials appear, so this path presses each one instead of
        // relying on StartRound's checks.
        scene.Press(UIType.SpinTutorial, "OK");
        scene.Press(UIType.Spin, "Spin");
        Engine.Run(1.2f);
        scene.Press(UIType.Spin, "Play");

        Assert.Equal(UIType.Tutorial, scene.Active());
        // While the tutorial overlays the game, time is frozen and no grid row is active; Escape
        // closes it, restores time and brings the rows back.
        Assert.Equal(0f, Time.timeScale);
        Assert.DoesNotContain(scene.Rows, row => row.activeInHierarchy);
        Play.Key(KeyCode.Escape);
        Assert.Equal(UIType.Game, scene.Active());
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains(scene.Rows, row => row.activeInHierarchy);

        scene.Press(UIType.Game, "Pause");
        scene.Press(UIType.Pause, "Main Menu");
        // On the next game neither tutorial appears: Play leads straight to the Game screen.
        scene.Press(UIType.MainMenu, "Play");
        scene.Press(UIType.DifficultySelect, "Easy");
        scene.Press(UIType.Spin, "Spin");
        Engine.Run(1.2f);
        scene.Press(UIType.Spin, "Play");
        Assert.Equal(UIType.Game, scene.Active());
    }

    [Fact]
    public void PauseAndResumeByButtonOrBackKeyThenMainMenu()
    {
        Scene scene = Play.Launch();
        scene.StartRound("Easy");

        scene.Press(UIType.Game, "Pause");
        // Pausing freezes time and resuming sets it back to 1; Escape toggles between Pause and
        // Game in the same way.
        Assert.Equal((UIType.Pause, 0f), (scene.Active(), Time.timeScale));
        scene.Press(UIType.Pause, "Resume");
        Assert.Equal((UIType.Game, 1f), (scene.Active(), Time.timeScale));
        Play.Key(KeyCode.Escape);
        Assert.Equal(UIType.Pause, scene.Active());
        Play.Key(KeyCode.Escape);
        Assert.Equal(UIType.Game, scene.Active());
        scene.Press(UIType.Game, "Pause");
        scene.Press(UIType.Pause, "Main Menu");

        Assert.Equal((UIType.MainMenu, 1f), (scene.Active(), Time.timeScale));
        // After leaving to the main menu the UI stack holds exactly these two screens in this
        // order, and no snowball remains visible.
        Assert.Equal(new[] { UIType.MainMenu, UIType.Display }, scene.UIController.UIStack);
        Assert.Equal(0, scene.SnowballsLeft());
    }

    // A word of the spun letter alone is shown whole, so the first tap wins.
    private static void WinRound(Scene scene, string difficulty)
    {
        // A null difficulty means a round has already been started, here by Play Again.
        if (difficulty != null)
        {
            // Each 0 in "00" becomes the spun letter, so the word is that letter twice.
            scene.StartRound(difficulty, "00");
        }
        // Gems are hidden so that the grid press cannot collect one and change the gem count.
        scene.Gems.ToList().ForEach(gem => gem.enabled = false);
        scene.Press(UIType.Game, "Grid");
        // The win moves away from the Game screen within three seconds.
        Assert.True(Play.RunUntil(() => scene.Active() != UIType.Game, 3f));
    }

    [Fact]
    public void GameOverAndCongratulationsLeadToPlayAgainDifficultyAndMainMenu()
    {
        Scene scene = Play.Launch();
        WinRound(scene, "Easy");
        scene.Press(UIType.Congratulations, "Continue");
        Assert.Equal(UIType.GameOver, scene.Active());

        scene.Press(UIType.GameOver, "Play Again");
        // Play Again starts a new Easy round with its full 15 snowballs.
        Assert.Equal((UIType.Game, 15), (scene.Active(), scene.SnowballsLeft()));
        WinRound(scene, null);
        scene.Press(UIType.GameOver, "Difficulty");
        Assert.Equal(UIType.DifficultySelect, scene.Active());
        scene.Press(UIType.DifficultySelect, "Close");
        WinRound(scene, "Easy");
        scene.Press(UIType.GameOver, "Main Menu");

        // After Game Over's Main Menu the UI stack is back to the same two screens as after a
        // pause.
        Assert.Equal(new[] { UIType.MainMenu, UIType.Display }, scene.UIController.UIStack);
    }
}
