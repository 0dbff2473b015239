using System.Collections.Generic;
using UnityEngine;

public class Render : MonoBehaviour
{
    //First, all of the spritesets until the next "Divider" comment
	//The 3D mesh consists of 4 levels, each with 13 planes that display colored blocks
	private Sprite[] depth_0;
	private Sprite[] depth_1;
	private Sprite[] depth_2;
	private Sprite[] depth_3;
	
	//The following are all of the spritesets for objects and blocks that can exist on those depth levels (office doors, sign planes, etc)
	private Sprite[] depth_0_doors;
	private Sprite[] depth_1_doors;
	private Sprite[] depth_2_doors;
	private Sprite[] depth_3_doors;
	
	private Sprite[] depth_0_signs;
	private Sprite[] depth_1_signs;
	private Sprite[] depth_2_signs;
	private Sprite[] depth_3_signs;

	private Sprite[] depth_0_exits;
	private Sprite[] depth_1_exits;
	private Sprite[] depth_2_exits;
	private Sprite[] depth_3_exits;
	//Divider

	public SpriteRenderer[] depth_0_spriteholder; //The GAMEOBJECTS with the sprites on them, this is the important code.
	public SpriteRenderer[] depth_1_spriteholder;
	public SpriteRenderer[] depth_2_spriteholder;
	public SpriteRenderer[] depth_3_spriteholder;

	public Movement.Direction renderDir; //For changing going from North to East, etc. This records the direction the player is facing for representation purposes.

	public SpriteRenderer floor; //And this renders the plane for the floor, which is also undergoing the blur effects.
	private int floorSprite; //Recording which sprite the floor is on.
	//From hereon is a list of sprites corresponding to the block ID (explained in Movement.cs 'mapScaler')
	private Sprite[] walls;
	private Sprite[] doors;
	private Sprite[] locks;
	private Sprite[] signs;
	private Sprite[] blanksigns;
	private Sprite[] pits;
	private Sprite[] npcs;
	private Sprite[] hearts;
	private Sprite[] heartpieces;
	private Sprite[] exits;
	private Sprite[] entrances;
	private Sprite[] bushes;
	private Sprite[] polish;
	private Sprite[] toggles_on;
	private Sprite[] toggles_off;
	private Sprite[] snowballs;
	private Sprite[] twosnowballs;

	public Transform enemySprites; //This represents the section in the hierarchy where all the enemy sprites are.
	private List<SpriteRenderer> enemies; //This stores the actual sprites, in order. You can access these with the 'Battle.cs's function.

	/// <summary>
	/// The enemies list follows the child order under enemySprites. Battle IDs index it directly,
	/// and GetEnemy(ID) assumes the same order.
	/// </summary>
	private void Awake() {

		//At Awake, we're collecting all the enemy sprite images and storing them in the list, 'enemies'
		enemies = new List<SpriteRenderer>();
		foreach(Transform child in enemySprites)
		{
			enemies.Add(child.GetComponent<SpriteRenderer>());
		}
	}

	//Every time a map is loaded, the following function is called. The spritesets are taken from the current map's data.
	public void LoadSpriteset() {
		//For each possible block/object, we're obtaining it from the current loaded map's data
		walls = GameInformation.instance.GetSpriteset_Walls();
		doors = GameInformation.instance.GetSpriteset_Doors();
		locks = GameInformation.instance.GetSpriteset_Locks();
		signs = GameInformation.instance.GetSpriteset_Signs();
		blanksigns = GameInformation.instance.GetSpriteset_BlankSigns();
		pits = GameInformation.instance.GetSpriteset_Pits();
		npcs = GameInformation.instance.GetSpriteset_NPCs();
		hearts = GameInformation.instance.GetSpriteset_Hearts();
		heartpieces = GameInformation.instance.GetSpriteset_HeartPieces();
		exits = GameInformation.instance.GetSpriteset_Exits();
		entrances = GameInformation.instance.GetSpriteset_Entrances();
		bushes = GameInformation.instance.GetSpriteset_Bushes();
		polish = GameInformation.instance.GetSpriteset_Polish();
		toggles_off = GameInformation.instance.GetSpriteset_Toggles_Off();
		toggles_on = GameInformation.instance.GetSpriteset_Toggles_On();
		snowballs = GameInformation.instance.GetSpriteset_Snowballs();
		twosnowballs = GameInformation.instance.GetSpriteset_TwoSnowballs();
	}

	/// <summary>
	/// ID indexes both the enemies list and GetEnemy, so they must refer to the same enemy.
	/// </summary>
	public void EnemyAttack(int ID) {
		enemies[ID].GetComponent<Animator>().Play(GameInformation.instance.GetEnemy(ID).GetAttackAnim()); //Plays the assigned animation for the enemy attack animation
																											//The name of this attack animation is stored in the 'Enemy' class and played on the enemy's Animator.
																											//GameInformation is just a class used to access the Enemy class

		//The RenderCameraController.instance calls are used to access values/functions elsewhere, specifically in this case, to activate a code-based animation on the camera, such as a flash.
		if(GameInformation.instance.GetEnemy(ID).GetRenderAnim() != string.Empty) {
			RenderCameraController.instance.PlayPostAnimation(GameInformation.instance.GetEnemy(ID).GetRenderAnim());
		}
	}

	public void FuriTransition(int ID)
	{
		// Only enemies whose Animator has a "Furi_Transition" state can take this call.
		enemies[ID].GetComponent<Animator>().Play("Furi_Transition");
	}

