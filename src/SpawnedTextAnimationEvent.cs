/*
 * Kill destroys this object; Finish_Spit sends its displayed text to InputManager.FinishSpit.
 */
using UnityEngine;
using TMPro;

public class SpawnedTextAnimationEvent : MonoBehaviour
{
    public void Kill() {
        Destroy(gameObject);
    }

    public void Finish_Spit() {
        InputManager.instance.FinishSpit(GetComponent<TextMeshProUGUI>().text);
    }
}
