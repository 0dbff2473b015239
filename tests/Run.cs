// Test helper: a fresh run of the start with its own data folder, its trace kept for reading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Run
{
    static Dictionary<FieldInfo, object> startValues;
    public readonly StringWriter Trace = new StringWriter();
    public readonly string DataDir;

    /// <summary>A run with a new data folder, or with the folder of an earlier run.</summary>
    public Run(string dataDir = null)
    {
        DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        // A new process starts with the static options as declared; so does each run here.
        FieldInfo[] fields = typeof(CrossSceneInformation).GetFields(BindingFlags.Static | BindingFlags.Public);
        if (startValues == null)
        {
            startValues = new Dictionary<FieldInfo, object>();
            foreach (FieldInfo f in fields) startValues[f] = f.GetValue(null);
        }
        foreach (FieldInfo f in fields) f.SetValue(null, startValues[f]);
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

    /// <summary>More commands in the same run.</summary>
    public Run Then(params string[] commands)
    {
        foreach (string command in commands) Player.Apply(command);
        return this;
    }

    /// <summary>Arrow keys by their first letters, e.g. "U U R U", each given time to end.</summary>
    public Run Keys(string keys)
    {
        foreach (string key in keys.Split(' '))
        {
            string name = key == "U" ? "Up" : key == "D" ? "Down" : key == "L" ? "Left" : "Right";
            Then("key " + name + " Arrow", "wait 1.5");
        }
        return this;
    }

    /// <summary>The Game scene started directly, in winter or not, as the editor would.</summary>
    public static Run Game(bool winter)
    {
        var run = new Run().Play();
        CrossSceneInformation.winter = winter;
        return run.Then("scene Game", "wait 1");
    }

    public string Text => Trace.ToString();
}
