/*
 * Turns this object to face the rooms found among its child RoomController components, treating
 * them as a ring. Each rotate call deselects the current room, steps the index with wrap-around,
 * and raises OnRotation with true. It then starts a coroutine that moves toward the new room's
 * rotation and selects the new room. The coroutine raises OnRotation with false once the turn
 * ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundController : MonoBehaviour
{
    /// <summary>
    /// Seconds a single turn takes.
    /// </summary>
    public float Duration = 0.5f;
    private Coroutine rotationRoutine;
    private List<RoomController> _roomControllers;
    private int _currentIndex;
    /// <summary>
    /// Sends true when a turn starts and false when it has finished; ButtonController disables its
    /// button while the value is true.
    /// </summary>
    public event EventHandler<bool> OnRotation;

    public void Start()
    {
        // Rooms are gathered once, in hierarchy order, and that order decides which room each
        // index step reaches.
        _roomControllers = new List<RoomController>(GetComponentsInChildren<RoomController>());
    }

    public void RotateRight()
    {
        _roomControllers[_currentIndex].ToggleSelected();

        Index(false);
        Debug.Log(_currentIndex);

        OnRotation?.Invoke(this, true);

        // Moves from whatever the current orientation is to the newly indexed room's Rotation over
        // Duration seconds.
        rotationRoutine =
            StartCoroutine(Rotate(_roomControllers[_currentIndex].Rotation, Duration));

        _roomControllers[_currentIndex].ToggleSelected();

    } // RotateRight()

    public void RotateLeft()
    {
        _roomControllers[_currentIndex].ToggleSelected();

        Index(true);
        Debug.Log(_currentIndex);

        OnRotation?.Invoke(this, true);

        rotationRoutine =
            StartCoroutine(Rotate(_roomControllers[_currentIndex].Rotation, Duration));

        _roomControllers[_currentIndex].ToggleSelected();

    } // RotateLeft()


    /// <summary>
    /// Steps up for left and down for right, wrapping at both ends. With 4 rooms, index 3 going
    /// left becomes 0, and index 0 going right becomes 3.
    /// </summary>
    private void Index(bool isLeft)
    {

        if (isLeft)
        {
            _currentIndex++;
        }
        else
        {
            _currentIndex--;
        }

        if (_currentIndex < 0)
        {
            _currentIndex = _roomControllers.Count - 1;
        }
        else if (_currentIndex >= _roomControllers.Count)
        {
            _currentIndex = 0;
        }
    }

    /// <summary>
    /// Blends by elapsed/rotateTime each frame. The fraction stays below 1 inside the loop, so the
    /// final assignment snaps exactly onto endValue.
    /// </summary>
    private IEnumerator Rotate(Quaternion endValue, float rotateTime)
    {
        float time = 0f;
        var startValue = transform.rotation;

        while (time < rotateTime)
        {
            transform.rotation = Quaternion.Lerp(startValue, endValue, time / rotateTime);
            time += Time.deltaTime;
            yield return null;
        } // while()

        transform.rotation = endValue;
        OnRotation?.Invoke(this, false);

    } // Rotate()

} // Class
