using UnityEngine;

public class KeyboardSelection : MonoBehaviour
{
    private bool typable = true;

    public void SetTypable(bool typable) {
        this.typable = typable;
    }

    public void ResetText() { }
}
