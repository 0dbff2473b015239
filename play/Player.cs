// Applies the start's commands to the stand-in engine:
//   type TEXT     one character a frame through Input.inputString (\n Enter, \b Backspace)
//   key NAME      a button for one frame: Up Arrow, Down Arrow, Left Arrow, Right Arrow, Menu
//   click NAME    the pointer handlers (enter, click, exit) of the named GameObject, then a frame
//   wait SECONDS  frames for that long
//   look          each active sprite holder of the Render the player faces, with its sprite
//   scene NAME    loads that scene directly, as the editor opens one
// Before the first command and after the last, the frames run on while a clip, timer or scene load
// is pending.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class Player
{
    public const float SettleSeconds = 60;

    public static void Run(TextReader input)
    {
        Engine.Boot("Splash");
        Settle();
        string line;
        while ((line = input.ReadLine()) != null)
        {
            Apply(line);
        }
        Settle();
    }

    public static void Settle()
    {
        for (int i = 0; i < SettleSeconds * 60 && Engine.Busy(); i++) Engine.Frame();
    }

    public static void Apply(string line)
    {
        line = line.TrimStart().TrimEnd('\r', '\n');
        if (line.Length == 0 || line.StartsWith("#")) return;
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space);
        string argument = space < 0 ? string.Empty : line.Substring(space + 1);
        switch (command)
        {
            case "type":
                foreach (char c in argument.Replace("\\n", "\n").Replace("\\b", "\b"))
                {
                    Input.TypeCharacters(c.ToString());
                    Engine.Frame();
                }
                break;
            case "key":
                Input.PressButton(argument);
                Engine.Frame();
                break;
            case "click":
                Click(argument);
                Engine.Frame();
                break;
            case "wait":
                Engine.Frames((int)Math.Round(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture) * 60));
                break;
            case "scene":
                SceneManager.LoadScene(argument);
                Engine.Frame();
                break;
            case "look":
                Look();
                break;
            default:
                Engine.Trace("[play] unknown command: " + line);
                break;
        }
    }

    static void Click(string name)
    {
        GameObject target = Engine.Find(name);
        if (target == null || !target.activeInHierarchy)
        {
            Engine.Trace("[play] nothing to click named " + name);
            return;
        }
        var data = new PointerEventData();
        foreach (var handler in target.GetComponents<IPointerEnterHandler>()) handler.OnPointerEnter(data);
        foreach (var handler in target.GetComponents<IPointerClickHandler>()) handler.OnPointerClick(data);
        foreach (var handler in target.GetComponents<IPointerExitHandler>()) handler.OnPointerExit(data);
    }

    static void Look()
    {
        if (GameInformation.instance == null || Movement.instance == null)
        {
            Engine.Trace("[look] nothing to look at");
            return;
        }
        Render render = GameInformation.instance.renders[(int)Movement.instance.dir];
        var holders = new[] { render.depth_0_spriteholder, render.depth_1_spriteholder, render.depth_2_spriteholder, render.depth_3_spriteholder };
        for (int depth = 0; depth < holders.Length; depth++)
        {
            for (int i = 0; i < holders[depth].Length; i++)
            {
                SpriteRenderer holder = holders[depth][i];
                if (holder.gameObject.activeInHierarchy)
                {
                    Engine.Trace("[look] depth " + depth + " #" + i + ": " + (holder.sprite == null ? "(animated)" : holder.sprite.name));
                }
            }
        }
        Engine.Trace("[look] floor: " + (render.floor.sprite == null ? "(none)" : render.floor.sprite.name));
    }
}
