/*
 * Holds the central game state. It gathers the EvidenceInfo objects at Start and decides what
 * happens when the player touches an item. While unpaused it tracks play time and a periodic
 * counter, and it opens the report panel once the player exits the house. Pausing toggles a flag
 * and lowers the music, then restores the saved level on resume. Notepad contents are read from
 * each EvidenceInfo's noted flag, and GetSelectedItems feeds both the notepad GUI and
 * ReportController.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameStateController : MonoBehaviour
{
    /// <summary>
    /// Captured once at Start; evidence created afterwards is not included.
    /// </summary>
    private List<EvidenceInfo> Evidence;

    public bool game_paused;
    private int karen_counter;
    private const int karen_max_counter = 3;
    private bool file_reports;

    private float time_since_last;
    private float game_time;

    public int MaxNumberOfEvidence = 4;
    public AudioController _AC_;

    float last_audio_level;

    public GameObject ReportPanel;
    public GameObject FinalNewsReport;
    public GuiController guiController;
    public GeneralAudioController generalAudio;
    /// <summary>
    /// Starts as true, so timing runs from the first frame; OnGameStart resets both timers.
    /// </summary>
    bool game_started = true;

    public void Start()
    {
        Evidence = new List<EvidenceInfo>(FindObjectsOfType<EvidenceInfo>());
        // GetComponent only searches this GameObject, so PlayerManager must be attached here.
        GetComponent<GARTADOR.Assets.Scripts.PlayerControls.PlayerManager>().OnTouchedItem += PlayerManager_OnTouchedItem;
        file_reports = false;

        _AC_ = FindObjectOfType<AudioController>();
    }

    internal bool GetGamePaused()
    {
        return game_paused;
    }

    /// <summary>
    /// An item that has not been inspected is rejected with a prompt. An inspected item outside the
    /// notepad is added only while fewer than MaxNumberOfEvidence items are noted; otherwise it is
    /// rejected with audio. An item already in the notepad is removed. With the default limit of 4
    /// and four items noted, a fifth is refused.
    /// </summary>
    private void PlayerManager_OnTouchedItem(object sender, EvidenceInfo e)
    {

        if (!e.has_been_inspected)
        {
            Debug.Log("you have not touched this item yet");
            e.HasNotBeenInspected();
        }
        else
        {
            if (!e.InNotepad())
            {

                if (Evidence.Count(item => item.has_been_noted == true) < MaxNumberOfEvidence)
                {
                    Debug.Log("adding to notepad");
                    e.AddToNotepad();
                }
                else
                {
                    e.RejectNotepad();
                    generalAudio.PlayRejectAudio();
                }
            }
            else
            {
                e.RemoveFromNotepad();
            }
        }
    }

    /// <summary>
    /// Sends the keys of the noted items to the GUI. When none are noted, it sends
    /// MaxNumberOfEvidence empty strings instead, which is four blanks with the default.
    /// </summary>
    internal void ToggleNotepad()
    {
        var items = GetSelectedItems();

        if (items.Where(item => item.has_been_noted == true).Count() > 0)
        {
            guiController.ToggleNotepad(items.Select(item => item.string_json_key));
        }
        else
        {
            //empty state, yo.
            guiController.ToggleNotepad(Enumerable.Range(0, MaxNumberOfEvidence).Select(slot => string.Empty));
        }
    }

    internal void ToggleMenu()
    {
        guiController.ToggleControlMenu();
    }

    // Update is called once per frame
    public void Update()
    {
        // Every 120 seconds of unpaused play the counter event fires. time_since_last is reset to
        // 0, not reduced by 120, so the overshoot of that frame is dropped.
        if (game_started && !game_paused)
        {
            if (time_since_last >= 120f)
            {
                this.SpawnKarenEvent();
                time_since_last = 0;
            }

            time_since_last += Time.deltaTime;
            game_time += Time.deltaTime;
        }

        // OnExitHouse sets this one-shot flag. The next Update shows the report panel, fills it
        // from the noted items, clears the flag and calls PauseGame.
        if (file_reports)
        {
            ReportPanel.SetActive(true);
            ReportPanel.GetComponent<ReportController>().CreatePlayerChoicesFromObjects(GetSelectedItems());
            file_reports = false;
            // PauseGame toggles the pause, so this pauses only if the game was running.
            PauseGame();
        }



    }

    private void OnGameStart()
    {
        time_since_last = 0f;
        game_time = 0f;
        game_started = true;
    }

    /// <summary>
    /// The count shown runs 1, 2, 1, 2 and so on. Starting at 0 it logs 1 and becomes 1, then logs
    /// 2 and becomes 2. At that point 2 &gt;= 3 - 1 resets it to 0 before the next log.
    /// </summary>
    private void SpawnKarenEvent()
    {
        if (this.karen_counter >= karen_max_counter - 1)
        {
            this.karen_counter = 0;
        }

        Debug.LogWarning("KAREN EVENT " + (karen_counter + 1));
        karen_counter += 1;
    }



    /// <summary>
    /// Pausing saves the current music volume and drops it to 0.05; unpausing restores the saved
    /// value, so any volume change made while paused is overwritten.
    /// </summary>
    public void PauseGame()
    {
        if (game_paused == true)
        {
            Debug.Log("Un Pausing!");
            game_paused = false;
            _AC_._backGroundMusic.volume = last_audio_level;


        }
        else
        {
            Debug.Log("Pausing!");
            game_paused = true;

            last_audio_level = _AC_._backGroundMusic.volume;
            _AC_._backGroundMusic.volume = .05f;

        }

    }


    /// <summary>
    /// The query is lazy, so each enumeration rereads the noted flags.
    /// </summary>
    public IEnumerable<EvidenceInfo> GetSelectedItems()
    {
        return Evidence.Where(item => item.has_been_noted == true);
    }

    public void OnExitHouse()
    {
        file_reports = true;
    }

    public float GetGameTimer()
    {
        return game_time;
    }
}
