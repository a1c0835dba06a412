// Stand-in for the share sheet: the post, with its screenshot, is printed.
using System;
using System.Collections;
using UnityEngine;

public class SocialShareManager : MonoBehaviour {
    public IEnumerator PostTwitterScreenshot(string message) {
        // The screenshot is taken at the end of the frame.
        yield return null;
        Console.WriteLine("share: posted \"" + message + "\" with a screenshot");
    }
}
