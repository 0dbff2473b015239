/*
 * Holds one snapshot of game state in a single serializable object. The constructor stores each
 * value and reference it is given in a private field, and the Get methods hand them back
 * unchanged; there are no setters. The [Serializable] attribute lets serializers that honour it
 * write out the private fields, including the enums and the nested lists.
 */
using System;
using System.Collections.Generic;

// Stores save data
[Serializable]
public class SaveData {
    private int x, y, currentFloor, spaces, maxstreak, contractions;
    private double hearts, maxhearts;
    private int heartpieces, snowballs;
    private float playtime;
    private Movement.Direction dir;
    /// <summary>
    /// These arrays are stored by reference, not copied, so later changes the caller makes to an
    /// array it passed in also show up here and in anything serialized afterwards.
    /// </summary>
    private bool[] encounters, signs, npcs, locks, cutscenes, collectedHearts, collectedSnowballs, toggledSwitches, mapsVisited;
    private int[] viewableTileCount;
    private GameInformation.Difficulty difficulty;
    private List<List<List<bool>>> minimapViewed;

    /// <summary>
    /// Runs of neighbouring parameters share a type (six ints, then nine bool arrays), so passing
    /// them in the wrong order still compiles and silently swaps values; callers must follow this
    /// exact order.
    /// </summary>
    public SaveData(int x, int y, int currentFloor, int spaces, int maxstreak, int contractions, double hearts, double maxhearts, int heartpieces, int snowballs, float playtime, GameInformation.Difficulty difficulty,
    bool[] encounters, bool[] signs, bool[] npcs, bool[] locks, bool[] cutscenes, bool[] collectedHearts, bool[] collectedSnowballs, bool[] toggledSwitches, bool[] mapsVisited,
    int[] viewableTileCount, List<List<List<bool>>> minimapViewed, Movement.Direction dir) {
        this.x = x; this.y = y;
        this.currentFloor = currentFloor;
        this.spaces = spaces;
        this.maxstreak = maxstreak;
        this.contractions = contractions;
        this.hearts = hearts; this.maxhearts = maxhearts;
        this.heartpieces = heartpieces;
        this.snowballs = snowballs;
        this.encounters = encounters;
        this.signs = signs;
        this.npcs = npcs;
        this.locks = locks;
        this.cutscenes = cutscenes;
        this.toggledSwitches = toggledSwitches;
        this.mapsVisited = mapsVisited;
        this.viewableTileCount = viewableTileCount;
        this.minimapViewed = minimapViewed;
        this.dir = dir;
        this.playtime = playtime;
        this.difficulty = difficulty;
        this.collectedHearts = collectedHearts;
        this.collectedSnowballs = collectedSnowballs;
    }

    // Function for outside classes to use
    public int GetX() { return x; }
    public int GetY() { return y; }
    public int GetFloor() { return currentFloor; }
    public Movement.Direction GetDirection() { return dir; }
    public int GetSpaces() { return spaces; }
    public double GetHearts() { return hearts; }
    public double GetMaxHearts() { return maxhearts; }
    public int GetHeartPieces() { return heartpieces; }
    public int GetSnowballs() { return snowballs; }
    /// <summary>
    /// Array getters return the stored reference, so a caller that edits the result edits this save
    /// data as well.
    /// </summary>
    public bool[] GetHeartContainers() { return collectedHearts; }
    public bool[] GetCollectedSnowballs() { return collectedSnowballs; }
    public float GetPlaytime() { return playtime; }
    public bool[] GetEncounters() { return encounters; }
    public bool[] GetSigns() { return signs; }
    public bool[] GetNPCs() { return npcs; }
    public bool[] GetLocks() { return locks; }
    public bool[] GetCutscenes() { return cutscenes; }
    public bool[] GetToggledSwitches() { return toggledSwitches; }
    public bool[] GetMapsVisited() { return mapsVisited; }
    public int[] GetViewableTileCount() { return viewableTileCount; }
    public GameInformation.Difficulty GetDifficulty() { return difficulty; }
    /// <summary>
    /// The nested lists are shared the same way at every level, so changing an inner list changes
    /// this object's copy.
    /// </summary>
    public List<List<List<bool>>> GetMinimapViewed() { return minimapViewed; }
    public int GetMaxStreak() { return maxstreak; }
    public int GetContractions() { return contractions; }
}
