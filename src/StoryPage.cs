/*
 * Asset holding one story page: its story name, chapter and page numbers, art sprite and text.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewStoryPage", menuName = "Story Page")]
public class StoryPage : ScriptableObject
{
    public string storyName;
    public int storyChapterNumber;
    public int pageNumber;
    public Sprite pageArt;
    /// <summary>
    /// Shows the text in the Inspector as a box 10 to 50 lines tall.
    /// </summary>
    [TextArea(10, 50)]
    public string pageStoryText;
}
