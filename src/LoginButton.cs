/*
 * Sets the label on every login button from a status keyword. "subscriber" and "free user" each
 * map to TextMeshPro rich text. Any other value leaves the labels unchanged.
 */
using TMPro;
using UnityEngine;

public class LoginButton : MonoBehaviour
{
    [SerializeField] private GameObject[] loginButtons;

    string text;

    public void updateLoginButtonText(string newText)
    {
        Debug.Log("newText= " + newText);

        if (newText == "subscriber")
        {
            text = "Patreon<br>Subscriber";
            updateAllButtons();

        }

        else if (newText == "free user")
        {
            // Rich-text tags: <br> breaks the line, and the second line is smaller and underlined.
            text = "<b>Free User</b><br><size=28><u>Connect with Patreon</u ></size>";
            updateAllButtons();
        }

        else
        {
            Debug.Log("nothing oging on");
        }
    }

    void updateAllButtons()
    {
        Debug.Log("we're here now");

        for (int i = 0; i < loginButtons.Length; i++)
        {
            // Writes to the first TextMeshProUGUI found on or under each button.
            loginButtons[i].GetComponentInChildren<TextMeshProUGUI>().text = text;
        }
    }
}
