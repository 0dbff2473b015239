// The story scenes: the two intros, the finale with its credits, and the two credits scenes.
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// The cutscene's image with its clip, its music, the credits and their fades; IntroScript
    /// picks the clip by its flags.
    /// </summary>
    static IntroScript Story(bool intro, bool introWinter, bool endWinter, params AnimationClip[] cutscenes)
    {
        // The three flags differ per scene: Intro sets intro, WinterIntro sets introWinter,
        // WinterCredits sets endWinter, and Finale sets none.
        var script = Make("IntroScript").AddComponent<IntroScript>();
        script.intro = intro;
        script.introWinter = introWinter;
        script.endWinter = endWinter;
        script.introMusic = Make("IntroMusic").AddComponent<AudioSource>();
        script.introMusic.clip = Sound("story theme", 60f);
        GameObject image = Make("Image");
        // The cutscene animator has no default state. Its clips are whatever the caller passes.
        script.imageAnim = Animate(image, null, cutscenes);
        // Two IntroAnimationEvent components, one on the image and one on the fade, both point
        // back at this script.
        image.AddComponent<IntroAnimationEvent>().intro = script;
        GameObject fade = Make("CreditsFade");
        // AllFadeOut fires ToTitle at its 2 s end.
        script.fade = Animate(fade, null, Clip("CreditsFadeIn", 1f), Clip("CreditsFadeOut", 1f), Clip("AllFadeOut", 2f, (2f, "ToTitle")));
        fade.AddComponent<IntroAnimationEvent>().intro = script;
        // The credits and speedtime texts sit under the fade object.
        script.credits = Text("Credits", "A typing game", fade.transform).gameObject;
        script.speedtime = Text("Speedtime", string.Empty, fade.transform);
        return script;
    }

    /// <summary>
    /// The captions, typed out by IntroText, with the sound cues and the snow the clip stops.
    /// </summary>
    static void Captions(IntroScript script, bool winter, params string[] captions)
    {
        // Must run after Story, because it needs the image animator and the IntroAnimationEvent
        // that Story added to the image.
        GameObject image = script.imageAnim.gameObject;
        TextMeshProUGUI reference = Text("Reference", string.Empty, image.transform);
        var text = Text("IntroText", string.Empty, image.transform).gameObject.AddComponent<IntroText>();
        text.text = new List<string>(captions);
        text.reference = reference;
        text.winter = winter;
        text.thunderSFX = Sound("thunder");
        text.dustSFX = Sound("dust");
        text.flyingSFX = Sound("flying");
        text.keys = new[] { Sound("key 1", 0.1f), Sound("key 2", 0.1f) };
        GameObject sfx = Engine.Prefab(Make("SFX"));
        sfx.AddComponent<CustomSFX>();
        text.sfx = sfx.AddComponent<AudioSource>();
        // Only the image's event component gets the caption text and snow. The fade's component
        // keeps just the script.
        var events = image.GetComponent<IntroAnimationEvent>();
        events.introText = text;
        events.particles = Make("Snow", image.transform).AddComponent<ParticleSystem>();
    }

    static void Intro()
    {
        // Ten timed events over 20 s, with three captions.
        IntroScript script = Story(true, false, false, Clip("IntroCutscene", 20f,
            (0.5f, "StartIntro"), (1f, "ThunderSFX"), (7f, "ClearText"), (7.5f, "AdvanceText"), (8f, "DustSFX"),
            (13.5f, "FlyingSFX"), (14f, "AdvanceText"), (18.5f, "ClearText"), (19f, "StopSnow"), (20f, "FinishIntro")));
        Captions(script, false, "A tower rose in the storm.", "Someone had to climb it.", "So it began.");
    }

    static void WinterIntro()
    {
        IntroScript script = Story(false, true, false, Clip("Winter", 14f,
            (0.5f, "StartIntro"), (6f, "ClearText"), (6.5f, "AdvanceText"), (12.5f, "StopSnow"), (14f, "FinishIntro")));
        Captions(script, true, "Snow fell on the tower.", "It was cold again.");
    }

    static void Finale()
    {
        // Both end clips fire ShowCredits and then Speedtime at their last moment.
        Story(false, false, false, Clip("EndCutscene", 5f, (5f, "ShowCredits"), (5f, "Speedtime")),
            Clip("EndCutsceneDad", 6f, (6f, "ShowCredits"), (6f, "Speedtime")));
    }

    static void WinterCredits()
    {
        Story(false, false, true, Clip("WinterEnd", 5f, (5f, "ShowCredits"), (5f, "Speedtime")));
    }

    static void Credits()
    {
        // Credits skips Story. Its CreditsFade default state fires TitleScreen at 8 s.
        GameObject roll = Make("CreditsRoll");
        Text("Credits", "A typing game", roll.transform);
        roll.AddComponent<EndFadeScript>();
        Animate(roll, "CreditsFade", Clip("CreditsFade", 8f, (8f, "TitleScreen")));
    }
}
