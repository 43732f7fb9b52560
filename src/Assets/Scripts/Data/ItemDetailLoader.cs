/*
 * At Start, reads a JSON file in the Assets folder of the working directory one line at a time.
 * Each line is parsed into a JsonObjects record, appended to item_list and logged field by field.
 * If the file is missing, an error is logged instead.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
public class ItemDetailLoader : MonoBehaviour
{
    public List<JsonObjects> item_list;

    private void Start()
    {
        string dir = System.Environment.CurrentDirectory;
        Debug.Log("My Current Path: " + dir);
        // Path.Combine gives "Assets/sample.json" on Unix, and the leading separator makes it
        // appendable to dir, giving for example dir + "/Assets/sample.json".
        string inside_path = Path.DirectorySeparatorChar + Path.Combine("Assets", "sample.json");

        string path = dir + inside_path;
        Debug.Log("My File Path: " + path);

        if (File.Exists(path))
        {
            // Read the file and display it line by line.
            using (StreamReader file = File.OpenText(path))
            {
                int counter = 0;
                string line;
                // Each line is parsed as one complete JSON object, so a record must fit on a
                // single line.
                while ((line = file.ReadLine()) != null)
                {
                    // read a line and put it in a new Json object
                    item_list.Add(JsonObjects.CreateFromJson(line));
                    JsonObjects.PrintObject(item_list[counter]);
                    counter++;
                }
            }
        }
        else
        {
            Debug.LogError("couldn't find game json file");
        }
    }
}
