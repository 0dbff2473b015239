/*
 * Covers what waits on floor 2's tiles: a sign, a lock, an NPC and a cutscene. Each test starts
 * from a summer save at tile (1,2) with no battles won, walks there with arrow-key steps and
 * resolves the encounter by typing, where \n steps through lines or ends a password. Outcomes are
 * read from the trace, from GameInformation's encounter records, from Movement's position and, for
 * the cutscene, from the save file it writes.
 */
using Xunit;

public class EncounterTests
{
    static GameInformation Info => GameInformation.instance;

    [Fact]
    public void ASignIsReadByTypingItsSentence()
    {
        var run = Run.Saved(false, 2, 1, 2, 0).Keys("U U L U").Then("type the stairs go up");
        Assert.True(Info.GetSigns()[0].isFinished());
        // Once the sign's sentence is typed, GetEncounterInfo(2) holds the sign's text with a
        // trailing newline.
        Assert.Equal("The tower has four floors.\n", Info.GetEncounterInfo(2));
        Assert.True(InputManager.instance.IsExploring());
    }

    [Fact]
    public void ReadingASignAndOpeningALockGiveTheirAchievements()
    {
        var run = Run.Saved(false, 2, 1, 2, 0).Keys("U U L U");
        Assert.DoesNotContain("achievement SIGN", run.Text);
        // SIGN must be absent before the sign is read, so the later Contains proves that reading
        // it unlocked the achievement.
        run.Then("type the stairs go up").Keys("R R U").Then("type open\\n", "wait 1.5");
        Assert.Contains("[steam] achievement SIGN", run.Text);
        Assert.Contains("[steam] achievement PASSWORD", run.Text);
    }

    [Fact]
    public void AnNpcTalksLineByLineThenLeaves()
    {
        var run = Run.Saved(false, 2, 1, 2, 0).Keys("U U U U L U");
        Assert.Contains("[text] InputText: I draw the maps here.", run.Text);
        Assert.Contains("[sound] mapmakerTheme", run.Text);
        // Each \n advances one line, and the NPC leaves only after its last line.
        run.Then("type \\n");
        Assert.Contains("[text] InputText: Walk every tile to finish one.", run.Text);
        Assert.DoesNotContain("leaveSFX", run.Text);
        run.Then("type \\n", "wait 1");
        Assert.Contains("[sound] mapmakerleaveSFX", run.Text);
        // After leaving, the NPC is gone from (1,5) and the tile directly ahead reads as Empty.
        Assert.Null(Info.NPCAt(1, 5));
        Assert.Equal(Movement.BlockType.Empty, Movement.instance.isBlockAtPointRelative(0, -1));
    }

    [Fact]
    public void ALockTakesOnlyItsPassword()
    {
        // A wrong password gives the error sound, and the door stays shut, so the next Up step
        // leaves cameraY at 2.
        var run = Run.Saved(false, 2, 1, 2, 0).Keys("U U R U").Then("type shut\\n", "wait 1");
        Assert.Contains("[sound] errorSFX", run.Text);
        run.Keys("U");
        Assert.Equal(2, Movement.instance.cameraY);
        run.Then("type open\\n", "wait 1.5").Keys("U");
        Assert.Contains("[anim] Door: LockedDoor", run.Text);
        Assert.Equal(3, Movement.instance.cameraY);
    }

    [Fact]
    public void ACutscenePansShowsItsLinesAndSaves()
    {
        // The lock must be opened first. Two more steps then start the cutscene, whose camera pans
        // and whose lines appear.
        var run = Run.Saved(false, 2, 1, 2, 0).Keys("U U R U").Then("type open\\n", "wait 1.5").Keys("U U");
        Assert.Contains("[anim] RigCamera: Pan", run.Text);
        Assert.Contains("[text] InputText: A star hums in the dark.", run.Text);
        run.Then("type \\n", "type \\n", "wait 1");
        Assert.Contains("[sound] saveSFX", run.Text);
        SaveData data = Run.ReadSave(false);
        // The save records the spot reached, (3,4) facing South on floor 2, with the first
        // cutscene and first lock flags set.
        Assert.Equal((3, 4, 2, Movement.Direction.South), (data.GetX(), data.GetY(), data.GetFloor(), data.GetDirection()));
        Assert.True(data.GetCutscenes()[0] && data.GetLocks()[0]);
    }
}
