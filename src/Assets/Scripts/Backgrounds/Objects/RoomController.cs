using System.Collections.Generic;
using UnityEngine;

public class RoomController : MonoBehaviour
{
    //this si the X Y Z rotation of the room
    public Vector3 EulerRotation = new Vector3(0f, 0, 0);

	//lights of the room to fade in or out
    [SerializeField]
    private List<LightController> _lights = new List<LightController>();
    [SerializeField]
    private bool _selected;
    public int Id;

    private void OnEnable()
    {
        // Replaces the serialized list with the child lights each time the room is enabled.
        _lights = new List<LightController>(GetComponentsInChildren<LightController>());
    }

    public Quaternion Rotation
    {
        get
        {
            // Built from EulerRotation on every read, so changes in the inspector take effect on
            // the next rotation.
            return Quaternion.Euler(EulerRotation);
        }
    }

    // Start is called before the first frame update
    public void Start()
    {
        // Lights start fully on or fully off, without fading, to match the serialized _selected.
        _lights.ForEach(light =>
        {
            light.Init(Selected);
        });
    }

    public bool Selected
    {
        get
        {
            return _selected;
        }
    }

    /// <summary>
    /// Flips the selection and fades every child light toward the new state; two calls restore the
    /// old state.
    /// </summary>
    public void ToggleSelected()
    {
        _selected = !_selected;

        _lights.ForEach(light =>
        {
            if (_selected)
            {
                light.FadeLightIn();
            }
            else
            {
                light.FadeLightOut();
            }
        });
    }
}
