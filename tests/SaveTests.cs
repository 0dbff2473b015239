/*
 * Checks what the save file holds and how it is loaded again. It covers a save made by a cutscene
 * and read back through the title's continue entry, a game over that returns to the last save, and
 * the speedrun timer. A second Run given the first one's DataDir resets the engine and static
 * options but keeps the files on disk, which stands in for restarting the game. Position, hearts,
 * spaces and encounter flags are compared between the file and the live singletons.
 */
using Xunit;

public class SaveTests
{
    static GameInformation Info => GameInformation.instance;

    [Fact]
    public void ASavedGameContinuesFromTheTitleWhereItWasSaved()
    {
        // Save on floor 2 at (1,2) with 3 spaces and battle 0 won. The run reads the sign, walks
        // to the lock, opens it and lets the cutscene write a new save.
        var run = Run.Saved(false, 2, 1, 2, 3, 0).Keys("U U L U").Then("type the stairs go up").Keys("R U U U L L U U U L U")
            .Then("type open\\n", "wait 1.5").Keys("U U").Then("type \\n", "type \\n", "wait 1");
        SaveData data = Run.ReadSave(false);
        // On failure, the message shows the actual playtime.
        Assert.True(data.GetPlaytime() > 10, "" + data.GetPlaytime());

        run = new Run(run.DataDir).Play("type Begin", "wait 1", "type continue", "type normal", "wait 5");
        Assert.Contains("[text] HeartText: 4/4", run.Text);
        Assert.True(CrossSceneInformation.isLoading);
        Assert.Equal((3, 4, Movement.Direction.South, 2), (Movement.instance.cameraX, Movement.instance.cameraY, Movement.instance.dir, Info.GetCurrentFloor()));
        Assert.Equal((4.0, 4.0, 3), (InputManager.instance.GetHearts(), InputManager.instance.GetMaxHearts(), InputManager.instance.GetSpaces()));
        Assert.True(Info.GetSigns()[0].isFinished() && Info.GetBattles()[0].isFinished() && Info.GetMaps()[2].isVisited);
        Assert.True(Info.lockAt(3, 3).isUnlocked());
        // Counts the minimap rows on floor 2 with any viewed tile, in the file and in the live
        // game, and expects the same number.
        Assert.Equal(data.GetMinimapViewed()[2].FindAll(r => r.Contains(true)).Count, Movement.instance.GetMinimapViewed()[2].FindAll(r => r.Contains(true)).Count);
        Assert.True(Movement.instance.GetViewedTileCount(2) > 5);
    }

    [Fact]
    public void RunningOutOfHeartsEndsInGameOverAndAReturnToTheSave()
    {
        // A new game: the intro floor's save comes before any battle.
        var run = Run.Game(false).ToFloor2().Keys("R U U U U U U").TypeShown().TypeShown().Then("wait 4").Keys("U").Then("wait 46");
        Assert.Contains("[anim] GameoverView: Gameover", run.Text);
        run.Then("key Up Arrow", "wait 2");
        Assert.Contains("[anim] ReturnView: Return", run.Text);
        Assert.True(CrossSceneInformation.isLoadingFromDeath);
        // After the game over, play resumes at the intro floor's save, (2,3) facing West on floor
        // 0, with 3 hearts.
        Assert.Equal((2, 3, Movement.Direction.West, 0), (Movement.instance.cameraX, Movement.instance.cameraY, Movement.instance.dir, Info.GetCurrentFloor()));
        Assert.Equal(3, InputManager.instance.GetHearts());
    }

    [Fact]
    public void TheSpeedrunTimeShowsInTheGameAndAtTheCredits()
    {
        var run = new Run().Play();
        // Speedrun is set after Splash and Title but before the Game scene starts, so the in-game
        // timer shows 0:02 after 2.5 seconds.
        CrossSceneInformation.speedrun = true;
        run.Then("scene Game", "wait 2.5");
        Assert.Contains("[text] Timer: 0:02", run.Text);
        run.Keys("U U U U U").Then("type \\n", "type \\n").Keys("U U").TypeShown().Then("wait 4").Keys("U U").TypeShown().TypeShown().Then("wait 4").Keys("U U").Then("wait 7", "key Up Arrow", "wait 1");
        Assert.Contains("[scene] Winter Credits built", run.Text);
        // The credits show the final time as minutes, seconds and hundredths.
        Assert.Matches(@"\[text\] Speedtime: 0:\d\d\.\d\d", run.Text);
    }
}
