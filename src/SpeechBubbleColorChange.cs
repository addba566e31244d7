/*
 * Recolours a speech bubble and its text from a preset name. "White" gives a nearly opaque white
 * bubble with black text, and "Lucy-ch2" a blue bubble with white text. Both presets switch on the
 * bubble and text flags. An unknown name only logs a warning and reapplies the stored colours and
 * flags, which start from their Inspector values.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SpeechBubbleColorChange : MonoBehaviour
{
    [Header("Speech Bubble Image")]
    [SerializeField] bool changeBubbleColor;
    [SerializeField] Image speechBubbleImage;

    [SerializeField] Color bubbleColor;

    [Header("Speech Bubble Text")]

    [SerializeField] bool changeTextColor;
    [SerializeField] TextMeshProUGUI text;
    [SerializeField] Color textColor;

    public void ChangeColor(string color)
    {
        if (color == "White")
        {
            Debug.Log("white");

            changeBubbleColor = true;
            changeTextColor = true;

            // Alpha 245 of 255 leaves the bubble slightly see-through.
            bubbleColor = new Color32(255, 255, 255, 245);
            textColor = new Color32(0, 0, 0, 255);

        }

        else if (color == "Lucy-ch2")
        {
            Debug.Log("lucy");

            changeBubbleColor = true;
            changeTextColor = true;

            bubbleColor = new Color32(91, 131, 231, 245);
            textColor = new Color32(255, 255, 255, 255);
        }

        else
        {
            Debug.Log("Warning: Speech bubble color not recognized");
        }


        // Runs in every branch, including the unrecognised one.
        BubbleColorChange(bubbleColor);
    }

    /// <summary>
    /// The image takes newColor, while the text always takes the textColor field.
    /// </summary>
    void BubbleColorChange(Color newColor)
    {
        if (changeBubbleColor)
        {
            Debug.Log("bubble color change");
            speechBubbleImage.color = newColor;
        }

        if (changeTextColor)
        {
            Debug.Log("text color change");
            text.color = textColor;
        }
    }

}
