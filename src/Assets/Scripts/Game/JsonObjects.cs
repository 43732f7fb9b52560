/*
 * A serializable record that JsonUtility parses from a single JSON object string, plus a helper
 * that logs each of its fields; ItemDetailLoader uses both for each line of its file.
 */
using UnityEngine;

[System.Serializable]
public class JsonObjects
{
    public string name;
    public float crime_scores;
    public float story_scores;
    public string on_look;
    public string on_pickup_texts;

    public static JsonObjects CreateFromJson(string jsonString)
    {
        return JsonUtility.FromJson<JsonObjects>(jsonString);
    }

    public static void PrintObject(JsonObjects myObject)
    {
        Debug.Log(myObject.name);
        Debug.Log(myObject.crime_scores);
        Debug.Log(myObject.story_scores);
        Debug.Log(myObject.on_look);
        Debug.Log(myObject.on_pickup_texts);
    }
}