	public void EnemyShake(int ID) {
		enemies[ID].GetComponent<Animator>().Play(GameInformation.instance.GetEnemy(ID).GetShakeAnim());
	}
	public void EnemyStopShake(int ID) {
		// Shaking ends by playing "Idle", so every enemy Animator needs a state with that name.
		enemies[ID].GetComponent<Animator>().Play("Idle");
	}

	/// <summary>
	/// Cycles the floor image on each step or turn. floorSprite persists between calls, so each
	/// branch depends on the value left by the previous facing.
	/// </summary>
	public void MovementStuff() { //Moving, or moving between faced directions, triggers the following function, which handles the cycling of the floor sprites.
		Sprite[] floors = GameInformation.instance.GetSpriteset_Floors(); //We're getting the floor spriteset image array from the map's stored info.

		if (GameInformation.instance.GetCurrentMap().tileset == 0) { //Each tileset calls this function differently. Just replicate the code for a new tileset.
			if (renderDir == Movement.Direction.North || renderDir == Movement.Direction.South) { //We also check to see if a turn has just occured, simply if the 'renderDir' data is currently North or South.  The concept is the 'normal' floor direction comes before the turn.  Eg: At North Render, before moving, we want the scrolling floor to look at North, then scroll as we move.
				// For tileset 0 at map x == 2, facing North or South pins special frames 13 and
				// 12. The next plain step increments past 2 and wraps back to 0.
				if (Movement.instance.getX() == 2 && renderDir == Movement.Direction.North) {
					floorSprite = 13;
				} else if (Movement.instance.getX() == 2 && renderDir == Movement.Direction.South) {
					floorSprite = 12;
				} else {
					// North and South cycle frames 0, 1, 2.
					floorSprite++;
					if (floorSprite > 2)
						floorSprite = 0;
				}

				floor.sprite = floors[floorSprite];
			} else if (renderDir == Movement.Direction.East) {
				floorSprite++;

				// East cycles 3, 4, 5. A value left from the North/South frames, below 3 or above 5
				// such as 13, also goes to 3.
				if (floorSprite > 5 || floorSprite < 3)
					floorSprite = 3;

				floor.sprite = floors[floorSprite];
			} else if (renderDir == Movement.Direction.West) {
				// West picks the frame from map x instead of cycling. For example, x = 4 gives
				// frame 7, x = 8 gives 10, x = 12 gives 11, and x = 20 gives 0.
				int mapX = Movement.instance.getX();
				if (mapX > 17)
					floorSprite = 0;
				else if (mapX >= 9)
					floorSprite = 11;
				else if (mapX >= 7)
					floorSprite = 10;
				else
					floorSprite = mapX + 3;

				floor.sprite = floors[floorSprite];
			}
		} else if (GameInformation.instance.GetCurrentMap().tileset == 7) {
			if (renderDir == Movement.Direction.North || renderDir == Movement.Direction.South) {
				floorSprite++;
				if (floorSprite > 2)
					floorSprite = 0;

				floor.sprite = floors[floorSprite];
			} else if (renderDir == Movement.Direction.West) {
				int mapX = Movement.instance.getX();

				// For example, x = 3 gives frame 8. Any x above 5 stays on frame 10.
				if (mapX <= 5)
					floorSprite = 5 + mapX;
				else
					floorSprite = 10;

				floor.sprite = floors[floorSprite];
			} else if (renderDir == Movement.Direction.East) {
				floorSprite++;

				// The < 3 check catches a value left from the 0 to 2 North/South cycle, so the
				// first East step shows frame 3.
				if (floorSprite < 3)
					floorSprite = 3;
				if (floorSprite > 5)
					floorSprite = 3;

				floor.sprite = floors[floorSprite];
			}
		} else if (GameInformation.instance.GetCurrentMap().tileset == 8) {
			if (renderDir == Movement.Direction.North || renderDir == Movement.Direction.South) {
				floorSprite++;
				if (floorSprite > 2)
					floorSprite = 0;

				floor.sprite = floors[floorSprite];
			} else if (renderDir == Movement.Direction.East) {
				floorSprite++;

				if (floorSprite > 5)
					floorSprite = 3;
				else if (floorSprite < 3)
					floorSprite = 3;

				floor.sprite = floors[floorSprite];
			} else if (renderDir == Movement.Direction.West) {
				floorSprite++;

				// West on tileset 8 cycles 6, 7, 8, and values from the other ranges snap to 6.
				if (floorSprite > 8)
					floorSprite = 6;
				else if (floorSprite < 6)
					floorSprite = 6;

				floor.sprite = floors[floorSprite];
			}

		} else { //If no effects are used for a floor (like Pastel's grass!), just play the floor animation regardless of North or West.
			// Other tilesets ignore facing and cycle frames 0 to 2, so their floor spriteset needs
			// at least 3 entries.
			floorSprite++;
			if (floorSprite > 2)
				floorSprite = 0;

			floor.sprite = floors[floorSprite];
		}
	}

	/// <summary>
	/// Only the GameObject is toggled, so the Animator's state is kept while the enemy is hidden.
	/// </summary>
	public void displayEncounter(int id, bool display) { //Toggles the GameObject a sprite is attached to _off or _on, based on the int 'id'.
		enemies[id].gameObject.SetActive(display);
	}

	/// <summary>
	/// This always returns the first child under enemySprites, whichever enemy is displayed.
	/// </summary>
	public Transform getEnemyPosition() { //The player is meant to look at an enemy in the center, so this centers around it.
		return enemies[0].gameObject.transform;
	}

