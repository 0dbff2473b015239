using UnityEngine;

/// <summary>
/// Sits on the render camera, beside its Animator and FrostEffect.
/// </summary>
public class RenderCameraController : MonoBehaviour
{
    public static RenderCameraController instance = null;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void PlayPostAnimation(string anim) {
        GetComponent<Animator>().Play(anim, -1, 0);
    }
}
