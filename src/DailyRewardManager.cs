/*
 * Gates a reward on either elapsed time or a play count, and keeps both in SecurePlayerPrefs.
 * OnEnable loads the last claim time and the play counter. The claim time defaults to now, so a
 * first run waits the full interval unless the counter is already at the threshold.
 * CanReceiveDaily checks these values, SetLastTime records a claim and raises the counter, and
 * GetFormatedTime reports the time left.
 */
using UnityEngine;
using System;

public class DailyRewardManager : Singleton<DailyRewardManager>
{
    /// <summary>
    /// Converts minTimeMinutes to seconds so it can be compared with Unix timestamps.
    /// </summary>
    public static int TO_SECONDS = 60;
    public static int PLAYS_TO_TICKET = 3;
    [SerializeField] private int minTimeMinutes;
    [SerializeField] private NotificationManager notification;
    private int lastTime;
    private int timesPlayed;

    protected override void OnEnable()
    {
        int timeNow = ConvertToUnixTimestamp(DateTime.UtcNow);
        lastTime = SecurePlayerPrefs.GetInt("LastDaily", timeNow);
        timesPlayed = SecurePlayerPrefs.GetInt("timesToTicket", 0);

        if (ControllersManager.instance != null && ControllersManager.instance.notificationManager != null)
        {
            notification = ControllersManager.instance.notificationManager;
        }
    }

    public bool CanReceiveDaily()
    {
        // asi me aseguro de entregar el ticket siempre.
        if (timesPlayed == PLAYS_TO_TICKET)
        {
            return true;
        }
        int timeNow = ConvertToUnixTimestamp(DateTime.UtcNow);
        // The comparison is strict. For example, with minTimeMinutes 1440 the wait is 86400
        // seconds, so at exactly lastTime + 86400 this still returns false.
        return timeNow > lastTime + (minTimeMinutes * TO_SECONDS);
    }

    public void SetLastTime()
    {
        if (notification != null)
        {
            notification.gameObject.SetActive(true);
        }

        int timeNow = ConvertToUnixTimestamp(DateTime.UtcNow);
        lastTime = timeNow;
        SecurePlayerPrefs.SetInt("LastDaily", timeNow);

        IncreaseTimePlayed();
    }

    private int GetTime()
    {
        int timeNow = ConvertToUnixTimestamp(DateTime.UtcNow);
        // This is the number of seconds still to wait. It goes negative once the interval has
        // passed, which GetFormatedTime clamps to zero.
        return (lastTime + (minTimeMinutes * TO_SECONDS)) - timeNow;
    }

    public string GetFormatedTime()
    {
        int seconds = GetTime();
        if (seconds < 0)
        {
            seconds = 0;
        }
        TimeSpan t = TimeSpan.FromSeconds(seconds);
        // Only hours, minutes and seconds are printed, so whole days are dropped. For example,
        // 90000 seconds (25 hours) prints as 01:00:00.
        return String.Format("{0:D2}:{1:D2}:{2:D2}", t.Hours, t.Minutes, t.Seconds);
    }

    public void IncreaseTimePlayed()
    {
        timesPlayed++;
        // The saved value stops at PLAYS_TO_TICKET + 1 (4), while the in-memory count keeps
        // rising.
        if (timesPlayed <= PLAYS_TO_TICKET + 1)
        {
            SecurePlayerPrefs.SetInt("timesToTicket", timesPlayed);
        }
    }

    private static int ConvertToUnixTimestamp(DateTime date)
    {
        DateTime unixStart = new DateTime(1970, 1, 1, 0, 0, 0, 0); //This is unix epoch start
        // The result is whole seconds since the epoch, truncated to int.
        return (int)((date.ToUniversalTime() - unixStart).TotalSeconds);
    }
}
