using System.Collections.Generic;
using UnityEngine;

public class Movement : MonoBehaviour
{
    public static Movement instance = null;

    public enum Direction {North, East, South, West};
    public enum BlockType {Empty, Block, Door, LockedDoor, Exit, Entrance, ToggleOn, ToggleOff, Pit, Sign, BlankSign, Bush, Polish, NPC, HeartContainer, HeartPiece, Snowball, TwoSnowball};

    public Direction dir;
    public int cameraX, cameraY;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public int getX() { return cameraX; }
    public int getY() { return cameraY; }

    public void LoadMap(bool newGame) { }
    public void SetCoords(int x, int y) { cameraX = x; cameraY = y; }
    public void SetDirection(Direction direction, bool render) { dir = direction; }
    public List<List<List<bool>>> GetMinimapViewed() { return new List<List<List<bool>>>(); }
    public void SetMinimapViewed(List<List<List<bool>>> viewed) { }
    public int GetViewedTileCount(int floor) { return 0; }
    public bool isBlockEnabled(int x, int y) { return true; }
    public BlockType isBlockAtPointRelative(int x, int y) { return BlockType.Empty; }
    public int RelativeToAbsoluteX(int x) { return x; }
    public int RelativeToAbsoluteY(int y) { return y; }
    public void CheckEncounters() { }
    public void ReRender() { }
    public void SwapTileset() { }
    public void ToggleBlocks(int x, int y, List<Vector2Int> blocks) { }
    public void FlipCurrentSwitch(bool on) { }
    public void TurnBlockOff(Vector2Int block) { }
    public void FinishZoom() { }
    public void FinishDoorAnim() { }
    public void FinishLockedDoorAnim() { }
    public void FinishSwitch() { }
    public void FadeInstantly() { }
}
