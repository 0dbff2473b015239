// Test helper: a fresh run of the start with its own data folder, its trace kept for reading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using System.Text.RegularExpressions;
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

    /// <summary>From the start of a new normal game, through the intro floor's save, up to floor 2.</summary>
    public Run ToFloor2()
    {
        return Keys("U U R U U R U").Then("type \\n", "type \\n").Keys("U");
    }

    /// <summary>The Game scene started directly, in winter or not, as the editor would.</summary>
    public static Run Game(bool winter)
    {
        var run = new Run().Play();
        CrossSceneInformation.winter = winter;
        return run.Then("scene Game", "wait 1");
    }

    /// <summary>
    /// The Game scene loaded from a save at that place, with those battles won, as the Title's
    /// continue entry starts it.
    /// </summary>
    public static Run Saved(bool winter, int floor, int x, int y, int spaces, params int[] won)
    {
        var run = new Run().Play();
        int floors = winter ? 6 : 11;
        var battles = new bool[won.Length == 0 ? 1 : won.Max() + 1];
        foreach (int id in won) battles[id] = true;
        var data = new SaveData(x, y, floor, spaces, 0, 0, 3, 3, 0, 0, 0f, GameInformation.Difficulty.Normal,
            battles, new bool[1], new bool[1], new bool[1], new bool[1], new bool[1], new bool[1], new bool[1], new bool[floors],
            new int[floors], new List<List<List<bool>>>(), Movement.Direction.East);
        Directory.CreateDirectory(GameInformation.GetFolderPath());
        using (FileStream fs = File.Create(GameInformation.GetDataPath(winter)))
        {
            new BinaryFormatter().Serialize(fs, data);
        }
        CrossSceneInformation.winter = winter;
        CrossSceneInformation.SetLoad(true);
        return run.Then("scene Game", "wait 1");
    }

    public static SaveData ReadSave(bool winter)
    {
        using (FileStream fs = File.OpenRead(GameInformation.GetDataPath(winter)))
        {
            return (SaveData)new BinaryFormatter().Deserialize(fs);
        }
    }

    /// <summary>Types the rest of the sentence the battle shows now, the speed where it has {WPM}.</summary>
    public Run TypeShown()
    {
        string rest = Regex.Replace(Shown, "<color=green>.*</color>", string.Empty);
        if (rest.Contains("{WPM}")) return Then("type " + rest.Substring(0, rest.IndexOf("{WPM}"))).TypeShown();
        return Then("type " + rest);
    }

    public static string Shown => Engine.Find("InputText").GetComponent<TMPro.TextMeshProUGUI>().text;

    public string Text => Trace.ToString();
}
