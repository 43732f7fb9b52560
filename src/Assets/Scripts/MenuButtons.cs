/*
 * Adds a rollover sound to a menu button at Start. It creates an AudioSource and an EventTrigger
 * on this GameObject, loads a clip from Resources, and registers a PointerEnter entry so that each
 * pointer entry plays the clip at volume 0.2.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class MenuButtons : MonoBehaviour
{
    private AudioSource audioSource;
    private EventTrigger eventTrigger;
    private void Start()
    {
        audioSource = gameObject.AddComponent<AudioSource>();
        eventTrigger = gameObject.AddComponent<EventTrigger>();

        AudioClip clip = Resources.Load<AudioClip>("Audio/MenuDings/menuRollover");

        audioSource.clip = clip;
        audioSource.volume = 0.2f;

        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerEnter;
        entry.callback.AddListener(PlayAudio);

        eventTrigger.triggers.Add(entry);
    }

    private void PlayAudio(BaseEventData arg0)
    {
        Debug.Log("Mouse over");
        audioSource.Play();
    }
}
