/*
 * Sets what one button's click does, based on subscription status: subscribers load the configured
 * scene through SceneLoader, and everyone else gets the Patreon prompt canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class LockedContentButton : MonoBehaviour
{
    [SerializeField] private PatreonAuthentication patreonAuthentication;
    [SerializeField] private Button button;

    [Header("Scene to Unlock")]
    [SerializeField] private SceneLoader sceneLoader;
    [SerializeField] private string sceneNameToUnlock;

    public void SetButtonFunctionality(bool patreonSubscriber)
    {
        // Clearing first stops repeated calls from stacking listeners. Listeners set in the
        // Inspector are persistent and are not removed by this.
        button.onClick.RemoveAllListeners();

        if (patreonSubscriber) //Unlocked
        {
            button.onClick.AddListener(LoadScene);
        }
        else if (!patreonSubscriber) //Locked
        {
            button.onClick.AddListener(SetPatreonPrompt);
        }
    }

    void LoadScene()
    {
        sceneLoader.LoadScene(sceneNameToUnlock);
    }

    void SetPatreonPrompt()
    {
        patreonAuthentication.ActivatePatreonCanvas();
    }
}
