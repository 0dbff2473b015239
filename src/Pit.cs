/*
 * Records a pit position and the target coordinates it leads to.
 */
using System;
using UnityEngine;

[Serializable]
public class Pit : Encounter
{

    public int targetx; public int targety;

    public Pit(int x, int y, int targetx, int targety, int floor) : base()
    {
        this.x = y; this.targetx = targetx;
        this.y = x; this.targety = targety;
        this.floor = floor;
    }
    /// <summary>
    /// The getters cross the targets, so GetTargetX returns the constructor's targety, matching the
    /// swapped x and y fields.
    /// </summary>
    public int GetTargetX() { return this.targety; }
    public int GetTargetY() { return this.targetx; }
}
