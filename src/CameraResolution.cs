/*
 * Calls InputManager's ResizeWindowFix once whenever the screen size differs from the last size
 * seen.
 */
using UnityEngine;

public class CameraResolution : MonoBehaviour
{
    private int width;
    private int height;

    // Update is called once per frame
    void Update()
    {
        // Both fields start at 0, so the first frame triggers the fix.
        if (Screen.width != width || Screen.height != height) {
            width = Screen.width;
            height = Screen.height;
            WindowFix();
        }
    }

    private void WindowFix() {
        InputManager.instance.ResizeWindowFix();
    }
}
