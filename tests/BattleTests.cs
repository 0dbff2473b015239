/*
 * Runs the typing battles end to end through the Run helper. Each scenario writes a save at a
 * chosen floor and tile, with chosen battle ids marked won, and walks into a battle with arrow-key
 * steps. It then types or waits and reads the outcome from the trace text, the InputText label and
 * the InputManager and GameInformation singletons. Every new Run resets the engine and the static
 * scene options, so each scenario starts from its own save and carries no state over from the one
 * before.
 */
using System.Linq;
using TMPro;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// First throws when no battle has this EID, so a missing battle fails the test at the lookup.
    /// </summary>
    static Battle Battle(int id) => GameInformation.instance.GetBattles().First(b => b.EID == id);
    static InputManager Player => InputManager.instance;

    [Fact]
    public void ATwoSentenceBattleTypedRightIsWon()
    {
        // Summer save on floor 1 at tile (1,1), with 0 spaces and no won ids. The battle array is
        // then a single false entry, and five Up steps of 1.5 seconds each walk into the battle.
        var run = Run.Saved(false, 1, 1, 1, 0).Keys("U U U U U");
        Assert.Contains("[text] Hint: uncorps: Type each line.", run.Text);
        Assert.False(Player.IsExploring());
        Assert.True(Engine.Find("East uncorps").activeSelf);
        // Each TypeShown types whatever is not yet green. The closing wait gives the win animation
        // and the return to exploring time to finish before the checks.
        run.TypeShown().TypeShown().Then("wait 4");
        Assert.False(Engine.Find("East uncorps").activeSelf);
        Assert.Contains("[steam] achievement BATTLE", run.Text);
        Assert.Contains("[anim] EastAttack: Attack", run.Text);
        Assert.Contains("[sound] explosionSFX", run.Text);
        Assert.Contains("[text] StreakNumber: 2", run.Text);
        Assert.True(Battle(0).isFinished());
        Assert.True(Player.IsExploring());
    }

    [Fact]
    public void MistakesAndTimeoutsCostHeartsUnlessDodged()
    {
        // The wrong letter x draws the mistake sound, while g, the right first letter, turns
        // green.
        var run = Run.Saved(false, 1, 1, 1, 0).Keys("U U U U U").Then("type x", "type g");
        Assert.Contains("[sound] mistakeSFX", run.Text);
        Assert.StartsWith("<color=green>g</color>", Run.Shown);
        // With 14 seconds of no typing the line times out, costs half a heart and moves on to the
        // next sentence.
        run.Then("wait 14");
        Assert.Equal(2.5, Player.GetHearts());
        Assert.Equal("good day", Run.Shown);
        // Down pressed just before the next timeout dodges it, so hearts stay at 2.5.
        run.Then("wait 13.9", "key Down Arrow", "wait 1");
        Assert.Contains("[sound] immediateDodgeSFX", run.Text);
        Assert.Equal(2.5, Player.GetHearts());
    }

    [Fact]
    public void TheWpmSentenceSetsTheDifficultyFromTheTypingSpeed()
    {
        // The regex accepts any speed from 30 to 69 words a minute after the typed prefix, and
        // that range is expected to give Normal difficulty.
        Run.Saved(false, 1, 1, 1, 0).Keys("U U U U U").Then("type good day", "wait 3", "type typing ");
        Assert.Matches("^<color=green>typing </color>[3-6][0-9] words a minute$", Run.Shown);
        Assert.Equal(GameInformation.Difficulty.Normal, GameInformation.instance.GetDifficulty());
    }

    [Fact]
    public void EachEnemyUsesItsSpecial()
    {
        // Battle 0 is marked won here, so six steps reach the next enemy. After its special fires,
        // only "coal " is still green although "coal and " was typed.
        var run = Run.Saved(false, 1, 1, 1, 0, 0).Keys("U U U U U U").Then("type coal and ", "wait 8");
        Assert.Equal("<color=green>coal </color>and smoke", Run.Shown);

        // This special inserts red text. Typing a is then a mistake, and only after four
        // backspaces does "aboard now" finish the line.
        run = Run.Saved(false, 1, 1, 1, 0, 0, 1).Keys("U U U U U U U").Then("type all ", "wait 8.5");
        Assert.Equal("<color=green>all </color><color=red>ptoo</color>aboard now", Run.Shown);
        run.Then("type a", "type \\b\\b\\b\\baboard now");
        Assert.Contains("[sound] mistakeSFX", run.Text);
        Assert.Equal("next stop", Run.Shown);

        // The order of the rest is changed, so the check compares its sorted letters without
        // spaces, which for "the system" gives eehmsstty.
        Run.Saved(false, 1, 1, 1, 0, 0, 1, 2).Keys("U U U U U U U U").Then("type reboot ", "wait 8.5");
        string rest = Run.Shown.Substring("<color=green>reboot </color>".Length);
        Assert.NotEqual("the system", rest);
        Assert.Equal("eehmsstty", string.Concat(rest.Where(c => c != ' ').OrderBy(c => c)));

        run = Run.Saved(false, 1, 1, 1, 0, 0, 1, 2, 3).Keys("U U U U U U U U U");
        Assert.Contains("[effect] FrostEffect on", run.Text);
        run.Then("wait 10.2", "type one");
        Assert.Contains("[anim] RenderCamera: FrostAttack", run.Text);
        Assert.Equal("one cold eye", Run.Shown);

        // Floor 10 save with 10 spaces and battle 5 won. Each sentence typed advances the boss
        // through its transition, teleport and explosion, and then the Finale scene is built.
        run = Run.Saved(false, 10, 1, 1, 10, 5).Keys("U U U U").TypeShown().TypeShown();
        Assert.Contains("[anim] East furi: Furi_Transition", run.Text);
        run.TypeShown();
        Assert.Contains("[sound] teleportSFX", run.Text);
        run.TypeShown().Then("wait 6");
        Assert.Contains("[anim] EastExplosion: Furi_Explosion", run.Text);
        Assert.Contains("[scene] Finale built", run.Text);
    }

    [Fact]
    public void SpacesAreEarnedInBattlesAndSpentOnBosses()
    {
        // Winning the first battle grants exactly one space.
        Run.Saved(false, 1, 1, 1, 0).Keys("U U U U U").TypeShown();
        Assert.Equal(1, Player.GetSpaces());

        // With only 2 spaces, the boss shows the /4 spaces counter. Typing "wings of stone" spends
        // both spaces, so the space after "fall" is refused with the error sound.
        var run = Run.Saved(false, 10, 1, 1, 2).Keys("U U");
        Assert.Contains("[text] BossSpaces: /4", run.Text);
        run.Then("type wings of stone");
        Assert.Equal(0, Player.GetSpaces());
        run.Then("type fall ");
        Assert.EndsWith("[sound] errorSFX\n", run.Text);
        Assert.Equal("<color=green>fall</color> from grace", Run.Shown);
    }
}
