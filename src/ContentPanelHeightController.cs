/*
 * Keeps the content panel's height in step with the elements added to it. Start seeds both the
 * running total and the high-water mark at twice the layout spacing. Each elementHeightAdd adds
 * the element's height plus one spacing and grows the panel. elementHeightRemove only lowers the
 * running total, so the panel never shrinks.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContentPanelHeightController : MonoBehaviour
{
    [SerializeField] private float maxHeight;
    [SerializeField] private float currentHeight;
    [SerializeField] private float verticalSpacing = 60f;

    [SerializeField] private RectTransform rectTransform;


    void Start()
    {
        rectTransform = this.gameObject.GetComponent<RectTransform>();
        // Replaces the serialized default. This needs a VerticalLayoutGroup on the same object.
        verticalSpacing = this.gameObject.GetComponent<VerticalLayoutGroup>().spacing; //sets verticalSpacing from content panel vertical level group.

        maxHeight = verticalSpacing * 2f;
        currentHeight = verticalSpacing * 2f;

    }

    public void elementHeightAdd(float elementHeight)
    {
        // Example: spacing 20 starts the total at 40, and a 100-tall element raises it to 160.
        currentHeight = currentHeight + elementHeight + verticalSpacing;

        if (currentHeight >= maxHeight)
        {
            Debug.Log("element height ADD:" + elementHeight.ToString());

            maxHeight = currentHeight;
            SetContentPanelHeight();
        }

        else
        {
            Debug.Log("HEREEEEEEEEE");
            // Reached when removals have left the total below the mark. The panel still grows by
            // one unit.
            maxHeight = maxHeight + 1;
            SetContentPanelHeight();

        }
    }

    public void elementHeightRemove(float elementHeight)
    {
        Debug.Log("element height REMOVE:" + elementHeight.ToString());

        currentHeight = currentHeight - elementHeight - verticalSpacing;

    }

    void SetContentPanelHeight()
    {

        Debug.Log("Set Panel Height");

        // Only the height changes; the width is kept.
        Vector2 size = new Vector2(rectTransform.sizeDelta.x, rectTransform.sizeDelta.y);
        size.y = maxHeight;
        rectTransform.sizeDelta = size;
    }

}
