using UnityEngine;

/// <summary>
/// Shakes the camera through its Animator, only while the Screenshake option is on.
/// </summary>
public class Screenshake : MonoBehaviour
{
    public void Shake() {
        PlayShake("Shake");
    }

    public void SmallShake() {
        PlayShake("SmallShake");
    }

    public void BigShake() {
        PlayShake("BigShake");
    }

    void PlayShake(string anim) {
        if (CrossSceneInformation.GetScreenshake() == CrossSceneInformation.Screenshake.On) {
            GetComponent<Animator>().Play(anim, -1, 0);
        }
    }
}
