// Test helper: a fresh run of the start with its own data folder, its trace kept for reading.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Run
{
    public readonly StringWriter Trace = new StringWriter();
    public readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public Run()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        Scenes.Register();
        Engine.Reset();
        Engine.Output = Trace;
    }

    /// <summary>Starts at Splash and applies the commands, as play/ does with an input file.</summary>
    public Run Play(params string[] commands)
    {
        Player.Run(new StringReader(string.Join("\n", commands)));
        return this;
    }

    public string Text => Trace.ToString();
}
