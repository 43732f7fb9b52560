/*
 * Sets or fades the intensity of the Light on this GameObject between 0 and MaxIntensity.
 * RoomController calls Init from its Start and a fade method whenever its selection toggles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LightController : MonoBehaviour
{
    public float MaxIntensity = 1.0f;
    private float FadeDuration = 0.5f;
    private Light _light;


    /// <summary>
    /// Fetching the Light in OnEnable makes it available before other components' Start calls Init.
    /// </summary>
    private void OnEnable()
    {
        _light = GetComponent<Light>();
    }

    private void Start()
    {

    }

    public void Init(bool onoff)
    {
        _light.intensity = onoff ? MaxIntensity : 0f;
    }

    public void FadeLightIn()
    {
        StartCoroutine(FadeLight(MaxIntensity, FadeDuration));
    }

    public void FadeLightOut()
    {
        StartCoroutine(FadeLight(0, FadeDuration));
    }

    /// <summary>
    /// Fades from the intensity at the moment of the call toward goalIntensity over duration
    /// seconds, then sets the goal exactly.
    /// </summary>
    private IEnumerator FadeLight(float goalIntensity, float duration)
    {
        float timer = 0;
        float currentValue = _light.intensity;

        while (timer < duration)
        {
            _light.intensity = Mathf.Lerp(currentValue, goalIntensity, timer / duration);
            timer += Time.deltaTime;
            yield return null;
        }

        _light.intensity = goalIntensity;

    }
}
