/*
 * Checks the scenes that only play text or animation. The intros type their captions with a green
 * cursor and then load Game, and the finale and both credits scenes return to the Title.
 * CrossSceneInformation flags are set after Play and before the scene command, so the scene reads
 * them when it starts.
 */
using TMPro;
using Xunit;

public class StoryTests
{
    [Fact]
    public void IntrosTypeTheirCaptionsThenLoadTheGame()
    {
        var run = new Run().Play().Then("scene Intro", "wait 2");
        // Captions grow a letter at a time, with a green underscore as the cursor.
        Assert.Contains("[text] IntroText: A<color=green>_</color>", run.Text);
        Assert.Contains("[text] IntroText: A t<color=green>_</color>", run.Text);
        TextMeshProUGUI text = Engine.Find("IntroText").GetComponent<TextMeshProUGUI>();
        // The caption style changes from Normal to Italic partway through the intro.
        Assert.Equal(FontStyles.Normal, text.fontStyle);
        run.Then("wait 13");
        Assert.Equal(FontStyles.Italic, text.fontStyle);
        run.Then("wait 6");
        Assert.Contains("[text] IntroText: So it began.<color=green>_</color>", run.Text);
        Assert.Contains("[scene] load Game\n", run.Text);

        // The winter intro applies no style change and still loads Game.
        run = new Run().Play("scene Winter Intro");
        Assert.Contains("[text] IntroText: It was cold again.<color=green>_</color>", run.Text);
        Assert.DoesNotContain("[style]", run.Text);
        Assert.Contains("[scene] load Game", run.Text);
    }

    [Fact]
    public void FinalePlaysTheDadEndingThenCreditsSpeedtimeAndTitle()
    {
        var run = new Run().Play();
        CrossSceneInformation.dad = true;
        CrossSceneInformation.speedrun = true;
        CrossSceneInformation.speedtime = "12:34.5";
        run.Then("scene Finale", "wait 7");
        Assert.Contains("[text] Speedtime: 12:34.5", run.Text);
        run.Then("key Up Arrow");
        Assert.Contains("[anim] Image: EndCutsceneDad", run.Text);
        // The dad ending clears the dad flag once it has played.
        Assert.False(CrossSceneInformation.dad);
        Assert.Contains("[anim] CreditsFade: CreditsFadeIn\n", run.Text);
        // Title is not loaded after Finale until a second Up key, which makes the scene end on the
        // title theme.
        Assert.DoesNotContain("load Title", run.Text.Substring(run.Text.IndexOf("Finale built")));
        run.Then("key Up Arrow", "wait 3");
        Assert.EndsWith("[scene] load Title\n[scene] Title built\n[sound] title theme\n", run.Text);
    }

    [Fact]
    public void CreditsScenesEndOnTheTitle()
    {
        // The final floor's stair lies past the angel, with Furi off the way.
        var run = Run.Saved(false, 10, 1, 1, 4).Keys("U U").TypeShown().TypeShown().Then("wait 4").Keys("U R U L U U U").Then("wait 8");
        // No trace line mentions furi on this route.
        Assert.DoesNotContain("furi", run.Text);
        Assert.Contains("[scene] Credits built", run.Text);
        Assert.EndsWith("[scene] Title built\n[sound] title theme\n", run.Text);

        // The winter credits end on the title after any two typed keys.
        run = new Run().Play("scene Winter Credits", "wait 6", "type a", "type b");
        Assert.Contains("[anim] Image: WinterEnd", run.Text);
        Assert.EndsWith("[scene] Title built\n[sound] title theme\n", run.Text);
    }
}
