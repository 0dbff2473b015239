using UnityEngine;
using Steamworks;

public class SteamScript : MonoBehaviour
{
    public static SteamScript instance = null;
    private static bool initialized = false;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        if (!initialized) {
            initialized = SteamAPI.Init();
        }
    }

    public static bool IsActive() {
        return initialized && instance != null;
    }

    /// <summary>
    /// Stores right away, so an achievement is kept even if the game closes soon after.
    /// </summary>
    public void SetAchievement(string name) {
        SteamUserStats.SetAchievement(name);
        SteamUserStats.StoreStats();
    }

    public bool GetAchievement(string name) {
        bool achieved;
        SteamUserStats.GetAchievement(name, out achieved);
        return achieved;
    }
}
