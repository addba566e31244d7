/*
 * Fades the CanvasGroup on this object from startValue to endValue over fadeDuration seconds,
 * once, starting in Start. Start overwrites the button and canvasGroup fields with this object's
 * own components, so any Inspector values are replaced.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonFadeIn : MonoBehaviour
{
    [SerializeField] Button button;
    [SerializeField] public float delay;
    [SerializeField] float fadeDuration = 1.5f;
    [SerializeField] float endValue = 1f;
    [SerializeField] CanvasGroup canvasGroup;
    [SerializeField] float startValue;
    [SerializeField] public bool activateFade;



    void Start()
    {
        button = GetComponent<Button>();
        canvasGroup = this.gameObject.GetComponent<CanvasGroup>();
        StartCoroutine(LerpFunction());
    }

    IEnumerator LerpFunction()
    {
        float time = 0f;

        while (time < fadeDuration)
        {
            // time / fadeDuration runs from 0 toward 1. With fadeDuration 1.5 and 0.5 s elapsed,
            // alpha is one third of the way from startValue to endValue.
            canvasGroup.alpha = Mathf.Lerp(startValue, endValue, (time / fadeDuration));
            time += Time.deltaTime;
            yield return null;
        }
        // The loop stops before the ratio reaches 1, so the final alpha is set here. If
        // fadeDuration is 0 or less, alpha jumps straight to endValue.
        canvasGroup.alpha = endValue;
    }
}
