/*
 * Splits the canvas height between the gallery and story panels, using the scrollbar on this
 * object. The gallery gets a fixed 540 + 60 plus the scrollbar's fraction of this object's own
 * height. The story panel takes what is left, minus the spacing. resizeWindows runs 0.1 s after
 * Start, and it is public so it can also be called from elsewhere.
 */
using UnityEngine;
using UnityEngine.UI;

public class GalleryAndStoryWindowResizer : MonoBehaviour
{
    [SerializeField] private RectTransform galleryPanel;
    [SerializeField] private RectTransform storyPanel;
    [SerializeField] private RectTransform canvasRect;
    [SerializeField] private RectTransform safeAreaRect;

    [Header("Widow Resizer Values")]
    [SerializeField] private Scrollbar resizerScrollbar;
    [SerializeField] private RectTransform resizerRect;
    [SerializeField] private float resizerHeight;
    [SerializeField] int spacing = 40;

    void Start()
    {
        resizerScrollbar = this.gameObject.GetComponent<Scrollbar>();
        resizerRect = this.gameObject.GetComponent<RectTransform>();
        resizerHeight = resizerRect.sizeDelta.y;
        // The method is found by its name string.
        Invoke("resizeWindows", 0.1f);
    }

    public void resizeWindows()
    {
        // Example: resizerHeight 200 and scrollbar value 0.5 give 540 + 100 + 60 = 700.
        float galleryHeight = 540 + (resizerHeight * resizerScrollbar.value) + 60;
        galleryPanel.sizeDelta = new Vector2(galleryPanel.sizeDelta.x, galleryHeight);

        // With a 1920-tall canvas and spacing 40: 1920 − 700 − 40 = 1180.
        float storyHeight = canvasRect.sizeDelta.y - galleryHeight - spacing;

        Vector2 storySize = new Vector2(storyPanel.sizeDelta.x, storyHeight);
        storyPanel.sizeDelta = storySize;

    }

}
