using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Ink.Runtime;

using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Drives the Ink story, adding each passage and its choices as children of the content panel.
/// </summary>
public class DialogueManager : MonoBehaviour
{

    // story import and StoryChunk
    [Header("Ink and Story Manager")]
    public TextAsset inkJSON;
    private Story story;

    // story object prefabs for dialgue and buttons
    [Header("Dialogue and Buttons")]
    public DialogueContainer dialogueContainerPrefab;
    public Text chatText;
    public Button chatButton;
    public ChoiceButtonFunctions choiceButtonFunctions;
    [SerializeField] private List<ChoiceButtonFunctions> ChatButtonsToDestroy = new List<ChoiceButtonFunctions>();


    // scrollable UI and scrollbar
    [Header("Panels and UI")]
    [SerializeField] private GameObject contentPanel;
    [SerializeField] private ContentSizeController contentSizeController;
    [SerializeField] private GameObject buttonPanel;
    public ScrollbarAutoMoveToBottom scrollbarAuto;

    private void Start() // Start is called before the first frame update
    {
        // Start clears leftover buttons before building the first passage.
        story = new Story(inkJSON.text);

        eraseButtons();
        refreshUI();
    }
    private void refreshUI() { // adding story chunk to the scrollable list

        // message dialogue instanation
        DialogueContainer dialogueContainer = Instantiate(dialogueContainerPrefab);
        TextMeshProUGUI dialogueText = dialogueContainer.dialogueText;

        // set content of the dialogue instantiation
        string textToFormat = LoadStoryChunk();
        List<string> tags = story.currentTags;

        // Only logs "name:" tags; the speaker shown below is always the first tag, whatever it
        // holds.
        foreach (string currentTag in tags)
        {
            if (currentTag.Contains("name:"))
            {
                Debug.Log(currentTag);
            }

        }
        // With no tags the passage is shown without a speaker prefix.
        if (tags.Count > 0) {
            string namedText = ("<b>" + tags[0] + "</b> - " + textToFormat );
            dialogueText.text = namedText;

        } else {
            dialogueText.text = textToFormat;
        }

        // stacking object into ui
        dialogueContainer.transform.SetParent(contentPanel.transform, false);
        // Height is read after a short delay so the layout has sized the new entry first.
        StartCoroutine(SendElementHeight(dialogueContainer.gameObject, 0.1f, true));

        // Invoke choice creator function in 0.5 seconds
        Invoke("CreateChoiceButton", 0.5f);

    }
    /// <summary>
    /// Called by name through Invoke, so renaming it silently stops choices from appearing.
    /// </summary>
    private void CreateChoiceButton() { // gets choice from the story generation and stores and outputs it

        // view each choice
        foreach (Choice choice in story.currentChoices) {
            Button choiceButton = Instantiate(chatButton);
            choiceButton.transform.SetParent(contentPanel.transform, false);

            // destroy options
            choiceButtonFunctions = choiceButton.GetComponent<ChoiceButtonFunctions>();
            // Kept so the next choice can remove every button from this round.
            ChatButtonsToDestroy.Add(choiceButtonFunctions);

            // assign button text
            choiceButton.GetComponentInChildren<TextMeshProUGUI>().text = choice.text;

            // assign button functionality
            choiceButton.onClick.AddListener(() => { OnClickChoiceButton(choice); });

            // send to content controller
            StartCoroutine(SendElementHeight(choiceButton.gameObject, 0.1f, true));
        }
        CheckforScroll();
    }

    /// <summary>
    /// Reports an element's height to the size controller after the given delay; add false
    /// subtracts it.
    /// </summary>
    IEnumerator SendElementHeight(GameObject element, float delay, bool add) {

        yield return new WaitForSeconds(delay);

        //GetElementHeight
        RectTransform elementRect = element.GetComponent<RectTransform>();
        Debug.Log("elementRect.Height = " + elementRect.sizeDelta.y);

        // Uses sizeDelta.y, which equals the real height only when the element is not stretched
        // vertically.
        contentSizeController.elementAddRemove(elementRect.sizeDelta.y, add);
    }
    private void OnClickChoiceButton(Choice choice) {
        // A second click before the old buttons are destroyed finds them already erased.
        if (ChatButtonsToDestroy.Count == 0) return;
        // Buttons are cleared before advancing so old choices cannot be picked against the new
        // story state.
        eraseButtons();
        story.ChooseChoiceIndex(choice.index);
        // Called by name through Invoke, so renaming refreshUI breaks advancing.
        Invoke("refreshUI", 1.0f);
    }
    private void CheckforScroll() { // checks for the scrollbar and auto scrolls to the bottom
        scrollbarAuto.CheckIfScrollNeeded();
    }

    private void eraseUI() { // destroys ALL
        for (int i = 0; i < contentPanel.transform.childCount; i++) {
            Destroy(contentPanel.transform.GetChild(i).gameObject);
        }
    }
    private void eraseButtons() { // destroys ONLY the buttons
        int listSize = ChatButtonsToDestroy.Count;
        for (int i = 0; i < listSize; i++) {
            GameObject gameObjectToDestroy = ChatButtonsToDestroy[i].gameObject;
            // Zero delay still waits a frame, so the height is read before the button is
            // destroyed.
            StartCoroutine(SendElementHeight(gameObjectToDestroy, 0.0f, false));
            ChatButtonsToDestroy[i].DestroyButton();
        }
        // Removal runs after the first loop so its indices stay valid while buttons are destroyed.
        for (int i = 0; i < listSize; i++) {
            ChatButtonsToDestroy.RemoveAt(0);
        }
    }
    /// <summary>
    /// Returns an empty string when the story cannot continue, e.g. when it is waiting on a choice.
    /// </summary>
    private string LoadStoryChunk() { // generates a story chunk based on availible choices
        string text = "";
        if (story.canContinue) {

            //stores story
            text = story.ContinueMaximally();
        }
        return text;
    }
    private void chooseStoryChoice(Choice choice) {
        story.ChooseChoiceIndex(choice.index);
        refreshUI();
    }
}
