/*
 * Inspector-filled component that other code reads for an enemy's reaction, animation names,
 * sounds and flags. Its private phase counter starts at 0 and is raised by AdvancePhase. Phase 0
 * selects the first attack and miss sounds and, for furi enemies, the _1 animations. Any later
 * phase selects the second set.
 */
using UnityEngine;

/*
In Unity, use this script as a marker to find out info about an enemy.
*/

public class Enemy : MonoBehaviour
{
    public string kanaReaction = "Hurt";
    public string attackSpriteAnimation = "Enemy Attack";
    public string attackAnim = "Attack";
    public string renderAnim = string.Empty;

    public bool bonerattle;
    
    public bool inhales;
    public bool freezes;
    public bool swears;
    public bool spits;
    public bool glitches;

    public bool furi;
    public bool boss;
    public bool noshake;

    public bool needles;
    public bool snowman;

    public AudioClip enemyAttackSFX;
    public AudioClip enemyAttackSFX_phase2;

    public AudioClip enemyMissSFX;
    public AudioClip enemyMissSFX_phase2;

    private int phase;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Returns the GameObject's name, so renaming the object in the scene changes this value.
    /// </summary>
    public string GetName() {
        return this.gameObject.name;
    }
    public string GetReaction() {
        return kanaReaction;
    }

    public string GetAttackSpriteAnim() {
        return attackSpriteAnimation;
    }
    /// <summary>
    /// Only furi enemies use phase-based names; all others return attackAnim whatever the phase.
    /// </summary>
    public string GetAttackAnim() {
        if (furi) {
            if (phase == 0) {
                return "Attack_1";
            } else {
                return "Attack_2";
            }
        } else {
            return attackAnim;
        }
    }

    public string GetRenderAnim() {
        return renderAnim;
    }

    public string GetShakeAnim() {
        if (furi) {
            if (phase == 0) {
                return "Enemy_Shake_1";
            } else {
                return "Enemy_Shake_2";
            }
        } else {
            return "Enemy_Shake";
        }
    }

    public AudioClip GetEnemyAttackSFX() {
        if (phase == 0) {
            return enemyAttackSFX;
        } else {
            return enemyAttackSFX_phase2;
        }
    }

    public AudioClip GetEnemyMissSFX() {
        if (phase == 0) {
            return enemyMissSFX;
        } else {
            return enemyMissSFX_phase2;
        }
    }

    public int GetPhase() {
        return phase;
    }

    /// <summary>
    /// There is no upper bound; phases 2 and beyond act exactly like phase 1 in these getters.
    /// </summary>
    public void AdvancePhase() {
        phase ++;
    }
}
