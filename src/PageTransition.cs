/*
 * Fades a CanvasGroup in from 0 to 1 with the canvas's GraphicRaycaster off, so clicks are ignored
 * during the fade, then turns the raycaster back on. Start does this when startWithFadeIn is set,
 * and pageTransition can be called again later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PageTransition : MonoBehaviour
{
    [SerializeField] float fadeDuration = 1.5f;
    [SerializeField] bool startWithFadeIn = true;


    float endValue = 1f;
    [SerializeField] CanvasGroup canvasGroupObject;

    [SerializeField] GraphicRaycaster canvasRaycaster;

    float startValue;

    void Start()
    {
        if (startWithFadeIn == true)
        {
            pageTransition();
        }

    }

    public void pageTransition()
    {
        startValue = 0f;
        endValue = 1f;
        // Turned off here so that the toggle at the end of the fade switches it back on.
        canvasRaycaster.enabled = false;
        StartCoroutine(FadeFunction(true));
    }

    IEnumerator FadeFunction(bool toogleInteractable)
    {
        float time = 0f;

        while (time < fadeDuration)
        {
            // With fadeDuration 1.5, alpha is about 0.67 at 1 s.
            canvasGroupObject.alpha = Mathf.Lerp(startValue, endValue, (time / fadeDuration));
            time += Time.deltaTime;
            yield return null;
        }
        canvasGroupObject.alpha = endValue;

        if (toogleInteractable)
        {
            toggleInteractable();
        }

    }

    /// <summary>
    /// Flips the raycaster's enabled state, whatever it currently is.
    /// </summary>
    void toggleInteractable()
    {
        if (canvasRaycaster.enabled == false)
        {
            canvasRaycaster.enabled = true;
        }

        else if (canvasRaycaster.enabled == true)
        {
            canvasRaycaster.enabled = false;
        }
    }
}
