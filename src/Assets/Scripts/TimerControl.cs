/*
 * Shows the game timer as minutes and seconds each frame, read from the assigned
 * GameStateController.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerControl : MonoBehaviour
{
    private Text _clockText;

    public GameStateController _gameController;
    private void Awake()
    {
        _clockText = GetComponentInChildren<Text>();
        _clockText.text = string.Empty;
    }

    private void Update()
    {
        var seconds = _gameController.GetGameTimer();
        float timeMinutes = seconds / 60;
        // For a float reading of 90, minutes is 1.5, which floors to 1, and 0.5 × 60 = 30, so the
        // text is "01 : 30".
        var remainingSeconds = (timeMinutes - Mathf.Floor(timeMinutes)) * 60;
        _clockText.text = string.Format("{0:00} : {1:00}", Mathf.Floor(timeMinutes), remainingSeconds);       
    }
}
