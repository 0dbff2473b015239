using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's place on the current floor and the floor's blocks. Map coordinates: x is the
/// column and y the row from the top, so North is y - 1. Encounters keep them swapped, so their
/// look-ups take (y, x).
/// </summary>
public class Movement : MonoBehaviour
{
    public static Movement instance = null;

    public enum Direction {North, East, South, West};
    public enum BlockType {Empty, Block, Door, LockedDoor, Exit, Entrance, ToggleOn, ToggleOff, Pit, Sign, BlankSign, Bush, Polish, NPC, HeartContainer, HeartPiece, Snowball, TwoSnowball};

    public Direction dir;
    public int cameraX, cameraY;
    public Animator doorAnimator;

    private BlockType[,] blocks;
    private bool[,] enabledBlocks;
    private List<List<List<bool>>> minimapViewed = new List<List<List<bool>>>();
    private bool moving;
    private int stepX, stepY;
    private Direction turnTo;
    // The step one tile ahead in each direction.
    private int[] dirX = {0, 1, 0, -1};
    private int[] dirY = {-1, 0, 1, 0};

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (moving || !InputManager.instance.IsExploring()) {
            return;
        }
        if (Input.GetButtonDown("Up Arrow")) {
            Forward();
        } else if (Input.GetButtonDown("Down Arrow")) {
            Step(-1, "");
        } else if (Input.GetButtonDown("Left Arrow")) {
            Turn((Direction)(((int)dir + 3) % 4), "Left");
        } else if (Input.GetButtonDown("Right Arrow")) {
            Turn((Direction)(((int)dir + 1) % 4), "Right");
        } else if (CrossSceneInformation.winter && Input.inputString.Contains("\n") && InputManager.instance.GetSnowballs() > 0) {
            // In winter, Enter puts a held snowball down on the player's own tile.
            InputManager im = InputManager.instance;
            im.SetPlayerInformation(im.GetSpaces(), im.GetHearts(), im.GetMaxHearts(), im.GetHeartPieces(), im.GetSnowballs() - 1);
            GameInformation.instance.SpawnSnowball(cameraX, cameraY);
        }
    }

    public int getX() { return cameraX; }
    public int getY() { return cameraY; }

    /// <summary>
    /// Reads the current floor's map: one pixel a tile, row 0 at the top of the image. White is
    /// empty, black a wall, blue a door, red a pit, green a bush, yellow polish, the up and down
    /// stair colours an exit and an entrance, and lime the empty tile where a new game starts.
    /// </summary>
    public void LoadMap(bool newGame) {
        GameInformation info = GameInformation.instance;
        Map map = info.GetCurrentMap();
        blocks = new BlockType[map.map.width, map.map.height];
        enabledBlocks = new bool[map.map.width, map.map.height];
        int viewable = 0;
        for (int x = 0; x < map.map.width; x++) {
            for (int y = 0; y < map.map.height; y++) {
                Color c = map.map.GetPixel(x, map.map.height - 1 - y);
                blocks[x, y] = BlockType.Empty;
                if (c == new Color(0, 0, 0)) {
                    blocks[x, y] = BlockType.Block;
                } else if (c == new Color(0, 0, 1)) {
                    blocks[x, y] = BlockType.Door;
                } else if (c == new Color(1, 0, 0)) {
                    blocks[x, y] = BlockType.Pit;
                } else if (c == new Color32(0, 128, 0, 255)) {
                    blocks[x, y] = BlockType.Bush;
                } else if (c == new Color(1, 1, 0)) {
                    blocks[x, y] = BlockType.Polish;
                } else if (c == info.GetUpColor()) {
                    blocks[x, y] = BlockType.Exit;
                } else if (c == info.GetDownColor()) {
                    blocks[x, y] = BlockType.Entrance;
                } else if (c == new Color(0, 1, 0) && newGame) {
                    cameraX = x;
                    cameraY = y;
                    dir = map.startingDir;
                }
                enabledBlocks[x, y] = true;
                if (IsViewable(x, y)) {
                    viewable++;
                }
            }
        }
        foreach (Toggle t in info.GetToggles(info.GetCurrentFloor())) {
            t.CheckToggleLoad();
        }
        foreach (Render r in info.renders) {
            r.LoadSpriteset();
        }
        info.GetLastMap().DisableEffects();
        info.GetMap().EnableEffects();
        info.normalMusic();
        info.SetViewableTiles(info.GetCurrentFloor(), viewable);
        View();
        info.renders[(int)dir].MovementStuff();
        ReRender();
    }

    public void SetCoords(int x, int y) {
        cameraX = x;
        cameraY = y;
    }

    public void SetDirection(Direction direction, bool render) {
        dir = direction;
        if (render) {
            ReRender();
        }
    }

    public List<List<List<bool>>> GetMinimapViewed() { return minimapViewed; }
    public void SetMinimapViewed(List<List<List<bool>>> viewed) { minimapViewed = viewed; }

    public int GetViewedTileCount(int floor) {
        int count = 0;
        if (floor < minimapViewed.Count) {
            foreach (List<bool> row in minimapViewed[floor]) {
                foreach (bool seen in row) {
                    if (seen) {
                        count++;
                    }
                }
            }
        }
        return count;
    }

    public bool isBlockEnabled(int x, int y) {
        return blocks != null && InMap(x, y) && enabledBlocks[x, y];
    }

    bool InMap(int x, int y) {
        return x >= 0 && y >= 0 && x < blocks.GetLength(0) && y < blocks.GetLength(1);
    }

    /// <summary>
    /// The block at an offset from the player, with what GameInformation lays over the map: a
    /// switched-off block is empty, a read sign blank, an opened lock a door, and people and items
    /// show until they are finished. Outside the map is wall.
    /// </summary>
    public BlockType isBlockAtPointRelative(int x, int y) {
        return BlockAt(RelativeToAbsoluteX(x), RelativeToAbsoluteY(y));
    }

    BlockType BlockAt(int x, int y) {
        if (blocks == null || !InMap(x, y)) {
            return BlockType.Block;
        }
        if (!enabledBlocks[x, y]) {
            return BlockType.Empty;
        }
        GameInformation info = GameInformation.instance;
        Toggle toggle = info.toggleAt(y, x);
        if (toggle != null) {
            if (toggle.isFinished()) {
                return BlockType.ToggleOn;
            }
            return BlockType.ToggleOff;
        }
        Sign sign = info.signAt(y, x);
        if (sign != null) {
            if (sign.isFinished()) {
                return BlockType.BlankSign;
            }
            return BlockType.Sign;
        }
        LockedDoor door = info.lockAt(y, x);
        if (door != null) {
            if (door.isUnlocked()) {
                return BlockType.Door;
            }
            return BlockType.LockedDoor;
        }
        // A person's tile is empty once the person has left, whatever the map has there.
        NPC npc = info.NPCAtSomePoint(y, x);
        if (npc != null) {
            if (npc.isFinished()) {
                return BlockType.Empty;
            }
            return BlockType.NPC;
        }
        HeartContainer heart = info.heartAt(y, x);
        if (heart != null && !heart.isFinished()) {
            if (heart.IsContainer()) {
                return BlockType.HeartContainer;
            }
            return BlockType.HeartPiece;
        }
        Snowball snowball = info.snowballAt(y, x);
        if (snowball != null && !snowball.isFinished()) {
            if (snowball.snowballs > 1) {
                return BlockType.TwoSnowball;
            }
            return BlockType.Snowball;
        }
        return blocks[x, y];
    }

    public int RelativeToAbsoluteX(int x) { return cameraX + x; }
    public int RelativeToAbsoluteY(int y) { return cameraY + y; }

    /// <summary>
    /// A tile counts toward the floor's map unless the map has a solid block there that no switch
    /// can open.
    /// </summary>
    bool IsViewable(int x, int y) {
        BlockType block = blocks[x, y];
        return (block != BlockType.Block && block != BlockType.Bush && block != BlockType.Polish)
            || GameInformation.instance.IsToggleable(x, y, GameInformation.instance.GetCurrentFloor());
    }

    static bool IsWalkable(BlockType block) {
        return block == BlockType.Empty || block == BlockType.Door || block == BlockType.Exit || block == BlockType.Entrance
            || block == BlockType.Pit || block == BlockType.HeartContainer || block == BlockType.HeartPiece
            || block == BlockType.Snowball || block == BlockType.TwoSnowball;
    }

    /// <summary>
    /// Up Arrow: a door opens with its clip, a switch flips, anything else that is not walkable
    /// refuses the step.
    /// </summary>
    void Forward() {
        int x = cameraX + dirX[(int)dir];
        int y = cameraY + dirY[(int)dir];
        BlockType front = BlockAt(x, y);
        GameInformation info = GameInformation.instance;
        if (front == BlockType.Door) {
            moving = true;
            stepX = dirX[(int)dir];
            stepY = dirY[(int)dir];
            if (info.GetCurrentMap().isFinal) {
                info.towerdoor();
            } else {
                info.door();
            }
            doorAnimator.Play(info.GetDoorAnim(), -1, 0);
        } else if (front == BlockType.Sign) {
            InputManager.instance.BeginSign(info.signAt(y, x));
        } else if (front == BlockType.NPC) {
            InputManager.instance.BeginNPC(info.NPCAt(y, x));
        } else if (front == BlockType.LockedDoor) {
            InputManager.instance.BeginLock(info.lockAt(y, x));
        } else if (front == BlockType.ToggleOn || front == BlockType.ToggleOff) {
            moving = true;
            info.toggleAt(y, x).ToggleToggle();
        } else if (IsWalkable(front)) {
            Step(1, "Forward");
        } else {
            info.error();
        }
    }

    void Step(int sign, string anim) {
        int x = cameraX + dirX[(int)dir] * sign;
        int y = cameraY + dirY[(int)dir] * sign;
        BlockType target = BlockAt(x, y);
        if (!IsWalkable(target) || target == BlockType.Door) {
            GameInformation.instance.error();
            return;
        }
        moving = true;
        stepX = dirX[(int)dir] * sign;
        stepY = dirY[(int)dir] * sign;
        turnTo = dir;
        if (sign > 0) {
            RenderCameraController.instance.GetComponent<Animator>().Play(CrossSceneInformation.GetMotionForwards(anim), -1, 0);
        } else {
            RenderCameraController.instance.GetComponent<Animator>().Play(CrossSceneInformation.GetMotionBackwards(), -1, 0);
        }
    }

    void Turn(Direction to, string anim) {
        moving = true;
        stepX = 0;
        stepY = 0;
        turnTo = to;
        RenderCameraController.instance.GetComponent<Animator>().Play(CrossSceneInformation.GetMotionForwards(anim), -1, 0);
    }

    /// <summary>
    /// The end of a zoom clip: the step or turn takes effect, then what is on the new tile.
    /// </summary>
    public void FinishZoom() {
        dir = turnTo;
        Arrive();
        moving = false;
        CheckEncounters();
    }

    void Arrive() {
        cameraX += stepX;
        cameraY += stepY;
        stepX = 0;
        stepY = 0;
        GameInformation.instance.move();
        GameInformation.instance.renders[(int)dir].MovementStuff();
        ReRender();
        View();
    }

    /// <summary>
    /// Marks the player's tile and its four neighbours as seen; the floor is complete once every
    /// viewable tile is.
    /// </summary>
    void View() {
        GameInformation info = GameInformation.instance;
        int floor = info.GetCurrentFloor();
        while (minimapViewed.Count < info.GetFloorAmount()) {
            minimapViewed.Add(new List<List<bool>>());
        }
        if (minimapViewed[floor].Count == 0) {
            for (int y = 0; y < blocks.GetLength(1); y++) {
                minimapViewed[floor].Add(new List<bool>(new bool[blocks.GetLength(0)]));
            }
        }
        int before = GetViewedTileCount(floor);
        int[,] around = {{0, 0}, {1, 0}, {-1, 0}, {0, 1}, {0, -1}};
        for (int i = 0; i < 5; i++) {
            int x = cameraX + around[i, 0];
            int y = cameraY + around[i, 1];
            if (InMap(x, y) && IsViewable(x, y)) {
                minimapViewed[floor][y][x] = true;
            }
        }
        if (before < GetViewedTileCount(floor) && info.GetMapProgress(floor) >= 1) {
            info.completefloor();
        }
    }

    /// <summary>
    /// What waits on the player's tile.
    /// </summary>
    public void CheckEncounters() {
        GameInformation info = GameInformation.instance;
        InputManager im = InputManager.instance;
        Battle battle = info.encounterAt(cameraY, cameraX);
        Cutscene cutscene = info.cutsceneAt(cameraY, cameraX);
        Pit pit = info.pitAt(cameraY, cameraX);
        Stair stair = info.stairAt(cameraY, cameraX);
        HeartContainer heart = info.heartAt(cameraY, cameraX);
        Snowball snowball = info.snowballAt(cameraY, cameraX);
        if (battle != null && !battle.isFinished()) {
            im.BeginBattle(battle);
        } else if (cutscene != null && !cutscene.isFinished()) {
            im.BeginCutscene(cutscene);
        } else if (pit != null) {
            im.Fall(pit);
        } else if (stair != null) {
            TakeStair(stair);
        } else if (heart != null && !heart.isFinished()) {
            heart.SetFinished(true);
            info.heartcollect();
            double hearts = im.GetHearts();
            double maxHearts = im.GetMaxHearts();
            int pieces = im.GetHeartPieces();
            if (heart.IsContainer()) {
                maxHearts++;
                hearts = maxHearts;
                info.recover();
            } else if (++pieces == 4) {
                // Four pieces make one more container.
                pieces = 0;
                maxHearts++;
                hearts = maxHearts;
                info.hearttransfer();
            }
            im.SetPlayerInformation(im.GetSpaces(), hearts, maxHearts, pieces, im.GetSnowballs());
            info.SetEnvironmentAchievements();
            ReRender();
        } else if (snowball != null && !snowball.isFinished()) {
            int count = snowball.snowballs;
            info.snowballcollect(snowball);
            snowball.SetFinished(true);
            im.SetPlayerInformation(im.GetSpaces(), im.GetHearts(), im.GetMaxHearts(), im.GetHeartPieces(), im.GetSnowballs() + count);
            ReRender();
        }
    }

    /// <summary>
    /// An up stair on the intro map skips to the intro's next part, and on the final map ends the
    /// game; the winter versions are used in winter.
    /// </summary>
    void TakeStair(Stair stair) {
        GameInformation info = GameInformation.instance;
        Map map = info.GetCurrentMap();
        info.stairsfx();
        if (stair.IsUp() && map.isFinal) {
            if (CrossSceneInformation.winter) {
                info.WinterCredits();
            } else {
                info.Credits();
            }
            return;
        }
        if (!stair.IsUp()) {
            info.DownFloor();
        } else if (map.isIntro && CrossSceneInformation.winter) {
            info.AdvanceWinter();
        } else if (map.isIntro) {
            info.AdvanceIntro();
        } else {
            info.AdvanceFloor();
        }
        SetCoords(stair.GetTargetY(), stair.GetTargetX());
        dir = stair.GetDirection();
        LoadMap(false);
    }

    public void ReRender() {
        GameInformation.instance.renders[(int)dir].DisplayWalls();
    }

    public void SwapTileset() {
        foreach (Render r in GameInformation.instance.renders) {
            r.LoadSpriteset();
        }
        ReRender();
    }

    /// <summary>
    /// Each block switches between on (as the map has it) and off (empty).
    /// </summary>
    public void ToggleBlocks(int x, int y, List<Vector2Int> toggled) {
        foreach (Vector2Int p in toggled) {
            if (InMap(p.x, p.y)) {
                enabledBlocks[p.x, p.y] = !enabledBlocks[p.x, p.y];
            }
        }
    }

    public void FlipCurrentSwitch(bool on) {
        GameInformation.instance.toggleswitch();
        doorAnimator.Play(GameInformation.instance.GetSwitchAnim(on), -1, 0);
    }

    public void TurnBlockOff(Vector2Int block) {
        if (InMap(block.x, block.y)) {
            enabledBlocks[block.x, block.y] = false;
        }
    }

    /// <summary>
    /// The door clip covers the screen here, so the step through happens now.
    /// </summary>
    public void FadeInstantly() {
        Arrive();
    }

    public void FinishDoorAnim() {
        moving = false;
        CheckEncounters();
    }

    public void FinishLockedDoorAnim() {
        InputManager.instance.OpenLock();
    }

    public void FinishSwitch() {
        moving = false;
        ReRender();
    }
}
