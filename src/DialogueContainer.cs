/*
 * Gives code a handle on the text component of a dialogue instance.
 */
using UnityEngine;
using TMPro;

public class DialogueContainer : MonoBehaviour
{
    public TextMeshProUGUI dialogueText;
}
