using System.Collections;
using UnityEngine;

public class ContentPanelElement : MonoBehaviour
{
    [SerializeField] private ContentPanelHeightController contentPanelHeighController;

    [SerializeField] private RectTransform rectTransform;

    [SerializeField] private bool removeElementHeight;

    float elementHeight;

    void Start()
    {

        rectTransform = this.gameObject.GetComponent<RectTransform>();

        StartCoroutine(SendElementHeight());
    }

    IEnumerator SendElementHeight() //added this to make sure the element height was being set properly. Waits one frame because of a bug with setting the size of the rect. 
    {
        yield return null;

        elementHeight = rectTransform.sizeDelta.y;

        // Sent only once, from Start, so contentPanelHeighController must be assigned before then.
        contentPanelHeighController.elementHeightAdd(elementHeight);

    }

    /// <summary>
    /// Subtracts the height sent earlier. If the object is disabled before that frame passes,
    /// elementHeight is still 0.
    /// </summary>
    void OnDisable()
    {
        if (removeElementHeight == true)
        {
            contentPanelHeighController.elementHeightRemove(elementHeight);
        }
    }

}
