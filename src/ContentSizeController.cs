/*
 * Keeps this panel's height in step with the elements stacked in it. Start sets a starting height
 * of twice the VerticalLayoutGroup spacing. Each add raises a running total and writes the larger
 * height into the RectTransform. Removals lower only the running total, so the panel never
 * shrinks.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContentSizeController : MonoBehaviour
{
    [SerializeField] private float maxHeight;
    [SerializeField] private float currentHeight;
    [SerializeField] private float verticalSpacing = 60.0f;
    [SerializeField] private RectTransform rectTransform;

    // Start is called before the first frame update
    void Start()
    {
        rectTransform = gameObject.GetComponent<RectTransform>();
        verticalSpacing = gameObject.GetComponent<VerticalLayoutGroup>().spacing;

        maxHeight = verticalSpacing * 2;
        currentHeight = maxHeight;
    }

    public void elementAddRemove(float elementHeight, bool add) {
        if (add) {

            currentHeight += elementHeight + verticalSpacing;

            // With spacing 20 the panel starts at 40, and a 100-high add makes it 160. Removing
            // that element drops the total to 40, so a later 50-high add (total 110) grows the
            // panel by only one.
            if (currentHeight >= maxHeight)
            {
                maxHeight = currentHeight;
                SetContentPanelHeight();
            }
            else {
                // need to include because text is updated on a delay
                maxHeight++;
                SetContentPanelHeight();
            }

        }
        else {
            Debug.Log("removed element height = ");
            currentHeight = currentHeight - elementHeight - verticalSpacing;
        }
    }
    

    private void SetContentPanelHeight() {
        Vector2 newSizeDelata = new Vector2(rectTransform.sizeDelta.x, rectTransform.sizeDelta.y);
        newSizeDelata.y = maxHeight;
        rectTransform.sizeDelta = newSizeDelata;
    }
}
