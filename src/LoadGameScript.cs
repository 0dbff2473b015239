using UnityEngine;

public class LoadGameScript : MonoBehaviour
{
    public bool pointeron = false;
}
