using UnityEngine;

public class KeyboardController : MonoBehaviour
{
    public static KeyboardController instance = null;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void ChangeContext() { }
}
