/*
 * Stores a snowball position, whether it is placed, and a count that starts at 1.
 */
using UnityEngine;

public class Snowball : Encounter
{
    public bool placed;
    public int snowballs = 1;
    public Snowball(int x, int y, int floor, bool placed) {
        this.x = y;
        this.y = x;
        this.floor = floor;
        this.placed = placed;
    }
}
