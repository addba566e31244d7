/*
 * Loads scenes by name after firing the transition animation and waiting transitionsTime seconds.
 * Before a restart or a return to the main menu, it destroys the objects tagged DialogueManager
 * that it found at Start. Start also turns on the configured canvas.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    [SerializeField] private float transitionsTime = 0.5f;
    [SerializeField] Animator transtionAnimator;
    [SerializeField] GameObject turnOnCanvasOnStart;
    [SerializeField] GameObject[] dialogueManagers;

    void Start()
    {
        turnOnCanvasOnStart.SetActive(true);
        // Only active objects are found, and the array is a snapshot taken at Start.
        dialogueManagers = GameObject.FindGameObjectsWithTag("DialogueManager");

    }

    public void LoadScene(string sceneType)
    {
        StartCoroutine(SceneTransition(sceneType));
    }

    /// <summary>
    /// The wait uses scaled time, so with Time.timeScale at 0 it never finishes and the scene never
    /// loads.
    /// </summary>
    IEnumerator SceneTransition(string sceneType)
    {
        //playe animation on Canvas
        transtionAnimator.SetTrigger("Start");

        //Wait
        yield return new WaitForSeconds(transitionsTime);

        //Load scene

        SceneManager.LoadScene(sceneType);
    }

    public void RestartScene()
    {
        for (int i = 0; i < dialogueManagers.Length; ++i)
        {
            Destroy(dialogueManagers[i]);
        }


        // Reloads by build index straight away, with no transition animation.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void GoToMainMenu()
    {
        for (int i = 0; i < dialogueManagers.Length; ++i)
        {
            Destroy(dialogueManagers[i]);
        }

        // Unlike RestartScene, this goes through the animated transition to the scene named "Main
        // Menu".
        StartCoroutine(SceneTransition("Main Menu"));

    }

}
