/*
 * Disables this Button while BackgroundController is turning and re-enables it when the turn ends,
 * driven by the bool passed with OnRotation.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonController : MonoBehaviour
{
    private Button _button;

    private void Start()
    {
        _button = GetComponent<Button>();
        // Subscribes to the first BackgroundController found in the scene.
        FindObjectOfType<BackgroundController>().OnRotation += BackgroundController_OnRotation;
    }

    private void BackgroundController_OnRotation(object sender, bool e)
    {
        _button.enabled = !e;
    }
}
