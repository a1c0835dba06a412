// Stand-in for the sign-in and games service: it signs the local player in and calls back, and
// prints the screens it would show.
using System;
using UnityEngine;

public class SocialManager : Singleton<SocialManager> {
    public bool IsAuthenticated { get; private set; }

    public void Authenticate(Action onAuthenticated) {
        IsAuthenticated = true;
        Console.WriteLine("social: local player signed in");
        onAuthenticated();
    }

    public void ShowLeaderboardUI() {
        Console.WriteLine("social: leaderboard shown");
    }

    public void ShowAchievementsUI() {
        Console.WriteLine("social: achievements shown");
    }

    public void ReportIncrementalProgress(string achievement, int steps, int totalSteps) {
        Console.WriteLine("social: " + achievement + " +" + steps + " of " + totalSteps);
    }
}
