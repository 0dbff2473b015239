// Stand-in for the Steamworks platform service (not rebuilt): the calls SteamScript makes, with
// achievements kept in memory for this run.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamAPI
    {
        internal static bool initialized;

        public static bool Init()
        {
            // Init always succeeds here, while the Steamworks API's Init fails when the Steam
            // client is not running.
            initialized = true;
            return true;
        }
    }

    public static class SteamUserStats
    {
        static readonly HashSet<string> achieved = new HashSet<string>();

        internal static void Reset()
        {
            achieved.Clear();
        }

        public static bool SetAchievement(string name)
        {
            if (!SteamAPI.initialized) return false;
            if (achieved.Add(name)) Engine.Trace("[steam] achievement " + name);
            return true;
        }

        public static bool GetAchievement(string name, out bool achieved)
        {
            achieved = SteamAPI.initialized && SteamUserStats.achieved.Contains(name);
            return SteamAPI.initialized;
        }

        public static bool StoreStats()
        {
            return SteamAPI.initialized;
        }
    }
}
