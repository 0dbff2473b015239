/*
 * Checks walking on the floor maps. Place packs x, y, facing and floor into one tuple, so a
 * position is asserted in a single comparison. Most tests start the Game scene directly through
 * Run.Game, in summer or winter, and ToFloor2 walks the summer intro floor through its save up to
 * floor 2. Results come from the trace, which includes look dumps of visible walls, and from
 * sprite names on the EastFloor object.
 */
using System.Linq;
using Xunit;

public class ExploreTests
{
    static (int, int, Movement.Direction, int) Place() =>
        (Movement.instance.cameraX, Movement.instance.cameraY, Movement.instance.dir, GameInformation.instance.GetCurrentFloor());

    [Fact]
    public void NewGameLoadsTheFirstFloorWithItsMusicWallsAndSpaces()
    {
        // A full new-game path from the title: Begin, new game, normal. The 25 second wait covers
        // the intro before look dumps the view.
        var run = new Run().Play("type Begin", "wait 1", "type new game", "type normal", "wait 25", "look");
        Assert.Contains("[scene] Game built", run.Text);
        Assert.Contains("[sound] normal_0 music", run.Text);
        Assert.Contains("[look] depth 0 #0: wall_0_0", run.Text);
        Assert.Contains("[text] Spaces: 0", run.Text);
        Assert.Equal((1, 1, Movement.Direction.East, 0), Place());

        // A winter game starts with 150 spaces instead of 0.
        Assert.Contains("[text] Spaces: 150", Run.Game(true).Text);
    }

    [Fact]
    public void MovingStepsTurnsIsRefusedByWallsAndPassesDoorsUntilTheFloorIsSeen()
    {
        var run = Run.Game(false).Then("look");
        // The floor sprite in view is kept so a later step can be shown to change it.
        string floor = Engine.Find("EastFloor").GetComponent<UnityEngine.SpriteRenderer>().sprite.name;
        Assert.Equal("floor_0_3", floor);
        // Left turns to face North, and Up then hits a wall: the error sound plays and x and y
        // stay at (1,1).
        run.Keys("L U");
        Assert.Contains("[sound] errorSFX", run.Text);
        Assert.Equal((1, 1, Movement.Direction.North, 0), Place());
        run.Keys("R U");
        Assert.NotEqual(floor, Engine.Find("EastFloor").GetComponent<UnityEngine.SpriteRenderer>().sprite.name);
        run.Keys("U R U");
        Assert.Contains("[anim] Door: Door", run.Text);
        Assert.Equal((3, 2, Movement.Direction.South, 0), Place());
        // Map progress stays below 1 until more tiles are seen. After three more moves it is
        // exactly 1 and the completion sound plays.
        Assert.True(GameInformation.instance.GetMapProgress(0) < 1);
        run.Keys("U R U");
        Assert.Equal(1, GameInformation.instance.GetMapProgress(0));
        Assert.Contains("[sound] completefloorSFX", run.Text);
    }

    [Fact]
    public void StairsAndPitsChangeTheFloor()
    {
        var run = Run.Game(false).ToFloor2();
        Assert.Equal((1, 2, Movement.Direction.East, 2), Place());
        // Turning and stepping takes the stairs down to floor 1, and the same move there comes
        // back up to floor 2.
        run.Keys("R U");
        Assert.Equal((1, 1, Movement.Direction.East, 1), Place());
        run.Keys("R U");
        Assert.Equal((1, 2, Movement.Direction.East, 2), Place());
        // The pit drops from floor 2 to floor 1 at (2,1), facing South, after the fall animation.
        run.Keys("U U U U R U");
        Assert.Contains("[anim] RenderCamera: Fall", run.Text);
        Assert.Equal((2, 1, Movement.Direction.South, 1), Place());

        // The winter route: five steps, two lines of text, one step, and the game lands on floor 5
        // at (1,1).
        Run.Game(true).Keys("U U U U U").Then("type \\n", "type \\n").Keys("U");
        Assert.Equal((1, 1, Movement.Direction.East, 5), Place());
    }

    [Fact]
    public void ASwitchOpensTheWallItControls()
    {
        var run = Run.Game(false).ToFloor2().Keys(string.Join(" ", Enumerable.Repeat("U", 13))).Then("look");
        Assert.Contains("[look] depth 0 #1: wall_0_0", run.Text);
        run.Keys("R U L").Then("look");
        Assert.Contains("[anim] Door: SwitchOn", run.Text);
        // Only the trace after the last SwitchOn is searched, so the wall reported by the earlier
        // look does not count.
        Assert.DoesNotContain("[look] depth 0 #1:", run.Text.Substring(run.Text.LastIndexOf("SwitchOn")));
        run.Keys("U");
        Assert.Equal((15, 2, Movement.Direction.East, 2), Place());
    }

    [Fact]
    public void HeartsRaiseTheMaximumAndSnowballsBuildASnowman()
    {
        // Five steps give a maximum of 4 hearts. Nine steps give 5, and the heart-piece count is
        // back to 0.
        Run.Game(false).ToFloor2().Keys("U U U U U");
        Assert.Equal(4, InputManager.instance.GetMaxHearts());
        Run.Game(false).ToFloor2().Keys(string.Join(" ", Enumerable.Repeat("U", 9)));
        Assert.Equal(5, InputManager.instance.GetMaxHearts());
        Assert.Equal(0, InputManager.instance.GetHeartPieces());

        var run = Run.Game(true).Keys("U U U");
        Assert.Equal(3, InputManager.instance.GetSnowballs());
        run.Keys("U").Then("type \\n\\n", "wait 1");
        // Before the snowman is finished, floor 0 has no battle. Once the third snowball is used,
        // a snowsuki battle appears at (1,5).
        Assert.DoesNotContain(GameInformation.instance.GetBattles(), b => b.floor == 0);
        run.Then("type \\n", "wait 1");
        Assert.Equal(0, InputManager.instance.GetSnowballs());
        Assert.Contains(GameInformation.instance.GetBattles(), b => GameInformation.instance.GetEnemyName(b.ID) == "snowsuki" && b.GetX() == 1 && b.GetY() == 5);
    }
}
