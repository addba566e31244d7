/*
 * Drives the Patreon connect dialog. ActivatePatreonCanvas shows it in its default state,
 * StartConnecting locks the controls and calls patreon.connect, and CancelConnection resets it and
 * calls patreon.cancel. While disablePatreonListener is false, Update assigns the connect and
 * error callbacks every frame. A connect result stores the subscriber flag in PlayerPrefs (1 for a
 * pledge above zero, 0 for zero) and has PatreonStatus lock or unlock content from it. It then
 * sets the flag, which stops the per-frame assignment.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PatreonAuthentication : MonoBehaviour
{
    [SerializeField] GameObject patreonCanvas;
    /// <summary>
    /// Found on this same GameObject in Start. Update and the connect and cancel calls all use it.
    /// </summary>
    Patreon patreon;
    [SerializeField] bool disablePatreonListener;
    [SerializeField] PatreonStatus patreonStatusChecker;

    [Header("UI for Connecting")]
    [SerializeField] Button connectButton;
    [SerializeField] TextMeshProUGUI connectButtonText;
    [SerializeField] TextMeshProUGUI statusText;

    [SerializeField] GameObject backButtonObj;
    [SerializeField] GameObject cancelButtonObj;

    /// <summary>
    /// Fetched in Start, so SetDefaultState must not run before Start.
    /// </summary>
    Button cancelButton;

    [SerializeField] LoginButton loginButtons;


    void Start()
    {
        patreon = GetComponent<Patreon>();
        cancelButton = cancelButtonObj.GetComponent<Button>();
    }

    public void ActivatePatreonCanvas()
    {
        patreonCanvas.SetActive(true);
        SetDefaultState();
    }

    void SetDefaultState()
    {
        connectButtonText.text = "Connect With Patreon";
        statusText.text = "This simple process will securley authenticate your subscription and unlock all content on Privira.";
        backButtonObj.SetActive(true);
        cancelButtonObj.SetActive(false);
        cancelButton.interactable = true;
        connectButton.interactable = true;
    }

    public void StartConnecting()
    {
        connectButton.interactable = false;
        connectButtonText.text = "Connecting...";
        backButtonObj.SetActive(false);
        cancelButtonObj.SetActive(true);
        // The result comes back later through onConnect or onError, which Update keeps assigned.
        patreon.connect();

    }

    //PATREON LISTENER LOGIC....

    void Update()
    {
        if (!disablePatreonListener)
        {
            // Assigned every frame rather than once, for as long as the flag stays false.
            patreon.onConnect = patreonConnected;
            patreon.onError = displayError;
        }

    }

    void patreonConnected(string text)
    {
        backButtonObj.SetActive(true);
        cancelButtonObj.SetActive(false);

        // Pledge 0 stores 0 and relocks content. A negative pledge matches neither branch and only
        // swaps the back and cancel buttons.
        if (patreon.pledge == 0) //PATREON CONNECTED BUT NO PATREON USERNAME WAS FOUND
        {
            connectButtonText.text = "<size=30>Subscriber status not found.</size><br>Press to try again.";
            connectButton.interactable = true;

            statusText.text = "Patreon connected but subscriber status was not found. Please contact Privira via Patreon to resolve this issue.";

            PlayerPrefs.SetInt("subscriber", 0);

            patreonStatusChecker.checkPatreonStatus(); //CHECK PATREON STATUS TO KEEP THINGS LOCKED...

            // Stops the per-frame assignment. Callbacks already assigned stay in place.
            disablePatreonListener = true;
        }

        if (patreon.pledge > 0) //PATREON CONNECTED AND PLEDGE IS GREAT THAN ZERO
        {
            connectButtonText.text = "Connected!";
            statusText.text = "All content on Privira is now <b>unlocked</b>. Thank you for your support. ";
            PlayerPrefs.SetInt("subscriber", 1);

            // checkPatreonStatus reads the 1 just stored and unlocks the buttons.
            patreonStatusChecker.checkPatreonStatus(); //UNLOCK ALL CONTENT

            disablePatreonListener = true;
        }

    }

    /// <summary>
    /// This leaves the listener flag unchanged, so a retry can report again. Unlike the connect
    /// path, it does not call checkPatreonStatus.
    /// </summary>
    void displayError(string text)
    {
        connectButtonText.text = "<size=30>Error. Press to try again.";
        connectButton.interactable = true;

        statusText.text = text;

        PlayerPrefs.SetInt("subscriber", 0);

    }

    public void CancelConnection()
    {

        cancelButton.interactable = false;
        SetDefaultState();

        // Content is re-locked or unlocked from whatever PlayerPrefs holds before the cancel call.
        patreonStatusChecker.checkPatreonStatus(); //CHECK PATREON STATUS TO KEEP THINGS LOCKED...

        patreon.cancel();

    }

}
