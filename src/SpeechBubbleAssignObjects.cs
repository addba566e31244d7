using UnityEngine;

/// <summary>
/// Sends this object to the scene's speech bubble controller so its colours get applied.
/// </summary>
public class SpeechBubbleAssignObjects : MonoBehaviour
{
    [SerializeField] private GameObject controllerObject;
    [SerializeField] private SpeechBubbleVisualsController speechBubbleController;
    /// <summary>
    /// Must be "bubbleButton" or "answeredPanel"; any other value is ignored by the controller.
    /// </summary>
    [SerializeField] string objectType;

    // Start is called before the first frame update
    void Start()
    {
        // control if statement if controller doesn't exist yet
        if (controllerObject == null) {
            // Looks up the controller by exact object name; if it is missing, GetComponent on null
            // throws.
            controllerObject = GameObject.Find("SpeechBubbleController");
            speechBubbleController = controllerObject.GetComponent<SpeechBubbleVisualsController>(); 
            
        }

        // assigns fields after that null.
        if (controllerObject != null) {
            speechBubbleController.AssignObjects(objectType, gameObject);
        }
    }
    /// <summary>
    /// Runs again every time the object is enabled, so reused objects get the current colours.
    /// </summary>
    private void OnEnable()
    {
        // control if statement if controller doesn't exist yet
        if (controllerObject == null)
        {
            controllerObject = GameObject.Find("SpeechBubbleController");
            speechBubbleController = controllerObject.GetComponent<SpeechBubbleVisualsController>();
        }

        // assigns fields after that null.
        if (controllerObject != null) {
            speechBubbleController.AssignObjects(objectType, gameObject);
        }
    }
}
