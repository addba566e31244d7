/*
 * Pressing Escape flips fullscreen, then applies a 650 by 1080 resolution in whichever mode is now
 * active.
 */
using UnityEngine;
public class KeyboardControl : MonoBehaviour
{
    void Update()
    {
        // Toggles fullscreen with ESC.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ResetResolution();
        }

    }

    void ResetResolution()
    {
        Screen.fullScreen = !Screen.fullScreen;
        Screen.SetResolution(650, 1080, Screen.fullScreen);
    }
}
