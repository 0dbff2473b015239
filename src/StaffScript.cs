using UnityEngine;

/// <summary>
/// Furi's staff. GameInformation shows and hides its GameObject; its clip calls these events.
/// </summary>
public class StaffScript : MonoBehaviour
{
    public void staffwoosh1() {
        GameInformation.instance.staffwoosh1();
    }

    public void staffwoosh2() {
        GameInformation.instance.staffwoosh2();
    }
}
