// Stand-ins for the analytics services: each event is printed, as it would leave the device.
using System;
using UnityEngine;

public class AnalyticsManager : Singleton<AnalyticsManager> {
    public void Log(string category, string action, string label) {
        Console.WriteLine("analytics: " + category + " " + action + " " + label);
    }

    public void Log(string category, string action, string label, long value) {
        Console.WriteLine("analytics: " + category + " " + action + " " + label + " " + value);
    }

    public void LogScreen(string screenName) {
        Console.WriteLine("analytics: screen " + screenName);
    }
}

public static class AppsFlyerHelper {
    public static void LogEvent(string category, string action) {
        Console.WriteLine("analytics: AppsFlyer " + category + " " + action);
    }
}
