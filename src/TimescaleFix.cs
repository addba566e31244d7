using UnityEngine;

public class TimescaleFix : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // The time scale carries over between scene loads, so this resets it to normal speed.
        Time.timeScale = 1f;

    }

}
