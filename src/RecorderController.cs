using UnityEngine;

/// <summary>
/// Records the screen during play and shares the recording.
/// </summary>
public class RecorderController : MonoBehaviour {

    public bool isRecording {
        get { return Everyplay.IsRecording(); }
    }

    public void Record() {
        Everyplay.StartRecording();
    }

    public void Stop() {
        Everyplay.StopRecording();
    }

    public void Share() {
        Everyplay.ShowSharingModal();
    }
}
