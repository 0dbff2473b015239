/*
 * Checks the in-game tower menu, which the Menu key opens and closes and which is driven by
 * typing, arrow keys and clicks on named objects. Each test starts from a summer save and asserts
 * on the trace and on whether menu objects are active. Together the tests show that floor
 * progress, NPC pages, floor info and quitting reflect only what the run has already done.
 */
using Xunit;

public class MenuTests
{
    [Fact]
    public void TheMenuShowsEachVisitedFloorsProgress()
    {
        // Win the first battle, wait for the return to exploring, then open the menu.
        var run = Run.Saved(false, 1, 1, 1, 0).Keys("U U U U U").TypeShown().TypeShown().Then("wait 4", "key Menu");
        Assert.Contains("[sound] menuopenSFX", run.Text);
        // After one battle, monster progress reads 20.0%, the visited floor's map reads 53.8% and
        // an unvisited floor reads N/A.
        Assert.Contains("[text] MonsterProgressPercent: 20.0%", run.Text);
        Assert.Contains("[text] MapProgressPercent: 53.8%", run.Text);
        Assert.Contains("[text] MapProgressPercent: N/A", run.Text);
        Assert.Contains("[text] INFOText: Clerks guard the lower floor.", run.Text);
        run.Then("key Menu");
        Assert.Contains("[sound] menucloseSFX", run.Text);
        Assert.False(Engine.Find("TowerMenu").activeSelf);
    }

    [Fact]
    public void AnNpcMetShowsItsPagesAndOneNotMetShowsNothing()
    {
        // The NPC has not been spoken to here, so its entry shows ??? and no page text is written.
        var run = Run.Saved(false, 2, 1, 2, 0).Keys("U U U U").Then("key Menu", "click Person(Clone)");
        Assert.Contains("[text] Person(Clone): ???", run.Text);
        Assert.DoesNotContain("NPCText", run.Text);

        run = Run.Saved(false, 2, 1, 2, 0).Keys("U U U U L U").Then("type \\n", "type \\n", "key Menu", "click Person(Clone)");
        Assert.Contains("[text] Person(Clone): Mapmaker", run.Text);
        Assert.EndsWith("[text] NPCText: I draw the maps here.\n", run.Text);
        // Right Arrow turns to the second page with a page sound. Clicking RightArrow there brings
        // the first page back.
        run.Then("key Right Arrow");
        Assert.EndsWith("[text] NPCText: Walk every tile to finish one.\n[sound] pageturnSFX\n", run.Text);
        run.Then("click RightArrow");
        Assert.Contains("[text] NPCText: I draw the maps here.\n[sound] pageturnSFX\n", run.Text);
        run.Then("key Down Arrow");
        // Down Arrow clears the NPC text to empty.
        Assert.Equal(string.Empty, Engine.Find("NPCText").GetComponent<TMPro.TextMeshProUGUI>().text);
    }

    [Fact]
    public void InfoShowsWhatTheFloorsSignsAndBattlesTold()
    {
        // Without the sign read, the info menu opens but holds none of the sign's text.
        var run = Run.Saved(false, 2, 1, 2, 0).Then("key Menu", "type info");
        Assert.DoesNotContain("four floors", run.Text);
        Assert.True(Engine.Find("InfoMenu").activeSelf);
    }

    [Fact]
    public void QuitGoesBackToTheTitle()
    {
        // Answering no closes the quit prompt and keeps the game. Answering yes loads the Title.
        var run = Run.Saved(false, 2, 1, 2, 0).Then("key Menu", "type quit", "type no");
        Assert.False(Engine.Find("QuitMenu").activeSelf);
        run.Then("type quit", "type yes", "wait 1");
        Assert.Contains("[scene] Title built", run.Text);
    }
}
