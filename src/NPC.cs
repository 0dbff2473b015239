/*
 * Stores an NPC's dialogue lines and an index, with constructor coordinates stored crossed. It
 * overrides SetFinished, so NPCs on floor 0 never change their finished state through that call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class NPC : Encounter
{
    List<string> sentences;
    int index;
    public NPC(int x, int y, int index, List<string> sentences, int floor)
    {
        this.x = y;
        this.y = x;
        this.floor = floor;
        this.sentences = sentences;
        this.index = index;
    }

    /// <summary>
    /// On floor 0 the call is ignored, and finished keeps its previous value.
    /// </summary>
    public override void SetFinished(bool finished)
    {
        if(floor != 0)
            this.finished = finished;
    }

    public int GetIndex() { return this.index; }
    public List<string> GetText() { return this.sentences; }
}
