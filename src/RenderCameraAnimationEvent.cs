using UnityEngine;

/// <summary>
/// Called at the end of render camera clips. Zoom goes to Movement; falling and glitch go to
/// InputManager.
/// </summary>
public class RenderCameraAnimationEvent : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void FinishCameraZoom() {
        Movement.instance.FinishZoom();
    }

    public void FinishFalling() {
        InputManager.instance.FinishFalling();
    }

    public void FinishGlitching() {
        InputManager.instance.FinishScramble();
    }
}
