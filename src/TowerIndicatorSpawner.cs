using UnityEngine;

public class TowerIndicatorSpawner : MonoBehaviour
{
    public void ClickArrow(bool right) { }

    public void ClickNPC(int id) { }
}
