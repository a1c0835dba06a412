// Stand-in for the screen recorder.
using System;

public static class Everyplay {
    static bool recording;

    public static bool IsRecording() {
        return recording;
    }

    public static void StartRecording() {
        recording = true;
        Console.WriteLine("recorder: recording started");
    }

    public static void StopRecording() {
        if (recording) {
            recording = false;
            Console.WriteLine("recorder: recording stopped");
        }
    }

    public static void ShowSharingModal() {
        Console.WriteLine("recorder: sharing the last recording");
    }
}
