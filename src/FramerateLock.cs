/*
 * Asks Unity for 60 frames per second when this starts.
 */
using UnityEngine;

public class FramerateLock : MonoBehaviour
{
    void Start()
    {
        Application.targetFrameRate = 60;
    }

}
