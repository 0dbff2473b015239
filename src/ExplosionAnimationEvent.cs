/*
 * Stores allNPCsFound in CrossSceneInformation.dad, then starts InputManager's fade out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExplosionAnimationEvent : MonoBehaviour
{
    public void EndGame() {
        CrossSceneInformation.dad = GameInformation.instance.allNPCsFound();
        InputManager.instance.FadeOut();
    }
}
