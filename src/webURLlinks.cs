/*
 * Opens the studio's Patreon, Twitter and itch.io pages in the system browser through
 * Application.OpenURL, one public method for each.
 */
using UnityEngine;

public class webURLlinks : MonoBehaviour
{
    public void gotoURLPatreon()
    {
        Application.OpenURL("https://www.patreon.com/examplestudio");
    }

    public void gotoURLTwitter()
    {
        Application.OpenURL("https://twitter.com/examplestudio");
    }

    public void gotoURLItch()
    {
        Application.OpenURL("https://examplestudio.itch.io/lucys-game");
    }

}
