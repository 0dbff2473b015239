using UnityEngine;

public class GameoverScript : MonoBehaviour
{
    public static GameoverScript instance = null;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void LoadAsDeath() { }
}
