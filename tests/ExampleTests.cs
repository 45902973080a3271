using System.Diagnostics;
using Xunit;

public class ExampleTests
{
    // A process of its own: the Debug class looks up DebugFile once a process, so only here does the
    // game's Debug.Log reach the debug file and the example's output.
    [Fact]
    public void ExamplePlaysASessionFromTypedCommands()
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", typeof(Scene).Assembly.Location + " --data " + Play.NewFolder() + " --seed 2")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true
        };
        Process example = Process.Start(start);
        example.StandardInput.Write("demo button\nplay\neasy\nok\nspin\nwait 1.2\nplay\nok\ngrid\nwait 0.3\ngrid\nkey escape\nquit\n");
        example.StandardInput.Close();
        string output = example.StandardOutput.ReadToEnd();
        example.WaitForExit();

        Assert.Equal(0, example.ExitCode);
        Assert.Contains("[MainMenu]\n  Gem Count: 0", output);
        Assert.Contains("log [Log] demo\n", output);
        Assert.Contains("[DifficultySelect]\n  banner shown", output);
        Assert.Contains("Spin: Gems: 1", output);
        Assert.Contains("log [Log] Word to guess: ", output);
        Assert.Contains("sound Throw", output);
        Assert.Contains("  word   ", output);
        Assert.EndsWith("[Pause]\n  sound ButtonClick\n", output);
    }
}
