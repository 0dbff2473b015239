/*
 * Holds a cutscene's text lines, whether it should save, whether it has music, and its floor. The
 * constructor stores x and y crossed, like the other encounters.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Cutscene : Encounter
{

    public List<string> text;
    bool save;
    bool music;
    public int ID;
    public Cutscene(int x, int y, bool save, bool music, List<string> text, int floor)
    {
        this.text = text;
        this.x = y;
        this.y = x;
        this.save = save;
        this.music = music;
        this.floor = floor;
    }

    public bool shouldSave() { return save; }
    public bool hasMusic() { return music; }
    public List<string> GetText() { return text; }
}
