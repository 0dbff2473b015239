/*
 * Static store of settings and progress that outlives scene loads and is backed by PlayerPrefs.
 * LoadOptions, called from SplashScreen.Start, reads the saved values, or writes the defaults when
 * none exist. SetOptions and SaveOptions write values back. Each Get method refreshes its cached
 * field from PlayerPrefs, and the modifier and motion helpers turn a setting into a volume factor
 * or an animation state name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class CrossSceneInformation
{
    public static bool initialized;
    /// <summary>
    /// Indexed by Volume as int: Off 0, Low 0.1, Medium 0.2, High 0.4; the sfx array uses the same
    /// indexing with louder steps.
    /// </summary>
    public static float[] volumeModifiers = {0f, 0.1f, 0.2f, 0.4f};
    public static float[] sfxvolumeModifiers = {0f, 0.3f, 0.4f, 0.7f};
    public static bool isLoading = false;
    public static bool isLoadingFromDeath = false;

    /// <summary>
    /// These values are saved as ints, so reordering or inserting members changes what saved
    /// settings mean and breaks Volume's match with the modifier arrays.
    /// </summary>
    public enum Fullscreen {On, Off};
    public enum Motion {On, Off};
    public enum Screenshake {On, Off};
    public enum Volume {Off, Low, Medium, High};
    /// <summary>
    /// SetCompletion compares the int values, so the declared order None &lt; Furi &lt; Evergreen
    /// is the progress order.
    /// </summary>
    public enum Completion {None, Furi, Evergreen};

    public static Fullscreen fullscreenValue = Fullscreen.On;
    public static Motion motionValue = Motion.On;
    public static Screenshake screenshakeValue = Screenshake.On;
    public static Volume musicValue = Volume.Medium;
    public static Volume sfxValue = Volume.Medium;
    public static bool dad = false;

    public static bool speedrun = false;
    public static string speedtime = string.Empty;
    public static float start_time = -1f;

    public static Completion completionValue = Completion.None;

    public static bool winter = true;

    public static bool isDRMFree = false;

    /// <summary>
    /// Raises only from None to Furi; a save at Furi or Evergreen stays as it is.
    /// </summary>
    public static void FixFuriFlag() {
        if (completionValue == Completion.None) {
            completionValue = Completion.Furi;
            PlayerPrefs.SetInt("Completion", (int)completionValue);
        }
    }

    public static void SetLoad(bool load) {
        isLoading = load;
    }
    
    /// <summary>
    /// The Music key marks that options were ever saved; without it the defaults are written.
    /// Completion is read only when its own key exists, and initialized depends on the Init key
    /// alone. A stored Speedrun of 1 reads as true, and any other value reads as false.
    /// </summary>
    public static void LoadOptions() {
        if (PlayerPrefs.HasKey("Music")) {
            fullscreenValue = (Fullscreen)PlayerPrefs.GetInt("Fullscreen");
            motionValue = (Motion)PlayerPrefs.GetInt("Motion");
            screenshakeValue = (Screenshake)PlayerPrefs.GetInt("Screenshake");
            musicValue = (Volume)PlayerPrefs.GetInt("Music");
            sfxValue = (Volume)PlayerPrefs.GetInt("SFX");
            speedrun = (PlayerPrefs.GetInt("Speedrun") == 1);
            if (PlayerPrefs.HasKey("Completion")) {
                completionValue = (Completion)PlayerPrefs.GetInt("Completion");
            }
        } else {
            SaveOptions();
        }
        if (PlayerPrefs.HasKey("Init")) {
            initialized = true;
        } else {
            initialized = false;
        }
    }

    public static void SaveOptions() {
        PlayerPrefs.SetInt("Fullscreen", (int)fullscreenValue);
        PlayerPrefs.SetInt("Motion", (int)motionValue);
        PlayerPrefs.SetInt("Screenshake", (int)screenshakeValue);
        PlayerPrefs.SetInt("Music", (int)musicValue);
        PlayerPrefs.SetInt("SFX", (int)sfxValue);
        PlayerPrefs.SetInt("Completion", (int)completionValue);
        if (speedrun) {
            PlayerPrefs.SetInt("Speedrun", 1);
        } else {
            PlayerPrefs.SetInt("Speedrun", 0);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Each int is cast straight to its enum in declaration order; sr of 1 turns speedrun on, and
    /// any other value turns it off. Everything is saved at once.
    /// </summary>
    public static void SetOptions(int fullscreen, int motion, int screenshake, int music, int sfx, int sr) {
        fullscreenValue = (Fullscreen)fullscreen;
        motionValue = (Motion)motion;
        screenshakeValue = (Screenshake)screenshake;
        musicValue = (Volume)music;
        sfxValue = (Volume)sfx;
        if (sr == 1) {
            speedrun = true;
        } else {
            speedrun = false;
        }
        SaveOptions();
    }

    public static void SetCompletion(Completion completion) {
        // Example: at Furi (1), a call with Evergreen (2) stores 2, while None or Furi changes
        // nothing.
        if (completionValue < completion) {
            completionValue = completion;
            PlayerPrefs.SetInt("Completion", (int)completionValue);
        }
    }

    /// <summary>
    /// A value changed only in memory is overwritten here whenever its key exists.
    /// </summary>
    public static Fullscreen GetFullscreen() {
        if (PlayerPrefs.HasKey("Fullscreen")) {
            fullscreenValue = (Fullscreen)PlayerPrefs.GetInt("Fullscreen");
        }
        return fullscreenValue;
    }

    public static Motion GetMotion() {
        if (PlayerPrefs.HasKey("Motion")) {
            motionValue = (Motion)PlayerPrefs.GetInt("Motion");
        }
        return motionValue;
    }

    /// <summary>
    /// Example: dir "Up" gives "ZoomUp" with motion On and "ZoomSoftUp" with Off.
    /// </summary>
    public static string GetMotionForwards(string dir) {
        GetMotion();
        if (motionValue == Motion.On) {
            return "Zoom"+dir;
        } else {
            return "ZoomSoft"+dir;
        }
    }

    public static string GetMotionBackwards() {
        GetMotion();
        if (motionValue == Motion.On) {
            return "ZoomBackwards";
        } else {
            return "ZoomSoftBackwards";
        }
    }

    public static Screenshake GetScreenshake() {
        if (PlayerPrefs.HasKey("Screenshake")) {
            screenshakeValue = (Screenshake)PlayerPrefs.GetInt("Screenshake");
        }
        return screenshakeValue;
    }

    public static Volume GetMusic() {
        if (PlayerPrefs.HasKey("Music")) {
            musicValue = (Volume)PlayerPrefs.GetInt("Music");
        }
        return musicValue;
    }

    /// <summary>
    /// Example: Medium (2) selects volumeModifiers[2], which is 0.2.
    /// </summary>
    public static float GetMusicModifier() {
        GetMusic();
        return volumeModifiers[(int)musicValue];
    }

    public static Volume GetSFX() {
        if (PlayerPrefs.HasKey("SFX")) {
            sfxValue = (Volume)PlayerPrefs.GetInt("SFX");
        }
        return sfxValue;
    }

    public static float GetSFXModifier() {
        GetSFX();
        return sfxvolumeModifiers[(int)sfxValue];
    }

    public static bool GetSpeedrun() {
        return speedrun;
    }

    /// <summary>
    /// On uses the display's current resolution in fullscreen; Off keeps the present size in a
    /// window.
    /// </summary>
    public static void SetFullscreen() {
        if (GetFullscreen() == Fullscreen.On) {
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        } else {
            Screen.SetResolution(Screen.width, Screen.height, false);
        }
    }

    /// <summary>
    /// Writes the Init key that LoadOptions checks and stores Completion as 0; completionValue in
    /// memory is left unchanged.
    /// </summary>
    public static void Initialize() {
        initialized = true;
        PlayerPrefs.SetInt("Init", 1);
        PlayerPrefs.SetInt("Completion", 0);
        PlayerPrefs.Save();
    }
}
