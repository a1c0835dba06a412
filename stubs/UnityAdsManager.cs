// Stand-in for the rewarded video service: a video shown is watched to its end, unless the no-fill
// switch is on, when there is none and the callback hears false.
using System;
using UnityEngine;

public class UnityAdsManager : Singleton<UnityAdsManager> {
    // The no-fill switch: off at first; a test or an input line turns it on.
    public static bool NoFill { get; set; }

    public void ShowAd(Action<bool> onFinished) {
        if (NoFill) {
            Console.WriteLine("ad: no rewarded video to show");
        } else {
            Console.WriteLine("ad: rewarded video watched to its end");
        }
        onFinished(!NoFill);
    }
}
