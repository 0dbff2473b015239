/*
 * Checks the title screen. It covers the first-run entry, new game by typing, the winter entry
 * locked behind a completion flag, continue without a save, and options kept in prefs.txt. Tests
 * that reuse a run's DataDir see the prefs written before, which is how stored values are shown to
 * survive a restart. Shown uses activeInHierarchy, so an object under a hidden parent counts as
 * hidden.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TitleTests
{
    static bool Shown(string name) => Engine.Find(name).activeInHierarchy;

    [Fact]
    public void FirstRunAsksForTheInitEntryThenShowsTheMenu()
    {
        var run = new Run().Play();
        Assert.True(Shown("InitEntry"));
        Assert.False(Shown("MainMenu"));

        // Typing Begin stores Init=1 in prefs and swaps InitEntry for the main menu.
        run.Play("type Begin");
        Assert.Contains("Init=1", File.ReadAllText(Path.Combine(run.DataDir, "prefs.txt")));
        Assert.True(Shown("MainMenu") && Shown("Logo"));
        Assert.False(Shown("InitEntry"));

        // A later run in the same folder reads Init=1 and goes straight to the main menu.
        new Run(run.DataDir).Play();
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("InitEntry"));
    }

    [Fact]
    public void NewGameByTypingLoadsIntroAndAStrayLetterChangesNothing()
    {
        // A stray x is never echoed in green on the NewGame entry, and new game then loads Intro
        // with 3 of 3 hearts in summer.
        var run = new Run().Play("type Begin", "wait 1", "type x", "type new game", "type normal");
        Assert.DoesNotContain("[text] NewGame: <color=green>x", run.Text);
        Assert.Contains("[text] HeartText: 3/3", run.Text);
        Assert.Contains("[scene] load Intro", run.Text);
        Assert.False(CrossSceneInformation.winter);
    }

    [Fact]
    public void WinterEntryStaysInertUntilFuriIsBeaten()
    {
        var run = new Run().Play("type Begin", "click NewWinter");
        Assert.DoesNotContain("[scene] load", run.Text.Substring(run.Text.IndexOf("Title built")));

        // Appending Completion=1 to prefs is enough for a later run to let NewWinter load the
        // Winter Intro.
        File.AppendAllText(Path.Combine(run.DataDir, "prefs.txt"), "Completion=1\n");
        run = new Run(run.DataDir).Play("click NewWinter");
        Assert.Contains("[scene] load Winter Intro", run.Text);
    }

    [Fact]
    public void ContinueIsDarkWithoutASave()
    {
        var run = new Run().Play("type Begin", "click LoadNormal");
        Assert.DoesNotContain("[scene] load Game", run.Text);

        // Hovered over for a frame, the entries close once the pointer has left them.
        var entry = Engine.Find("LoadNormal").GetComponent<LoadGameScript>();
        // The pointer handlers are called directly with null event data.
        entry.OnPointerEnter(null);
        run.Then("wait 0.1");
        entry.OnPointerExit(null);
        run.Then("wait 0.1");
        Assert.EndsWith("[anim] LoadWinter: FadeOut", run.Text.Trim());
    }

    [Fact]
    public void OptionsAreChangedStoredAppliedAndReadBack()
    {
        // From the top of the options, Down to Motion and Right turn it on, and two Downs to Music
        // and Left lower it. Fullscreen is then clicked off and back returns to the menu.
        var run = new Run().Play("type Begin", "wait 1", "type options", "key Down Arrow", "key Right Arrow",
            "key Down Arrow", "key Down Arrow", "key Left Arrow", "click Fullscreen", "type back");
        Assert.Contains("Fullscreen=1, Motion=1, Screenshake=0, Music=1, SFX=2", run.Text);
        Assert.Contains(" windowed", run.Text);
        // Music at 1, shown as Low, sets the title music volume to 0.1.
        Assert.Equal(0.1f, Engine.Find("TitleMusic").GetComponent<AudioSource>().volume);
        run.Then("type options");
        Assert.Equal("Music: Low", Engine.Find("Music").GetComponent<TMPro.TextMeshProUGUI>().text);

        // A new run in the same folder applies the stored Music setting at startup.
        run = new Run(run.DataDir).Play("type options");
        Assert.Contains("[text] Music: Music: Low", run.Text);
    }
}
