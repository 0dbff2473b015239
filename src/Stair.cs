/*
 * Links a staircase to target coordinates, with an up or down flag and a facing direction.
 * Position and targets are both crossed between constructor and getters.
 */
using System;
using UnityEngine;

[Serializable]
public class Stair : Encounter
{

    int targetx; int targety;
    bool isup;
    Movement.Direction startingDir;

    public Stair(int x, int y, int targetx, int targety, int floor, bool up, Movement.Direction dir) : base()
    {
        this.x = y; this.targetx = targetx;
        this.y = x; this.targety = targety;
        this.floor = floor;
        this.isup = up;
        this.startingDir = dir;
    }
    /// <summary>
    /// GetTargetX returns the targety argument and GetTargetY returns targetx.
    /// </summary>
    public int GetTargetX() { return this.targety; }
    public int GetTargetY() { return this.targetx; }
    public Movement.Direction GetDirection() { return startingDir; }
    public bool IsUp() { return isup; }
}
