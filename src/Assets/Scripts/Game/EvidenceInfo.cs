/*
 * Represents one piece of evidence in the scene. At Start it fetches its record from
 * EvidenceDataLoader by string_json_key, falling back to a record holding only the name, and loads
 * voice clips whose paths include that name. Other components change its inspected and noted flags
 * through its methods, and each method raises one of the string events with the text to show. The
 * getters pass the record's word lists and scores to ReportController.
 */
using UnityEngine;

public class EvidenceInfo : MonoBehaviour
{
    public string string_json_key;
    public string id;

    /// <summary>
    /// GameStateController counts these noted flags across all evidence to enforce its notepad
    /// limit, and builds the notepad and report from them.
    /// </summary>
    public bool has_been_noted = false;
    public bool has_been_inspected = false;

    private EvidenceData _evidenceData;
    public AudioSource my_audio_script;

    /// <summary>
    /// Separate sources let the inspect clip and the pickup clip each keep their own clip.
    /// </summary>
    private AudioSource InspectAudio;
    private AudioSource PickupAudio;

    public event System.EventHandler<string> OnSelect;
    public event System.EventHandler<string> OnDeselect;
    public event System.EventHandler<string> OnInspect;
    public event System.EventHandler<string> OnReject;
    public event System.EventHandler<string> OnMouseOver;
    public event System.EventHandler<string> OnMouseLeave;

    // Use for initialization
    void Start()
    {
        // If the lookup fails, a fallback record keeps later field reads from hitting null. Its
        // text fields stay null, its word arrays empty and its scores 0.
        if (!FindObjectOfType<EvidenceDataLoader>().GetEntry(string_json_key, out _evidenceData))
        {
            Debug.LogError("Could not get information for " + string_json_key);
            _evidenceData = new EvidenceData { name = string_json_key };
        }

        InspectAudio = gameObject.AddComponent<AudioSource>();
        PickupAudio = gameObject.AddComponent<AudioSource>();

        // The clip path is built from the record's name; Resources.Load returns null when no such
        // clip exists, which leaves that source without a clip.
        var inspectClip = Resources.Load<AudioClip>("Audio/MainCharacter/mcvoice_"+ _evidenceData.name + "_onlook");
        InspectAudio.clip = inspectClip;
        InspectAudio.volume = 0.1f;

        var pickupClip = Resources.Load<AudioClip>("Audio/MainCharacter/mcvoice_" + _evidenceData.name + "_onpickup");
        PickupAudio.clip = pickupClip;
        PickupAudio.volume = 0.1f;
    }

    /// <summary>
    /// Marks the item as noted, plays the pickup clip, and raises OnSelect with the record's pickup
    /// text.
    /// </summary>
    public void AddToNotepad()
    {
        has_been_noted = true;
        PickupAudio.Play();
        OnSelect?.Invoke(this, _evidenceData.on_pickup_texts);
    }

    public void RemoveFromNotepad()
    {
        has_been_noted = false;
        OnDeselect?.Invoke(this, "Guess I didn't need it after all.");
    }

    /// <summary>
    /// Sets the inspected flag, which GameStateController requires before the item can be added to
    /// the notepad, and returns the key.
    /// </summary>
    public string InspectObject()
    {
        Debug.Log("You are inspecting this object " + string_json_key);

        has_been_inspected = true;
        OnInspect?.Invoke(this, _evidenceData.on_look);
        InspectAudio.Play();

        return string_json_key;
    }

    internal void HasNotBeenInspected()
    {
        OnReject?.Invoke(this, "What is that?");
    }

    internal bool InNotepad()
    {
        return has_been_noted;
    }

    /// <summary>
    /// Unity mouse callbacks are passed on as OnMouseOver, carrying the item name, and
    /// OnMouseLeave, carrying an empty string.
    /// </summary>
    public void OnMouseEnter()
    {
        OnMouseOver?.Invoke(this, _evidenceData.name);
    }

    public void OnMouseExit()
    {
        OnMouseLeave?.Invoke(this, string.Empty);
    }

    internal void RejectNotepad()
    {
        OnReject?.Invoke(this, "I think I'm full up");
    }

    public string[] GetNouns()
    {
        return _evidenceData.nouns;
    }

    public string[] GetVerbs()
    {
        return _evidenceData.verbs;
    }

    public string[] GetAdjectives()
    {
        return _evidenceData.adjectives;
    }

    public string[] GetAdverbs()
    {
        return _evidenceData.adverbs;
    }

    /// <summary>
    /// The record's integer scores are widened to float for ReportController's sums.
    /// </summary>
    public float GetCrimeScore()
    {
        return _evidenceData.crime_scores;
    }

    public float GetSensationalScore()
    {
        return _evidenceData.story_scores;
    }

    /// <summary>
    /// Chooses OnSelect or OnDeselect from the noted flag without changing the flag.
    /// </summary>
    public void CollectObject()
    {
        Debug.Log("Collecting Object");
        if (!has_been_noted)
        {
            OnSelect?.Invoke(this, "");
        } else
        {
            OnDeselect?.Invoke(this, "");
        }
    }
}
