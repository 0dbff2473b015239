/*
 * Models a switch that flips a set of blocks through Movement.instance. ToggleToggle inverts
 * finished and then passes the switch position and blocks to Movement. CheckToggleLoad reapplies
 * the saved state after loading.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Toggle : Encounter
{
    List<Vector2Int> blocks;
    List<bool> blockStartingStates;
    public Toggle(int x, int y, int floor, List<Vector2Int> blocks, List<bool> startingStates)
    {
        this.x = y;
        this.y = x;
        this.floor = floor;
        this.blocks = blocks;
        this.blockStartingStates = startingStates;
    }

    /// <summary>
    /// finished is inverted first, so FlipCurrentSwitch receives the new state.
    /// </summary>
    public void ToggleToggle() {
        this.finished = !finished;
        Movement.instance.ToggleBlocks(this.x, this.y, this.blocks);
        Movement.instance.FlipCurrentSwitch(this.finished);
    }

    public List<Vector2Int> GetBlocks() { return this.blocks; }
    public List<bool> GetBlockStartingStates() { return this.blockStartingStates; }
    /// <summary>
    /// blocks and blockStartingStates are parallel lists. The states list must have at least as
    /// many entries as blocks, or indexing fails. Each block whose starting state is false is
    /// turned off. If the switch was left finished, the blocks are toggled once more to match.
    /// </summary>
    public void CheckToggleLoad()
    {
        for(int i = 0; i < this.blocks.Count; i++)
        {
            if (!this.blockStartingStates[i])
                Movement.instance.TurnBlockOff(this.blocks[i]);
        }
        if(isFinished())
            Movement.instance.ToggleBlocks(this.x, this.y, this.blocks);
    }
}
