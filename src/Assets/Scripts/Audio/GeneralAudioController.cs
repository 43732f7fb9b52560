/*
 * Plays short player voice clips through an AudioSource that Start adds to this GameObject. Start
 * also loads the clips from Resources once, so the Play methods only work after Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneralAudioController : MonoBehaviour
{
    private AudioSource _playerAudioSource;
    private AudioSource _karenAudioSource;
    private AudioClip RejectInputClip;
    private AudioClip GeneralPutDown;

    private AudioClip KarenClipOne;
    private AudioClip KarenClipTwo;
    private AudioClip KarenClipThree;


    // Start is called before the first frame update
    private void Start()
    {
        // Start adds two sources, but the methods below only play _playerAudioSource.
        _playerAudioSource = gameObject.AddComponent<AudioSource>();
        _karenAudioSource = gameObject.AddComponent<AudioSource>();

        RejectInputClip
            = Resources.Load<AudioClip>("Audio/MainCharacter/mcvoice_reject");

        GeneralPutDown
            = Resources.Load<AudioClip>("Audio/MainCharacter/mcvoice_put_down");
    }

    /// <summary>
    /// Both Play methods share one source, so swapping its clip and calling Play cuts off any clip
    /// already playing there; each plays at volume 0.1.
    /// </summary>
    public void PlayRejectAudio()
    {
        _playerAudioSource.clip = RejectInputClip;
        _playerAudioSource.volume = 0.1f;
        _playerAudioSource.Play();
    } // PlayRejectAudio()

    public void PlayGeneralPutDownAudio()
    {
        _playerAudioSource.clip = GeneralPutDown;
        _playerAudioSource.volume = 0.1f;
        _playerAudioSource.Play();
    } // PlayGeneralPutDownAudio()

} // Class
