/*
 * Models a password-locked door whose locked state is the shared finished flag. Unlock sets the
 * flag and Reset clears it again.
 */
using System;
using UnityEngine;

[Serializable]
public class LockedDoor : Encounter
{
    public string password;
    public LockedDoor(string password, int x, int y, int floor)
    {
        this.password = password;
        this.x = y;
        this.y = x;
        this.floor = floor;
    }

    /// <summary>
    /// Stores x and y as given, while the constructor swaps them.
    /// </summary>
    public void SetCoords(int x, int y) { this.x = x; this.y = y; }
    public void Unlock() { this.finished = true; }
    public bool isUnlocked() { return this.finished; }
    public string GetPassword() { return this.password; }
    public void Reset() { this.finished = false; }
}
