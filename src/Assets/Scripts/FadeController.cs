/*
 * Fades the UI Image on this GameObject from its current color to fully transparent (FadeIn) or
 * fully opaque (FadeOut) over a given time. OnFadeComplete reports 1 after a fade-in and 0 after a
 * fade-out. The Image is cached in OnEnable and must be set before a fade starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeController : MonoBehaviour
{
    private Image _pane;

    public event EventHandler<int> OnFadeComplete;
    public event EventHandler FadeBegin;

    internal void GetImageReference()
    {
        _pane = GetComponent<Image>();
    }

    void Awake()
    {
    }


    private void OnEnable()
    {        
        _pane = GetComponent<Image>();
    }

    // Start is called before the first frame update
    void Start()
    {
    }


    public void FadeIn(float duration)
    {
        StartCoroutine(FadeScreen(true, duration));
        FadeBegin?.Invoke(this, new EventArgs());
    }

    public void FadeOut(float duration)
    {
        StartCoroutine(FadeScreen(false, duration));
        FadeBegin?.Invoke(this, new EventArgs());
    }

    private IEnumerator FadeScreen(bool IsFadeIn, float duration)
    {
        float time = 0f;
        Color startColor = _pane.color;
        Color endColor = startColor;

        if (IsFadeIn)
            endColor.a = 0;
        else
            endColor.a = 1f;


        while (time < duration)
        {
            _pane.color = Color.Lerp(startColor, endColor, (time / duration));
            time += Time.deltaTime;
            yield return null;
        }
        // Sets the exact target alpha, because the loop stops before the Lerp factor reaches 1.
        // With a duration of 0 the loop is skipped, so OnFadeComplete fires inside StartCoroutine,
        // before FadeBegin.
        _pane.color = endColor;
        OnFadeComplete?.Invoke(this, IsFadeIn ? 1 : 0);
    }
}
