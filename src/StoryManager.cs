using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StoryManager : MonoBehaviour
{
    [Header("Story Information")]
    [SerializeField] private string storyName;
    [SerializeField] private string chapterName;
    [SerializeField] private int chapterNumber;
    private int pagesTotal;
    /// <summary>
    /// Must be from 1 to the page count in the inspector. Values outside that range make Start
    /// index out of range.
    /// </summary>
    [SerializeField] private int currentPageNumber;

    [Header("Objects")]
    [SerializeField] private TextMeshProUGUI storyTextTMP;
    [SerializeField] private Image pageArt;
    [SerializeField] private Button buttonNext;
    [SerializeField] private Button buttonPrevious;
    [SerializeField] private TextMeshProUGUI pageIndicator;
    [SerializeField] private GameObject pageTurnerGroup;
    [SerializeField] private GameObject endStoryButton;
    [SerializeField] private Scrollbar pageScrollbar;

    [Header("Story Pages")]
    [SerializeField] private StoryPage storyPage;
    [SerializeField] private List<StoryPage> allStoryPages;

    void Start()
    {
        // Counted once, so pages added to the list later are missing from the indicator and the
        // last-page check.
        pagesTotal = allStoryPages.Count;
        StoryContentFill(currentPageNumber);

        endStoryButton.GetComponentInChildren<TextMeshProUGUI>().text = "END OF PART " + chapterNumber.ToString();

    }

    void StoryContentFill(int pageNumber)
    {
        pageNumber--; //decrease page number becasue i want the first page in this list to be defined as page 1. needs to be 0 for list.

        storyPage = allStoryPages[pageNumber];

        storyTextTMP.text = storyPage.pageStoryText;
        pageArt.sprite = storyPage.pageArt;

        pageScrollbar.value = 1;

        RefreshPageButtons();

        Invoke("FontSizeCorrection", 0.1f); //TMP doesn't update properly and forces a refresh. this function fools TMP into thinking the font size changed and forces it to update.
    }

    /// <summary>
    /// No bounds check. Disabling previous on page 1 and hiding the turner group on the last page
    /// is what keeps the index in range.
    /// </summary>
    public void PreviousPage()
    {
        currentPageNumber--;

        StoryContentFill(currentPageNumber);

    }

    public void NextPage()
    {
        currentPageNumber++;

        StoryContentFill(currentPageNumber);
    }

    void RefreshPageButtons()
    {

        // Example: page 3 of 12 shows "PAGE  3 / 12", with two spaces after PAGE.
        pageIndicator.text = "PAGE  " + currentPageNumber.ToString() + " / " + pagesTotal.ToString();

        if (currentPageNumber == 1)
        {
            buttonPrevious.interactable = false;
        }
        else
        {
            buttonPrevious.interactable = true;
        }

        // The last page swaps the page-turning group for the end button.
        if (currentPageNumber == pagesTotal)
        {
            pageTurnerGroup.SetActive(false);
            endStoryButton.SetActive(true);

        }
        else
        {
            pageTurnerGroup.SetActive(true);
            endStoryButton.SetActive(false);

        }
    }

    void FontSizeCorrection() //HACK to make sure scroll bar updates properly 
    {
        storyTextTMP.fontSize = storyTextTMP.fontSize + 1;
        storyTextTMP.fontSize = storyTextTMP.fontSize - 1;
    }
}
