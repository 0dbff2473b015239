/*
 * Serializable data for one encounter: an id, x and y position, floor, and a finished flag whose
 * setter subclasses may override.
 */
using UnityEngine;

/*
This class represents encounters.
*/

[System.Serializable]
public class Encounter
{
    public int EID = -1;
    public int x;
    public int y;
    public int floor;
    protected bool finished;

    public int GetX() {
        return x;
    }
    public int GetY() {
        return y;
    }

    public bool isFinished() {
        return finished;
    }

    public virtual void SetFinished(bool finished) {
		this.finished = finished;
	}
}
