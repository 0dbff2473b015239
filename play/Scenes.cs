// The host's part: each scene built in code as Unity's scene files would hold it (objects,
// inspector values, clips and their events), with blank placeholders for art and sound.
using System.Collections.Generic;
using UnityEngine;
using Kino;

public static partial class Scenes
{
    /// <summary>
    /// Maps each scene name to the method that builds it. Engine.Boot("Splash") and LoadScene look
    /// scenes up by these names, so they must match exactly.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["Splash"] = Splash;
        Engine.Scenes["Title"] = Title;
        Engine.Scenes["Intro"] = Intro;
        Engine.Scenes["Winter Intro"] = WinterIntro;
        Engine.Scenes["Finale"] = Finale;
        Engine.Scenes["Winter Credits"] = WinterCredits;
        Engine.Scenes["Credits"] = Credits;
        Engine.Scenes["Game"] = Game;
    }

    /// <summary>
    /// With a null parent the object sits at the root.
    /// </summary>
    static GameObject Make(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        return go;
    }

    /// <summary>
    /// Clips default to 0.5 s when no length is given.
    /// </summary>
    static AudioClip Sound(string name, float length = 0.5f)
    {
        return new AudioClip { name = name, length = length };
    }

    /// <summary>A clip of the given length whose events are (time, method) pairs.</summary>
    static AnimationClip Clip(string name, float length, params (float time, string method)[] events)
    {
        // Events are added in the order given, so two events at the same time keep that order.
        var clip = new AnimationClip { name = name, length = length };
        foreach (var e in events)
        {
            clip.AddEvent(new AnimationEvent { time = e.time, functionName = e.method });
        }
        return clip;
    }

    /// <summary>
    /// Each clip becomes a state keyed by its name, so a later clip with the same name replaces an
    /// earlier one. A null defaultState means no clip is named to start.
    /// </summary>
    static Animator Animate(GameObject go, string defaultState, params AnimationClip[] clips)
    {
        var anim = go.AddComponent<Animator>();
        foreach (AnimationClip clip in clips)
        {
            anim.states[clip.name] = clip;
        }
        anim.defaultState = defaultState;
        return anim;
    }

    static void Splash()
    {
        // The Splash clip is the default state. Its events run from 0.5 s to the end at 4 s.
        Make("FramerateLock").AddComponent<FramerateLock>();
        GameObject screen = Make("SplashScreen");
        var sfx = Make("SFX", screen.transform).AddComponent<AudioSource>();
        var analog = screen.AddComponent<AnalogGlitch>();
        analog.verticalJump = 0.01f;
        analog.horizontalShake = 0.2f;
        screen.AddComponent<DigitalGlitch>();
        var splash = screen.AddComponent<SplashScreen>();
        splash.sfx = sfx;
        splash.glitch = Sound("glitch", 1f);
        splash.imp = Sound("imp", 1f);
        Animate(screen, "Splash", Clip("Splash", 4f,
            (0.5f, "GlitchSoundAnimationEvent"),
            (0.6f, "BigGlitchAnimationEvent"),
            (0.9f, "UnBigGlitchAnimationEvent"),
            (1.5f, "DeGlitchAnimationEvent"),
            (2f, "ImpAnimationEvent"),
            (4f, "EndSplashScreenAnimationEvent")));
    }
}
