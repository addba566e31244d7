/*
 * Reads the stored subscriber flag from PlayerPrefs (a missing key counts as 0) and pushes it to
 * the UI. A value of exactly 1 unlocks the content buttons and shows the subscriber label; any
 * other value locks them and shows the free-user label. Runs at Start and whenever
 * PatreonAuthentication asks.
 */
using UnityEngine;

public class PatreonStatus : MonoBehaviour
{
    [SerializeField] LoginButton loginButtons;
    [SerializeField] LockedContentHolder lockedContentHolder;

    void Start()
    {
        checkPatreonStatus();
    }

    public void checkPatreonStatus()
    {
        Debug.Log("checking patreon status");

        if (PlayerPrefs.GetInt("subscriber", 0) == 1)
        {
            PatreonSubscriberUnlock();

        }
        else
        {
            FreeUser();
        }
    }

    void PatreonSubscriberUnlock()
    {
        Debug.Log("status: patreon subscriber");
        loginButtons.updateLoginButtonText("subscriber");
        lockedContentHolder.unlockContentButtons();

    }

    void FreeUser()
    {
        Debug.Log("status: free user");
        loginButtons.updateLoginButtonText("free user");
        lockedContentHolder.lockContentButtons();


    }

}
