/*
 * Adds play time, then loads the Finale scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FadeAnimationEvent : MonoBehaviour
{
    public void Ending() {
        GameInformation.instance.AddPlayTime();
        SceneManager.LoadScene("Finale");
    }
}
