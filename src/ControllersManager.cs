/*
 * Holds the notification and recorder components; Awake makes the last instance to wake the static
 * one.
 */
using UnityEngine;

public class ControllersManager : MonoBehaviour {

    public static ControllersManager instance;

    public NotificationManager notificationManager;
    public RecorderController recorderController;

    void Awake() {
        instance = this;
    }
}
