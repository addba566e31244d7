/*
 * Runs one alpha fade on the chosen CanvasGroup when the object starts: 0 to 1 when FadeIn is
 * checked, otherwise 1 to 0, over fadeDuration seconds. After the final alpha is set, it can
 * deactivate this object (fade-out only) and any other object that has been assigned.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CanvasGroupFade : MonoBehaviour
{
    [SerializeField] float fadeDuration = 1.5f;

    [Header("Fade In")]
    [Tooltip("Uncheck for fade out")]
    [SerializeField] bool FadeIn = true;


    /// <summary>
    /// The initial 1 is always overwritten in Start from FadeIn.
    /// </summary>
    float endValue = 1f;

    float startValue;

    [SerializeField] CanvasGroup canvasGroupObject;

    [Tooltip("Set another object to deactivate after FadeIn is complete")]
    [SerializeField] GameObject deactivateAnotherObjectAfterFadeIn;

    [Header("Fade Out")]
    [SerializeField] bool deactivateThisObjectAfterFadeOut;




    void Start()
    {
        if (FadeIn)
        {
            startValue = 0f;
            endValue = 1f;
        }
        else
        {
            startValue = 1f;
            endValue = 0f;
        }

        StartCoroutine(LerpFunction());
    }

    IEnumerator LerpFunction()
    {
        float time = 0f;

        while (time < fadeDuration)
        {
            // With fadeDuration 1.5, a fade-out at 0.75 s gives alpha 0.5.
            canvasGroupObject.alpha = Mathf.Lerp(startValue, endValue, (time / fadeDuration));
            time += Time.deltaTime;
            yield return null;
        }
        canvasGroupObject.alpha = endValue;

        if (deactivateThisObjectAfterFadeOut && !FadeIn)
        {
            gameObject.SetActive(false);
        }

        // This runs after fade-outs too, whenever the reference is set.
        if (deactivateAnotherObjectAfterFadeIn != null)
        {
            deactivateAnotherObjectAfterFadeIn.SetActive(false);
        }

    }


}
