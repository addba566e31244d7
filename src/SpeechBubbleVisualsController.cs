/*
 * Holds a bubble color and a text color and applies them to a button or an answered panel when
 * that object registers through AssignObjects under a type name. SetBubbleColor and SetTextColor
 * parse comma-separated strings into these colors but only store them. New colors therefore reach
 * the UI on the next AssignObjects call.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Globalization;


public class SpeechBubbleVisualsController : MonoBehaviour
{
    [Header("Response Button")]
    [SerializeField] private GameObject bubbleButtonObject;
    [SerializeField] private Button speechBubbleButton;
    [SerializeField] private Color newBubbleColor;
    [SerializeField] private TextMeshProUGUI buttonText;

    [SerializeField] private Color newTextColor;

    [Header("Answered Panel")]
    [SerializeField] private Image answeredPanelImage;
    [SerializeField] private TextMeshProUGUI answeredText;

    // Start is called before the first frame update
    void Start()
    {
        // Runs once, replacing any Inspector colors and any colors set before Start with white and
        // black.
        newBubbleColor = Color.white;
        newTextColor = Color.black;
    }

    /// <summary>
    /// Type names other than the two handled here do nothing beyond the log line.
    /// </summary>
    public void AssignObjects(string objectType, GameObject assignedObject) {
        Debug.Log("object Type = " + objectType);
        if (objectType == "bubbleButton") {
            // Components are found again whenever another object of the same type registers.
            if (speechBubbleButton == null || speechBubbleButton.gameObject != assignedObject)
            {
                speechBubbleButton = assignedObject.GetComponent<Button>();
                buttonText = assignedObject.GetComponentInChildren<TextMeshProUGUI>();
            }

            buttonText.color = newTextColor;

            ColorBlock colorBlock = speechBubbleButton.colors;
            colorBlock.highlightedColor = newBubbleColor;
            colorBlock.pressedColor = newBubbleColor;
            colorBlock.selectedColor = newBubbleColor;
            // The resting state uses the bubble's RGB at 80% alpha, so a white bubble rests at
            // (1,1,1,0.8) and turns opaque when highlighted, pressed or selected.
            Color newNormalColor = new Color(newBubbleColor.r, newBubbleColor.g, newBubbleColor.b, (80 / 100f));
            colorBlock.normalColor = newNormalColor;

            // ColorBlock is a struct, so the edited copy takes effect only once it is assigned
            // back to the button.
            speechBubbleButton.colors = colorBlock;

        }
        else if (objectType == "answeredPanel") {
            if (answeredPanelImage == null || answeredPanelImage.gameObject != assignedObject)
            {
                answeredPanelImage = assignedObject.GetComponent<Image>();
                answeredText = assignedObject.GetComponentInChildren<TextMeshProUGUI>();
            }

            answeredPanelImage.color = newBubbleColor;
            answeredText.color = newTextColor;
        }
    }

    public void SetBubbleColor(string stringColor) {
        // Expects at least four numbers in R,G,B,A order on the 0–1 scale, for example
        // "1,0.5,0,1". Fewer parts throw an index error, non-numeric parts throw a format error,
        // and any extra parts are ignored.
        string[] stringArray = stringColor.Split(',');
        // InvariantCulture makes the dot the decimal separator whatever the machine's locale.
        float R = float.Parse(stringArray[0], CultureInfo.InvariantCulture);
        float G = float.Parse(stringArray[1], CultureInfo.InvariantCulture);
        float B = float.Parse(stringArray[2], CultureInfo.InvariantCulture);
        float A = float.Parse(stringArray[3], CultureInfo.InvariantCulture);

        Color newColor = new Color(R, G, B, A);
        newBubbleColor = newColor;
        Debug.Log("newBubbleColor = " + newBubbleColor);

    }
    public void SetTextColor(string stringColor)
    {
        // split the string by commas
        // place each value in a string array
        string[] stringArray = stringColor.Split(',');

        // parse strings to floats
        float R = float.Parse(stringArray[0], CultureInfo.InvariantCulture);
        float G = float.Parse(stringArray[1], CultureInfo.InvariantCulture);
        float B = float.Parse(stringArray[2], CultureInfo.InvariantCulture);
        float A = float.Parse(stringArray[3], CultureInfo.InvariantCulture);

        // create Color using floats
        Color newColor = new Color(R, G, B, A);

        // assign that color to the new text color
        newTextColor = newColor;
        // Like SetBubbleColor, this only stores the color and leaves existing text unchanged until
        // its object registers again.
        Debug.Log("newTextColor = " + newTextColor);
    }

}