	/// <summary>
	/// Draws every visible cell for the current position and facing. Offsets are relative to the
	/// player: x is sideways (-3 to 3) and y is forward, where -1 is the row just ahead and -4 the
	/// farthest. Each offset goes through rotatePointX/Y first, so the same slot layout works for
	/// all four facings.
	/// </summary>
	public void DisplayWalls() {
		//Here lies the "block" loop, which works by displaying data we've recorded earlier. The initial data point that starts everything is in the 'turning/animation' section of the 'Movement.cs /moveVoid' function, which feeds in a bunch of data points as to where it needs to display data.  So with the displaying function walkthrough, we're going to first display the blocks from render level determined by depth.  Depth 0 is closest to the player, roughly above and below the player.  Depth_1 is directly above or below the player, roughly 1 block away.  Depth3 is furthest away from the player, or 3 blocks away from the player.
		int npcIndex_0 = -1;
		int npcIndex_1 = -1;
		int npcIndex_2 = -1;
		//The following is a list of NPCs the player is facing.  This is determined by using 'RelativeToAbsoluteX/Y', which is in the 'Movement.cs' script.  A way of determining which Y point is on the map, based on how the camera is oriented.
		NPC npc_0 = GameInformation.instance.NPCAt(Movement.instance.RelativeToAbsoluteY(rotatePointY(-1, -1)), Movement.instance.RelativeToAbsoluteX(rotatePointX(-1, -1)));
		NPC npc_1 = GameInformation.instance.NPCAt(Movement.instance.RelativeToAbsoluteY(rotatePointY(0, -1)), Movement.instance.RelativeToAbsoluteX(rotatePointX(0, -1)));
		NPC npc_2 = GameInformation.instance.NPCAt(Movement.instance.RelativeToAbsoluteY(rotatePointY(1, -1)), Movement.instance.RelativeToAbsoluteX(rotatePointX(1, -1)));

		//Here we're getting the index from the NPC to determine which animation to play
		if (npc_0 != null) { npcIndex_0 = npc_0.GetIndex(); }
		if (npc_1 != null) { npcIndex_1 = npc_1.GetIndex(); }
		if (npc_2 != null) { npcIndex_2 = npc_2.GetIndex(); }
		//In this function, they're all x at 1 because they rotate around the x point.
		depth_0_render(0, 0, Movement.instance.isBlockAtPointRelative(rotatePointX(-1, -1), rotatePointY(-1, -1)), npcIndex_0);
		depth_0_render(1, 0, Movement.instance.isBlockAtPointRelative(rotatePointX(0, -1), rotatePointY(0, -1)), npcIndex_1); //The 'render' function is necessary because each integer stores a different value for a block, so we need to call a different function for each objectID.
		depth_0_render(2, 0, Movement.instance.isBlockAtPointRelative(rotatePointX(1, -1), rotatePointY(1, -1)), npcIndex_2);

		// Slots 0 to 4 of depth_1 are the front faces of the row at y = -2. Slots 5 to 8 are side
		// faces of cells at y = -1: texture 4 for the inner pair and 6 for the outer pair.
		depth_1_render(0, 1, Movement.instance.isBlockAtPointRelative(rotatePointX(-2, -2), rotatePointY(-2, -2)));
		depth_1_render(1, 1, Movement.instance.isBlockAtPointRelative(rotatePointX(-1, -2), rotatePointY(-1, -2)));
		depth_1_render(2, 1, Movement.instance.isBlockAtPointRelative(rotatePointX(0, -2), rotatePointY(0, -2)));
		depth_1_render(3, 1, Movement.instance.isBlockAtPointRelative(rotatePointX(1, -2), rotatePointY(1, -2)));
		depth_1_render(4, 1, Movement.instance.isBlockAtPointRelative(rotatePointX(2, -2), rotatePointY(2, -2)));
		 			 depth_1_render(5, 6, Movement.instance.isBlockAtPointRelative(rotatePointX(-2, -1), rotatePointY(-2, -1)));
		// This is the same map cell as depth_0 slot 0. It is drawn again here as a side face, so
		// one cell can fill two sprite holders.
		depth_1_render(6, 4, Movement.instance.isBlockAtPointRelative(rotatePointX(-1, -1), rotatePointY(-1, -1)));
		depth_1_render(7, 4, Movement.instance.isBlockAtPointRelative(rotatePointX(1, -1), rotatePointY(1, -1)));
		 			 depth_1_render(8, 6, Movement.instance.isBlockAtPointRelative(rotatePointX(2, -1), rotatePointY(2, -1)));
		//Every single depth level is the result of a combination of rotatePoint functions
		depth_2_render(0, 2, Movement.instance.isBlockAtPointRelative(rotatePointX(-3, -3), rotatePointY(-3, -3)));
		depth_2_render(1, 2, Movement.instance.isBlockAtPointRelative(rotatePointX(-2, -3), rotatePointY(-2, -3)));
		depth_2_render(2, 2, Movement.instance.isBlockAtPointRelative(rotatePointX(-1, -3), rotatePointY(-1, -3)));
		depth_2_render(3, 2, Movement.instance.isBlockAtPointRelative(rotatePointX(0, -3), rotatePointY(0, -3)));
		depth_2_render(4, 2, Movement.instance.isBlockAtPointRelative(rotatePointX(1, -3), rotatePointY(1, -3)));
		depth_2_render(5, 2, Movement.instance.isBlockAtPointRelative(rotatePointX(2, -3), rotatePointY(2, -3)));
		depth_2_render(6, 2, Movement.instance.isBlockAtPointRelative(rotatePointX(3, -3), rotatePointY(3, -3)));
		 			 depth_2_render(7, 8, Movement.instance.isBlockAtPointRelative(rotatePointX(-3, -2), rotatePointY(-3, -2)));
		depth_2_render(8, 7, Movement.instance.isBlockAtPointRelative(rotatePointX(-2, -2), rotatePointY(-2, -2)));
		depth_2_render(9, 5, Movement.instance.isBlockAtPointRelative(rotatePointX(-1, -2), rotatePointY(-1, -2)));
		depth_2_render(10, 5, Movement.instance.isBlockAtPointRelative(rotatePointX(1, -2), rotatePointY(1, -2)));
		depth_2_render(11, 7, Movement.instance.isBlockAtPointRelative(rotatePointX(2, -2), rotatePointY(2, -2)));
		 			 depth_2_render(12, 8, Movement.instance.isBlockAtPointRelative(rotatePointX(3, -2), rotatePointY(3, -2)));

		// depth_3 covers fronts at y = -4 (slots 0 to 6) and sides at y = -3 (slots 7 to 12),
		// using textures 10, 11 and 12 from the inside out.
		depth_3_render(0, 3, Movement.instance.isBlockAtPointRelative(rotatePointX(-3, -4), rotatePointY(-3, -4)));
		depth_3_render(1, 3, Movement.instance.isBlockAtPointRelative(rotatePointX(-2, -4), rotatePointY(-2, -4)));
		depth_3_render(2, 3, Movement.instance.isBlockAtPointRelative(rotatePointX(-1, -4), rotatePointY(-1, -4)));
		depth_3_render(3, 3, Movement.instance.isBlockAtPointRelative(rotatePointX(0, -4), rotatePointY(0, -4)));
		depth_3_render(4, 3, Movement.instance.isBlockAtPointRelative(rotatePointX(1, -4), rotatePointY(1, -4)));
		depth_3_render(5, 3, Movement.instance.isBlockAtPointRelative(rotatePointX(2, -4), rotatePointY(2, -4)));
		depth_3_render(6, 3, Movement.instance.isBlockAtPointRelative(rotatePointX(3, -4), rotatePointY(3, -4)));
		 			depth_3_render(7, 12, Movement.instance.isBlockAtPointRelative(rotatePointX(-3, -3), rotatePointY(-3, -3)));
		depth_3_render(8, 11, Movement.instance.isBlockAtPointRelative(rotatePointX(-2, -3), rotatePointY(-2, -3)));
		depth_3_render(9, 10, Movement.instance.isBlockAtPointRelative(rotatePointX(-1, -3), rotatePointY(-1, -3)));
		depth_3_render(10, 10, Movement.instance.isBlockAtPointRelative(rotatePointX(1, -3), rotatePointY(1, -3)));
		depth_3_render(11, 11, Movement.instance.isBlockAtPointRelative(rotatePointX(2, -3), rotatePointY(2, -3)));
		 			depth_3_render(12, 12, Movement.instance.isBlockAtPointRelative(rotatePointX(3, -3), rotatePointY(3, -3)));
	}

