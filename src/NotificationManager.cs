using UnityEngine;

/// <summary>
/// The notification that DailyRewardManager shows when the free ticket is claimed.
/// </summary>
public class NotificationManager : MonoBehaviour {
}
