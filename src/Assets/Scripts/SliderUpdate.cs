/*
 * Rebroadcasts a Slider's value changes as a C# event. Start hooks SliderUpdated onto
 * onValueChanged, and SliderUpdated raises OnSliderUpdate with the slider's current value.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SliderUpdate : MonoBehaviour
{
    private Slider _slider;

    public event EventHandler<float> OnSliderUpdate;

    private UnityAction<float> _sliderUpdate;

    private void Start()
    {
        _slider = GetComponent<Slider>();
        _sliderUpdate += SliderUpdated;
        _slider.onValueChanged.AddListener(_sliderUpdate);
    }

    public void SliderUpdated(float value)
    {
        OnSliderUpdate?.Invoke(this, _slider.value);
    }
}
