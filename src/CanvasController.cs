/*
 * Sizes and places the gallery slider once, at Start, from the main canvas height. The slider
 * covers the band between the minGalleryHeight and maxGalleryHeight fractions of that height and
 * sits 50 units in from the canvas's right edge. Its value range matches that vertical span, and
 * the handle starts in the middle.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class CanvasController : MonoBehaviour
{
    [SerializeField] RectTransform gallerySliderRect;
    [SerializeField] RectTransform mainCanvasRect;
    [SerializeField] Slider gallerySlider;
    [SerializeField] float minGalleryHeight = 0.3f;
    [SerializeField] float maxGalleryHeight = 0.8f;

    [SerializeField] LayoutElement galleryPanelLayoutElement;

    // Start is called before the first frame update
    void Start()
    {
        SetGallerySliderSizeAndPosition();
    }

    void SetGallerySliderSizeAndPosition()
    {
        float mainCanvasMax = mainCanvasRect.rect.height;
        // Example: canvas height 1000 with 0.3 and 0.8 gives a slider 500 tall, placed 300 down.
        float gallerySliderSizeHeight = mainCanvasMax * (maxGalleryHeight - minGalleryHeight);
        float gallerySliderPositionY = mainCanvasMax * minGalleryHeight;
        float gallerySliderPositionX = mainCanvasRect.rect.xMax - 50;

        Vector2 gallerySliderSize = gallerySliderRect.sizeDelta;
        gallerySliderSize.y = gallerySliderSizeHeight;

        gallerySliderRect.sizeDelta = gallerySliderSize;

        // Y is negated so the slider is placed downward from its anchor.
        Vector2 gallerySliderPosition = new Vector2(gallerySliderPositionX, -gallerySliderPositionY);

        gallerySliderRect.anchoredPosition = gallerySliderPosition;

        // In the example, min is 300 and max is 800, so the starting value is 550, the midpoint.
        gallerySlider.minValue = -gallerySliderPosition.y;
        gallerySlider.maxValue = -gallerySliderPosition.y + gallerySliderSize.y; //can use gallerySliderSize.y from before
        gallerySlider.value = (gallerySlider.maxValue + gallerySlider.minValue) / 2;
    }


}
