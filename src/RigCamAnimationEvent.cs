using UnityEngine;

public class RigCamAnimationEvent : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// The cutscene starts only once the pan clip reaches this event.
    /// </summary>
    public void FinishPan() {
        InputManager.instance.ActuallyBeginCutscene();
    }
}
