/*
 * Drives the in-game UI text and panels. At Start it clears both text fields and subscribes to the
 * events of each EvidenceInfo in the scene. Hover events write MouseOverText directly. Select,
 * deselect, inspect and reject each show a voice line through the PutUpText coroutine for
 * TextDuration seconds. TextController holds the running voice-line coroutine, so a new line stops
 * the previous one before it starts. ToggleNotepad, TogglePause and ToggleControlMenu switch
 * panels on and off.
 */
using GARTADOR.Assets.Scripts.PlayerControls;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GuiController : MonoBehaviour
{
    public Text MouseOverText;
    public Text VoiceLineText;
    public float TextDuration = 5f;

    public List<NoteControl> NoteControl = new List<NoteControl>();

    public Image PausePanel;
    public GameObject ControlMenu;

    public GameObject Notepad;

    /// <summary>
    /// Used to control the voice line text ... 
    /// We need to stop it so not two voices can be spoken at a time
    /// </summary>
    private Coroutine TextController = null;

    private bool _gamePaused;
    private bool ControlMenuActive;

    public void Start()
    {
        MouseOverText.text = string.Empty;
        VoiceLineText.text = string.Empty;

        // Only EvidenceInfo objects that are active when Start runs get these handlers; objects
        // created later get none.
        List<EvidenceInfo> evidenceInfos = FindObjectsOfType<EvidenceInfo>().ToList();
        evidenceInfos.ForEach(item =>
        {
            item.OnDeselect += Item_OnDeselect;
            item.OnSelect += Item_OnSelect;
            item.OnMouseOver += Item_OnMouseOver;
            item.OnMouseLeave += Item_OnMouseLeave;
            item.OnInspect += Item_OnInspect;
            item.OnReject += Item_OnReject;
        });
    }

    private void Item_OnReject(object sender, string e)
    {
        // Without this stop, the old coroutine's timer would blank VoiceLineText while the new
        // line should still show.
        if (TextController != null)
        {
            StopCoroutine(TextController);
        }
        TextController = StartCoroutine(PutUpText(e, TextDuration));
    }

    private void Item_OnInspect(object sender, string e)
    {
        if (TextController != null)
        {
            StopCoroutine(TextController);
        }
        TextController = StartCoroutine(PutUpText(e, TextDuration));
    }

    private void Item_OnMouseLeave(object sender, string e)
    {
        MouseOverText.text = string.Empty;
    }

    private void Item_OnMouseOver(object sender, string e)
    {
        MouseOverText.text = e;
    }

    private void Item_OnSelect(object sender, string e)
    {
        if (TextController != null)
        {
            StopCoroutine(TextController);
        }
       
        TextController = StartCoroutine(PutUpText(e, TextDuration));
    }

    private void Item_OnDeselect(object sender, string e)
    {
        if (TextController != null)
        {
            StopCoroutine(TextController);
        }        
       // Deselect ignores the event's text and always shows this fixed line.
       TextController =  StartCoroutine(PutUpText("I guess I don\'t need that", TextDuration));
    }

    private IEnumerator PutUpText(string e, float duration)
    {
        VoiceLineText.text = e;
        // The timer counts scaled frame time. With TextDuration 5, the text clears on the first
        // frame the sum reaches 5 seconds of game time.
        float timer = 0;
        while (timer < duration)
        {
            timer += Time.deltaTime;
            yield return null;
        }
        VoiceLineText.text = string.Empty;
    }

    internal void ToggleNotepad(IEnumerable<string> notes)
    {
        // Visibility flips on each call, but the slots are always cleared and then refilled in
        // order, with note i going to NoteControl[i].
        Notepad.SetActive(!Notepad.activeSelf);
        NoteControl.ForEach(item => {
            item.SetText(string.Empty);        
        });

        var texts = notes.ToArray();
        for(int i = 0; i < texts.Length; i++)
        {
            NoteControl[i].SetText(texts[i]);
        }
    }

    public void TogglePause()
    {
        _gamePaused = !_gamePaused;
        PausePanel.gameObject.SetActive(_gamePaused);
    }

    public void ToggleControlMenu()
    {
        ControlMenuActive = !ControlMenuActive;
        ControlMenu.SetActive(ControlMenuActive);
    }
}
