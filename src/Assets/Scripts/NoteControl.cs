using UnityEngine;
using UnityEngine.UI;

public class NoteControl : MonoBehaviour
{
    public Text Text { get; private set; }
    /// <summary>
    /// Uses the first Text found on this object or its children. It is blanked in Awake so slots
    /// start empty.
    /// </summary>
    private void Awake()
    {
         Text = GetComponentInChildren<Text>();
        Text.text = string.Empty;
    }
    // Start is called before the first frame update
    void Start()
    {

    }

    public void SetText(string text)
    {
        Text.text = text;
    }
}
