/*
 * Sizes this element to its parent's rect every frame, so the delayed call from Start repeats what
 * Update already does.
 */
using UnityEngine;

public class ImageScaler : MonoBehaviour
{
    [SerializeField] private RectTransform parentRectTransform;
    [SerializeField] private RectTransform rectTransform;

    // Start is called before the first frame update
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        Invoke("SetImageSize", 1.5f);
    }

    private void SetImageSize() {
        float newHeight = parentRectTransform.rect.height;
        float newWidth = parentRectTransform.rect.width;

        // sizeDelta equals the actual size only when this element's anchors meet at one point.
        rectTransform.sizeDelta = new Vector2(newWidth, newHeight);
    }
    private void Update()
    {
        SetImageSize();
    }
}
