/*
 * Relays the end of a shake animation to InputManager.FinishEatingWord.
 */
using UnityEngine;

public class InputAnimationEvent : MonoBehaviour
{
    public void FinishShake() {
        InputManager.instance.FinishEatingWord();
    }
}
