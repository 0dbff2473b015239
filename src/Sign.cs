/*
 * Holds a sign's text and info for one position and floor. Reset clears finished, so the sign
 * counts as unread again.
 */
using System;
using UnityEngine;

[Serializable]
public class Sign : Encounter
{
    public string sentence, info;

    public Sign(string sentence, string info, int x, int y, int floor)
    {
        this.sentence = sentence;
        this.info = info;
        this.x = y;
        this.y = x;
        this.floor = floor;
    }

    /// <summary>
    /// Unlike the constructor, this does not swap its arguments.
    /// </summary>
    public void SetCoords(int x, int y) { this.x = x; this.y = y; }
    public string GetSentence() { return this.sentence; }
    public string GetInfo() { return this.info; }
    public void Reset() { this.finished = false; }
}
