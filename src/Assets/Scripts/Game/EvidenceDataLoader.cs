/*
 * Defines the serializable shape of evidence records and loads a collection of them from a JSON
 * TextAsset in Resources when this component is enabled. EvidenceInfo then fetches its own record
 * by name through GetEntry.
 */
using System.Linq;
using UnityEngine;


[System.Serializable]
public class EvidenceData
{
    public int crime_scores;
    public int story_scores;
    public string name;
    public string on_look;
    public string on_pickup_texts;
    public string on_putodwn_texts;

    public string[] verbs = new string[0];
    public string[] nouns = new string[0];
    public string[] adjectives = new string[0];
    public string[] adverbs = new string[0];
}

[System.Serializable]
public class EvidenceDataCollection
{
    /// <summary>
    /// The JSON must hold its records in an array under the key "collection".
    /// </summary>
    public EvidenceData[] collection;
}

public class EvidenceDataLoader : MonoBehaviour
{
    /// <summary>
    /// A Resources path without a file extension, as Resources.Load expects.
    /// </summary>
    public string DataLocation = "Data/sample";
    private EvidenceDataCollection _dataCollection;

    private void Awake()
    {
    }

    /// <summary>
    /// Loading in OnEnable puts the data in place before other scene objects run Start, which is
    /// where EvidenceInfo calls GetEntry.
    /// </summary>
    private void OnEnable()
    {
        var json = Resources.Load<TextAsset>(DataLocation);
        _dataCollection = JsonUtility.FromJson<EvidenceDataCollection>(json.text);
    }

    /*Use this to get the value of an evidence object after reading all JSON*/
    public bool GetEntry(string key, out EvidenceData data)
    {
        // Sets data and returns true only when exactly one record has this name. Zero or several
        // matches log an error and return false. Any exception, such as when nothing was loaded,
        // returns false with data still null.
        data = null;

        try
        {
            if (_dataCollection.collection.Count(item => item.name == key) == 1)
            {
                data = _dataCollection.collection.First(item => item.name == key);
                return true;
            }
            else
            {
                Debug.LogError("You put too many of the same name in the game");
                return false;
            }
        }
        catch
        {
            return false;
        }
    }
}