	/// <summary>
	/// Slot 1 of depth_0 is the base plane of the cell directly ahead, at (0, -1) after rotation.
	/// </summary>
	public SpriteRenderer GetFrontBlock() //Used by Movement, to check for when a stat block moves into the sprite range of the player
    {
		return depth_0_spriteholder[1];
    }

	/// <summary>
	/// Slots 0 to 2 are the base planes. Special (non-wall) blocks are drawn on the overlay at
	/// object_index + 3 instead, and the base is hidden.
	/// </summary>
	void depth_0_render(int object_index, int texture_index, Movement.BlockType block, int npcIndex) { //Activates the block on the scene (hierarchy), selects the texture through matching the Block ID to its texture.
		// The sprite is cleared first so a cell that matches no branch shows nothing rather than
		// the previous frame's sprite. The deeper render functions do not do this, so they keep
		// whatever sprite was last assigned.
		depth_0_spriteholder[object_index].sprite = null;

		if (block == Movement.BlockType.Empty)
			depth_0_spriteholder[object_index].gameObject.SetActive(false);
		else
			depth_0_spriteholder[object_index].gameObject.SetActive(true);

		//In this case, 'special_blocks' are non-walls, like doors, signs, spawn thingies, NPCS, and such. Basically, nonmoving objects, and some walls.
		if (block == Movement.BlockType.Pit ||
			block == Movement.BlockType.Sign ||
			block == Movement.BlockType.BlankSign ||
			block == Movement.BlockType.Bush ||
			block == Movement.BlockType.Polish ||
			block == Movement.BlockType.NPC ||
			block == Movement.BlockType.HeartContainer ||
			block == Movement.BlockType.HeartPiece ||
			block == Movement.BlockType.Snowball ||
			block == Movement.BlockType.TwoSnowball)
		{
			depth_0_spriteholder[object_index].gameObject.SetActive(false); //First closes off the current block as 'displayable,' resetting some stored information above.
			// After this shift, object_index points at the overlay. The wall branches further down
			// only match non-special blocks, so they never see the shifted index.
			object_index += 3; //There's three different 'special_block' layers (that the user can see, anyways) in the depth_0, these have specific indexes (3, 4, and 5) assigned.  +3 is for the very first layer.

			int tileset = GameInformation.instance.GetCurrentMap().tileset; //For some spritesets, a different sprite is assigned if one of these special blocks are called.

			if (object_index < depth_0_spriteholder.Length) {
				if (block == Movement.BlockType.Sign && tileset != 5 && tileset!=9) { //Normal sign!
					// The Animator is disabled on static sprites so it cannot overwrite the sprite
					// set on the next line.
					depth_0_spriteholder[object_index].GetComponent<Animator>().enabled = false;
					depth_0_spriteholder[object_index].sprite = signs[3];

				} else if (block == Movement.BlockType.Sign) { //Space and Swamp levels use an animated sign.
					depth_0_spriteholder[object_index].GetComponent<Animator>().enabled = true;
					depth_0_spriteholder[object_index].gameObject.SetActive(true);
					if (tileset == 5)
					{
						// The IsName check keeps an animation that is already playing from
						// restarting on every redraw. Movement would otherwise reset it to frame 0
						// at each step.
						if (!depth_0_spriteholder[object_index].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("SpaceSign"))
						{
							// Play with layer -1 and time 0 restarts the state from its start.
							// Update(0) applies the first frame right away, so one frame of the
							// old image is not shown.
							depth_0_spriteholder[object_index].GetComponent<Animator>().Play("SpaceSign", -1, 0);
							depth_0_spriteholder[object_index].GetComponent<Animator>().Update(0);
						}
						
					}
					if (tileset == 9)
					{
						if (!depth_0_spriteholder[object_index].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Tablet"))
						{
							depth_0_spriteholder[object_index].GetComponent<Animator>().Play("Tablet", -1, 0);
							depth_0_spriteholder[object_index].GetComponent<Animator>().Update(0);
						}
					}
				    // The sprite is still assigned when animated; the Animator replaces it once it
				    // runs.
				    depth_0_spriteholder[object_index].sprite = signs[3];
  				} else if (block == Movement.BlockType.BlankSign && GameInformation.instance.GetCurrentMap().tileset != 5 && GameInformation.instance.GetCurrentMap().tileset != 9)
                {
					depth_0_spriteholder[object_index].GetComponent<Animator>().enabled = false;
					depth_0_spriteholder[object_index].sprite = blanksigns[3];
				}
				else if (block == Movement.BlockType.BlankSign )
                {
					depth_0_spriteholder[object_index].GetComponent<Animator>().enabled = true;
					depth_0_spriteholder[object_index].gameObject.SetActive(true);
					if (tileset == 5)
					{
						if (!depth_0_spriteholder[object_index].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("SpaceSignBlank"))
						{
							depth_0_spriteholder[object_index].GetComponent<Animator>().Play("SpaceSignBlank", -1, 0);
							depth_0_spriteholder[object_index].GetComponent<Animator>().Update(0);
						}

					}
					if (tileset == 9)
					{
						if (!depth_0_spriteholder[object_index].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("TabletBlank"))
						{
							depth_0_spriteholder[object_index].GetComponent<Animator>().Play("TabletBlank", -1, 0);
							depth_0_spriteholder[object_index].GetComponent<Animator>().Update(0);
						}
					}

					depth_0_spriteholder[object_index].sprite = blanksigns[3];
				}

				if (block == Movement.BlockType.Pit) {
					depth_0_spriteholder[object_index].GetComponent<Animator>().enabled = false;
					depth_0_spriteholder[object_index].sprite = pits[3];
				} else if (block == Movement.BlockType.NPC) { //NPCs are special because they have 3 animated states to them (look, blink, recoil). So uniquely, we're using an Animator component to play them.
				    // The sprite is cleared so only the Animator supplies the NPC image.
				    depth_0_spriteholder[object_index].sprite = null;
					depth_0_spriteholder[object_index].GetComponent<Animator>().enabled = true;
					depth_0_spriteholder[object_index].gameObject.SetActive(true);

					// An npcIndex of -1 means NPCAt found no NPC at this cell. In that case no
					// "NPC-1" state is requested and the overlay shows whatever the Animator
					// already has.
					if (!depth_0_spriteholder[object_index].GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("NPC"+npcIndex)&& npcIndex != -1)
					{
						depth_0_spriteholder[object_index].GetComponent<Animator>().Play("NPC" + npcIndex, -1, 0);
						depth_0_spriteholder[object_index].GetComponent<Animator>().Update(0);
					}
				} else if (block == Movement.BlockType.HeartContainer) {
					depth_0_spriteholder[object_index].GetComponent<Animator>().enabled = false;
					depth_0_spriteholder[object_index].sprite = hearts[3];
				} else if (block == Movement.BlockType.Snowball) {
					depth_0_spriteholder[object_index].GetComponent<Animator>().enabled = false;
					depth_0_spriteholder[object_index].sprite = snowballs[3];
				} else if (block == Movement.BlockType.TwoSnowball) {
					depth_0_spriteholder[object_index].GetComponent<Animator>().enabled = false;
					depth_0_spriteholder[object_index].sprite = twosnowballs[3];
				} else if (block == Movement.BlockType.HeartPiece) {
					depth_0_spriteholder[object_index].GetComponent<Animator>().enabled = false;
					depth_0_spriteholder[object_index].sprite = heartpieces[3];
				} else if (block == Movement.BlockType.Bush) {
					depth_0_spriteholder[object_index].GetComponent<Animator>().enabled = false;
					depth_0_spriteholder[object_index].sprite = bushes[3];
				} else if (block == Movement.BlockType.Polish) {
					depth_0_spriteholder[object_index].GetComponent<Animator>().enabled = false;
					depth_0_spriteholder[object_index].sprite = polish[3];
				}

				depth_0_spriteholder[object_index].gameObject.SetActive(true);
			}
		} else { //When the block is not a special_block, the special_block layer at +3 is turned off.
			// The length guards here and above mean a holder array without overlay slots simply
			// skips overlays instead of throwing.
			if ((object_index + 3) < depth_0_spriteholder.Length)
				depth_0_spriteholder[object_index + 3].gameObject.SetActive(false);
		}

		// A texture_index beyond the spriteset's length is skipped. For depth_0 this leaves the
		// cell with a null sprite.
		if (block == Movement.BlockType.Block && walls.Length > texture_index) { //At this point, we're now out of the special_blocks and drawing walls now.
			depth_0_spriteholder[object_index].sprite = walls[texture_index];
		}
		else if (block == Movement.BlockType.Door && doors.Length > texture_index) {
			depth_0_spriteholder[object_index].sprite = doors[texture_index];
		} else if (block == Movement.BlockType.LockedDoor && locks.Length > texture_index) {
		 	depth_0_spriteholder[object_index].sprite = locks[texture_index];
		} else if (block == Movement.BlockType.Exit && exits.Length > texture_index) {
		 	depth_0_spriteholder[object_index].sprite = exits[texture_index];
		} else if (block == Movement.BlockType.Entrance && entrances.Length > texture_index) {
		 	depth_0_spriteholder[object_index].sprite = entrances[texture_index];

			// For tileset 7, entrances are drawn with no sprite even though the holder stays
			// active.
			if (GameInformation.instance.GetCurrentMap().tileset == 7)
				depth_0_spriteholder[object_index].sprite = null;
		} else if (block == Movement.BlockType.ToggleOn && toggles_on.Length > texture_index) {
			depth_0_spriteholder[object_index].sprite = toggles_on[texture_index];
		} else if (block == Movement.BlockType.ToggleOff && toggles_off.Length > texture_index) {
			depth_0_spriteholder[object_index].sprite = toggles_off[texture_index];
		}
	}

	/// <summary>
	/// Base slots are 0 to 8, and special overlays sit at object_index + 9. Special spritesets are
	/// indexed from 3 (nearest) down to 0 (farthest), so each special spriteset needs at least 4
	/// entries.
	/// </summary>
	void depth_1_render(int object_index, int texture_index, Movement.BlockType block) { //Note: In this script, depth1 is the second closest depth group, after depth0

		if (block == Movement.BlockType.Empty)
			depth_1_spriteholder[object_index].gameObject.SetActive(false);
		else
			depth_1_spriteholder[object_index].gameObject.SetActive(true);
		
		if (block == Movement.BlockType.Pit ||
			block == Movement.BlockType.Sign ||
			block == Movement.BlockType.BlankSign ||
			block == Movement.BlockType.Bush ||
			block == Movement.BlockType.Polish ||
			block == Movement.BlockType.NPC ||
			block == Movement.BlockType.HeartContainer ||
			block == Movement.BlockType.HeartPiece ||
			block == Movement.BlockType.Snowball ||
			block == Movement.BlockType.TwoSnowball)
		{
			depth_1_spriteholder[object_index].gameObject.SetActive(false);
			// Example: slot 2 (the centre front) uses overlay 11.
			object_index += 9; //Now +9, because the first specialblock +3 object index would be a nonwall block in the depth_1 level, and if the game needs this level, we don't want to mess that up.

			if (object_index < depth_1_spriteholder.Length)
			{
				if (block == Movement.BlockType.Sign)
				{
					depth_1_spriteholder[object_index].sprite = signs[2];
				}
				else if (block == Movement.BlockType.BlankSign)
				{
					depth_1_spriteholder[object_index].sprite = blanksigns[2];
				}
				else if (block == Movement.BlockType.Pit)
				{
					depth_1_spriteholder[object_index].sprite = pits[2];
				}
				else if (block == Movement.BlockType.NPC)
				{
					depth_1_spriteholder[object_index].sprite = npcs[2];
				}
				else if (block == Movement.BlockType.HeartContainer)
				{
					depth_1_spriteholder[object_index].sprite = hearts[2];
				}
				else if (block == Movement.BlockType.Snowball)
				{
					depth_1_spriteholder[object_index].sprite = snowballs[2];
				}
				else if (block == Movement.BlockType.TwoSnowball)
				{
					depth_1_spriteholder[object_index].sprite = twosnowballs[2];
				}
				else if (block == Movement.BlockType.HeartPiece)
				{
					depth_1_spriteholder[object_index].sprite = heartpieces[2];
				}
				else if (block == Movement.BlockType.Bush)
				{
					depth_1_spriteholder[object_index].sprite = bushes[2];
				}
				else if (block == Movement.BlockType.Polish)
				{
					depth_1_spriteholder[object_index].sprite = polish[2];
				}

				depth_1_spriteholder[object_index].gameObject.SetActive(true);
			}
		}
		else
		{
			if ((object_index + 9) < depth_1_spriteholder.Length)
				depth_1_spriteholder[object_index + 9].gameObject.SetActive(false);
		}
		
		if (block == Movement.BlockType.Block && walls.Length > texture_index) {
			depth_1_spriteholder[object_index].sprite = walls[texture_index];
		} else if (block == Movement.BlockType.Door && doors.Length > texture_index) {
		 	depth_1_spriteholder[object_index].sprite = doors[texture_index];
		} else if (block == Movement.BlockType.LockedDoor && locks.Length > texture_index) {
		 	depth_1_spriteholder[object_index].sprite = locks[texture_index];
		} else if (block == Movement.BlockType.Exit && exits.Length > texture_index) {
		 	depth_1_spriteholder[object_index].sprite = exits[texture_index];
		} else if (block == Movement.BlockType.Entrance && entrances.Length > texture_index) {
		 	depth_1_spriteholder[object_index].sprite = entrances[texture_index];

			if (GameInformation.instance.GetCurrentMap().tileset == 7)
				depth_1_spriteholder[object_index].sprite = null;
		} else if (block == Movement.BlockType.ToggleOn && toggles_on.Length > texture_index) {
			depth_1_spriteholder[object_index].sprite = toggles_on[texture_index];
		} else if (block == Movement.BlockType.ToggleOff && toggles_off.Length > texture_index) {
			depth_1_spriteholder[object_index].sprite = toggles_off[texture_index];
		}
	}
	void depth_2_render(int object_index, int texture_index, Movement.BlockType block) {

		// At depth 2 and 3 a Pit hides the base plane before the special branch runs. The pit is
		// then shown only on the overlay.
		if (block == Movement.BlockType.Empty || block == Movement.BlockType.Pit)
			depth_2_spriteholder[object_index].gameObject.SetActive(false);
		else
			depth_2_spriteholder[object_index].gameObject.SetActive(true);

		if (block == Movement.BlockType.Pit ||
			block == Movement.BlockType.Sign ||
			block == Movement.BlockType.BlankSign ||
			block == Movement.BlockType.Bush ||
			block == Movement.BlockType.Polish ||
			block == Movement.BlockType.NPC ||
			block == Movement.BlockType.HeartContainer ||
			block == Movement.BlockType.HeartPiece ||
			block == Movement.BlockType.Snowball ||
			block == Movement.BlockType.TwoSnowball)
		{
			depth_2_spriteholder[object_index].gameObject.SetActive(false);
			// The overlay offset equals the 13 base slots of this depth, so slot 12 maps to
			// overlay 25.
			object_index += 13;

			if (object_index < depth_2_spriteholder.Length)
			{
				if (block == Movement.BlockType.Sign)
				{
					depth_2_spriteholder[object_index].sprite = signs[1];
				}
				else if (block == Movement.BlockType.BlankSign)
				{
					depth_2_spriteholder[object_index].sprite = blanksigns[1];
				}
				else if (block == Movement.BlockType.Pit)
				{
					depth_2_spriteholder[object_index].sprite = pits[1];
				}
				else if (block == Movement.BlockType.NPC)
				{
					depth_2_spriteholder[object_index].sprite = npcs[1];
				}
				else if (block == Movement.BlockType.HeartContainer)
				{
					depth_2_spriteholder[object_index].sprite = hearts[1];
				}
				else if (block == Movement.BlockType.Snowball)
				{
					depth_2_spriteholder[object_index].sprite = snowballs[1];
				}
				else if (block == Movement.BlockType.TwoSnowball)
				{
					depth_2_spriteholder[object_index].sprite = twosnowballs[1];
				}
				else if (block == Movement.BlockType.HeartPiece)
				{
					depth_2_spriteholder[object_index].sprite = heartpieces[1];
				}
				else if (block == Movement.BlockType.Bush)
				{
					depth_2_spriteholder[object_index].sprite = bushes[1];
				}
				else if (block == Movement.BlockType.Polish)
				{
					depth_2_spriteholder[object_index].sprite = polish[1];
				}

				depth_2_spriteholder[object_index].gameObject.SetActive(true);
			}
		}
		else
		{
			if ((object_index + 13) < depth_2_spriteholder.Length)
				depth_2_spriteholder[object_index + 13].gameObject.SetActive(false);
		}

		if (block == Movement.BlockType.Block && walls.Length > texture_index) {
			depth_2_spriteholder[object_index].sprite = walls[texture_index];
		} else if (block == Movement.BlockType.Door && doors.Length > texture_index) {
		 	depth_2_spriteholder[object_index].sprite = doors[texture_index];
		} else if (block == Movement.BlockType.LockedDoor && locks.Length > texture_index) {
		 	depth_2_spriteholder[object_index].sprite = locks[texture_index];
		} else if (block == Movement.BlockType.Exit && exits.Length > texture_index) {
		 	depth_2_spriteholder[object_index].sprite = exits[texture_index];
		} else if (block == Movement.BlockType.Entrance && entrances.Length > texture_index) {
		 	depth_2_spriteholder[object_index].sprite = entrances[texture_index];

			if (GameInformation.instance.GetCurrentMap().tileset == 7)
				depth_2_spriteholder[object_index].sprite = null;
		} else if (block == Movement.BlockType.ToggleOn && toggles_on.Length > texture_index) {
			depth_2_spriteholder[object_index].sprite = toggles_on[texture_index];
		} else if (block == Movement.BlockType.ToggleOff && toggles_off.Length > texture_index) {
			depth_2_spriteholder[object_index].sprite = toggles_off[texture_index];
		}
	}
	void depth_3_render(int object_index, int texture_index, Movement.BlockType block) {

		if (block == Movement.BlockType.Empty || block == Movement.BlockType.Pit)
			depth_3_spriteholder[object_index].gameObject.SetActive(false);
		else
			depth_3_spriteholder[object_index].gameObject.SetActive(true);

		if (block == Movement.BlockType.Pit ||
			block == Movement.BlockType.Sign ||
			block == Movement.BlockType.BlankSign ||
			block == Movement.BlockType.Bush ||
			block == Movement.BlockType.Polish ||
			block == Movement.BlockType.NPC ||
			block == Movement.BlockType.HeartContainer ||
			block == Movement.BlockType.HeartPiece ||
			block == Movement.BlockType.Snowball ||
			block == Movement.BlockType.TwoSnowball)
		{
			depth_3_spriteholder[object_index].gameObject.SetActive(false);
			// Same offset as depth_2: the overlays follow the 13 base slots.
			object_index += 13;

			if (object_index < depth_3_spriteholder.Length)
			{
				if (block == Movement.BlockType.Sign)
				{
					depth_3_spriteholder[object_index].sprite = signs[0];
				}
				else if (block == Movement.BlockType.BlankSign)
				{
					depth_3_spriteholder[object_index].sprite = blanksigns[0];
				}
				else if (block == Movement.BlockType.Pit)
				{
					depth_3_spriteholder[object_index].sprite = pits[0];
				}
				else if (block == Movement.BlockType.NPC)
				{
					depth_3_spriteholder[object_index].sprite = npcs[0];
				}
				else if (block == Movement.BlockType.HeartContainer)
				{
					depth_3_spriteholder[object_index].sprite = hearts[0];
				}
				else if (block == Movement.BlockType.Snowball)
				{
					depth_3_spriteholder[object_index].sprite = snowballs[0];
				}
				else if (block == Movement.BlockType.TwoSnowball)
				{
					depth_3_spriteholder[object_index].sprite = twosnowballs[0];
				}
				else if (block == Movement.BlockType.HeartPiece)
				{
					depth_3_spriteholder[object_index].sprite = heartpieces[0];
				}
				else if (block == Movement.BlockType.Bush)
				{
					depth_3_spriteholder[object_index].sprite = bushes[0];
				}
				else if (block == Movement.BlockType.Polish)
				{
					depth_3_spriteholder[object_index].sprite = polish[0];
				}

				depth_3_spriteholder[object_index].gameObject.SetActive(true);
			}
		}
		else
		{
			if ((object_index + 13) < depth_3_spriteholder.Length)
				depth_3_spriteholder[object_index + 13].gameObject.SetActive(false);
		}

		if (block == Movement.BlockType.Block && walls.Length > texture_index) {
			depth_3_spriteholder[object_index].sprite = walls[texture_index];
		} else if (block == Movement.BlockType.Door && doors.Length > texture_index) {
		 	depth_3_spriteholder[object_index].sprite = doors[texture_index];
		} else if (block == Movement.BlockType.LockedDoor && locks.Length > texture_index) {
		 	depth_3_spriteholder[object_index].sprite = locks[texture_index];
		} else if (block == Movement.BlockType.Exit && exits.Length > texture_index) {
		 	depth_3_spriteholder[object_index].sprite = exits[texture_index];
		} else if (block == Movement.BlockType.Entrance && entrances.Length > texture_index) {
		 	depth_3_spriteholder[object_index].sprite = entrances[texture_index];

			if (GameInformation.instance.GetCurrentMap().tileset == 7)
				depth_3_spriteholder[object_index].sprite = null;
		} else if (block == Movement.BlockType.ToggleOn && toggles_on.Length > texture_index) {
			depth_3_spriteholder[object_index].sprite = toggles_on[texture_index];
		} else if (block == Movement.BlockType.ToggleOff && toggles_off.Length > texture_index) {
			depth_3_spriteholder[object_index].sprite = toggles_off[texture_index];
		}
	}
	/// <summary>
	/// Rotates a view-relative offset into map-relative axes by the facing angle. For example, (0,
	/// -1) stays (0, -1) facing North. Facing East it becomes (1, 0), because X = -y and Y = x.
	/// Facing South it becomes (0, 1), and facing West (-1, 0).
	/// </summary>
	int rotatePointX(int x, int y) { //Math calculation to orient camera point to N/S/E/W.
		// Any renderDir other than the four listed keeps angle 0 and behaves like North.
		float angle = 0;
		if (renderDir == Movement.Direction.North) {
			angle = 0;
		}
		if (renderDir == Movement.Direction.East) {
			angle = 90;
		}
		if (renderDir == Movement.Direction.South) {
			angle = 180;
		}
		if (renderDir == Movement.Direction.West) {
			angle = 270;
		}

		angle *= Mathf.Deg2Rad;

		// Cos and Sin of 90 and 270 degrees are not exactly 0 in float arithmetic, so rounding is
		// needed. Without it, a small error would truncate to the wrong grid cell.
		int rotatedX = Mathf.RoundToInt(x * Mathf.Cos(angle) - y * Mathf.Sin(angle));

		return rotatedX;
	}

	/// <summary>
	/// This is the Y half of the same rotation: Y = x*sin + y*cos. It must use the same angle as
	/// rotatePointX, or X and Y would come from different facings.
	/// </summary>
	int rotatePointY(int x, int y) {
		float angle = 0;
		if (renderDir == Movement.Direction.North) {
			angle = 0;
		}
		if (renderDir == Movement.Direction.East) {
			angle = 90;
		}
		if (renderDir == Movement.Direction.South) {
			angle = 180;
		}
		if (renderDir == Movement.Direction.West) {
			angle = 270;
		}

		angle *= Mathf.Deg2Rad;

		int rotatedY = Mathf.RoundToInt(x * Mathf.Sin(angle) + y * Mathf.Cos(angle));

		return rotatedY;
	}
}
