/*
 * Moves a scrollbar toward 0 at autoScrollspeed per second while autoscroll is on. It clamps the
 * value at 0 and switches autoscroll off there.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollbarAutoMoveToBottom : MonoBehaviour
{
    private Scrollbar scrollbar;
    [SerializeField] private float autoScrollspeed = 1.0f;
    [SerializeField] private bool autoscrollEnabled;

    // Start is called before the first frame update
    void Start()
    {
        scrollbar = GetComponent<Scrollbar>();
        scrollbar.value = 0.0f;
    }
    // Update is called once per frame
    void Update()
    {
        if (autoscrollEnabled)
        {
            scrollbar.value -= autoScrollspeed * Time.deltaTime;
        }
        if (scrollbar.value <= 0.0f)
        {
            scrollbar.value = 0.0f;
            autoscrollEnabled = false;
        }

        // debugging
        if (Input.GetKeyDown(KeyCode.ScrollLock))
        {
            CheckIfScrollNeeded();
        }
    }
    /// <summary>
    /// Turns autoscroll on only when the bar is above 0. At speed 1, a value of 0.5 reaches 0 in
    /// about half a second.
    /// </summary>
    public void CheckIfScrollNeeded()
    {
        if (scrollbar.value > 0)
        {
            autoscrollEnabled = true;
        }
        else if (scrollbar.value <= 0)
        {
            autoscrollEnabled = false;
        }
    }
}
