/*
 * Records a floor position and a flag that separates a full container from another heart pickup,
 * with coordinates stored crossed.
 */
using System;
using UnityEngine;

[Serializable]
public class HeartContainer : Encounter
{
    bool container;
    public HeartContainer(int x, int y, int floor, bool container)
    {
        this.x = y;
        this.y = x;
        this.floor = floor;
        this.container = container;
    }

    public bool IsContainer() { return container;  }
}
