/*
 * Applies one lock state to every listed LockedContentButton: unlockContentButtons passes true and
 * lockContentButtons passes false.
 */
using UnityEngine;

public class LockedContentHolder : MonoBehaviour
{
    [SerializeField] public LockedContentButton[] lockedContentButtons;

    public void unlockContentButtons()
    {
        for (int i = 0; i < lockedContentButtons.Length; i++)
        {
            // A null or destroyed entry in the array throws here and stops the loop for the
            // entries after it.
            lockedContentButtons[i].GetComponentInChildren<LockedContentButton>().SetButtonFunctionality(true);
        }
    }

    public void lockContentButtons()
    {
        for (int i = 0; i < lockedContentButtons.Length; i++)
        {
            lockedContentButtons[i].GetComponentInChildren<LockedContentButton>().SetButtonFunctionality(false);
        }
    }
}
