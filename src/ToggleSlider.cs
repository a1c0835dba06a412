using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An on/off slider of the settings menu.
/// </summary>
public class ToggleSlider : MonoBehaviour {

    [SerializeField]
    private Text stateLabel;

    public void ToggleSlide(bool on) {
        stateLabel.text = on ? "ON" : "OFF";
    }
}
