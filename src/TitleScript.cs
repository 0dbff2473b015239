using UnityEngine;

public class TitleScript : MonoBehaviour
{
    public static TitleScript instance = null;
    public bool onOptions;
    private bool clicked;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public bool IsClicked() {
        return clicked;
    }

    public void zoom() {
        clicked = true;
    }
}
