/*
 * Checks that Splash writes default prefs with Music=2, then sets the screen, glitches, turns the
 * glitch effects off and plays its sound before asking for Title, in that order.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SplashTests
{
    [Fact]
    public void SplashLoadsOptionsGlitchesAndAsksForTitle()
    {
        var run = new Run().Play();

        Assert.Contains("Music=2", File.ReadAllText(Path.Combine(run.DataDir, "prefs.txt")));
        string trace = run.Text;
        int glitch = trace.IndexOf("[sound] glitch");
        int off = trace.IndexOf("[effect] AnalogGlitch off");
        int imp = trace.IndexOf("[sound] imp");
        int title = trace.IndexOf("[scene] load Title");
        // The trace indices must rise in this order. The full trace is the failure message.
        Assert.True(trace.IndexOf("[screen] 1920x1080 fullscreen") < glitch && glitch < off && off < imp && imp < title, trace);
        Assert.Contains("[effect] DigitalGlitch off", trace);
    }
}
