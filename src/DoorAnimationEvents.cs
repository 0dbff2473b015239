using UnityEngine;

/// <summary>
/// Door and switch clips call these at set frames to hand control back to Movement.instance.
/// </summary>
public class DoorAnimationEvents : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void FinishDoor() {
        Movement.instance.FinishDoorAnim();
    }

    public void FinishLockedDoor() {
        Movement.instance.FinishLockedDoorAnim();
    }

    public void FinishSwitch() {
        Movement.instance.FinishSwitch();
    }

    public void FadeInstantly() {
        Movement.instance.FadeInstantly();
    }
}
