/*
 * Scales the background music by the master volume slider. Start subscribes to the slider's change
 * event and sets the starting volume, and each change sets the volume to BackgroundMusicMaxVolume
 * times the slider value.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public SliderUpdate MasterVolumeControl;
    [Range(0f, 1f)]
    public float BackgroundMusicMaxVolume = 0.2f;
    public AudioSource _backGroundMusic;

    // Start is called before the first frame update
    public void Start()
    {
        MasterVolumeControl.OnSliderUpdate += MasterVolumeControl_OnSliderUpdate;

        _backGroundMusic.volume = BackgroundMusicMaxVolume;
    }

    /// <summary>
    /// The slider value multiplies the cap; for example, 0.5 with the default 0.2 gives a volume of
    /// 0.1.
    /// </summary>
    private void MasterVolumeControl_OnSliderUpdate(object sender, float e)
    {
        _backGroundMusic.volume = BackgroundMusicMaxVolume * e;
    }
}
