/*
 * Holds one map's serialized settings: its layout texture, music, tileset, animation names, boss
 * floor and flags. It also holds two effect lists that EnableEffects and DisableEffects switch on
 * or off together. Visit only ever sets isVisited to true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Map
{
    public Movement.Direction startingDir;
    public bool completable = true;
    public Texture2D map;
    public List<GameObject> renderFX;
    public List<FrostEffect> frostFX;
    public AudioClip music;
    public int floorBossIsOn;
    public int tileset;

    public bool isIntro; public bool isFinal;

    public bool isVisited;

    public string doorAnim;

    public string lockedDoorAnim;

    public string switchOnAnim;

    public string switchOffAnim;

    public Map()
    {

    }

    public List<GameObject> GetRenderEffects() { return renderFX;  }
    public List<FrostEffect> GetFrostEffects() { return frostFX; }
    /// <summary>
    /// GameObjects are activated while FrostEffect components are enabled. Both lists must be
    /// non-null, because each is iterated without a check.
    /// </summary>
    public void EnableEffects() {
        foreach(var p in renderFX) {
            p.SetActive(true);
        }
        foreach (var p in frostFX)
        {
            p.enabled = true;
        }
    }
    public void DisableEffects() {
        foreach (var p in renderFX)
        {
            p.SetActive(false);
        }
        foreach (var p in frostFX)
        {
            p.enabled = false;
        }
    }
    public AudioClip GetMusic() { return music; }
    public void Visit() { isVisited = true; }

    public int GetBossFloor() { return floorBossIsOn; }
}
