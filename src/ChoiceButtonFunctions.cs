/*
 * Lets a choice button be switched off and removed. DisableButton makes it non-interactive and
 * fully transparent; DestroyButton removes its GameObject 0.2 s later.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ChoiceButtonFunctions : MonoBehaviour
{

    [SerializeField] Button button;
    [SerializeField] Image buttonImage;
    [SerializeField] TextMeshProUGUI buttonText;

    void Awake()
    {
        button = GetComponent<Button>();
        buttonImage = GetComponent<Image>();
        buttonText = GetComponentInChildren<TextMeshProUGUI>();

    }

    public void DisableButton()
    {
        button.interactable = false;
        // Keeps the image's RGB but sets alpha to 0. The text is given this same colour, so both
        // vanish.
        Color newColor = new Color(buttonImage.color.r, buttonImage.color.g, buttonImage.color.b, 0f);

        buttonImage.color = newColor;
        buttonText.color = newColor;
    }

    public void DestroyButton()
    {
        // Invoke finds the method by its name string, so renaming ActuallyDestroyButton stops this
        // from working without any error.
        Invoke("ActuallyDestroyButton", 0.2f);
    }

    void ActuallyDestroyButton()
    {
        Destroy(this.gameObject);
    }


}
