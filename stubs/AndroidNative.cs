// Stand-ins for the native Android dialogs: printed when shown, and answered by a later input line
// (AndroidDialog Answer YES, AndroidMessage Close).
using System;

public enum AndroidDialogResult {
    YES, NO, CLOSED
}

public class AndroidDialog {
    static AndroidDialog shown;

    public event Action<AndroidDialogResult> OnComplete;

    public static AndroidDialog Create(string title, string message) {
        Console.WriteLine("dialog: " + title + ": " + message + " [YES/NO]");
        shown = new AndroidDialog();
        return shown;
    }

    public static void Answer(AndroidDialogResult result) {
        AndroidDialog dialog = shown;
        shown = null;
        if (dialog != null && dialog.OnComplete != null) {
            dialog.OnComplete(result);
        }
    }
}

public class AndroidMessage {
    static AndroidMessage shown;

    public event Action OnComplete;

    public static AndroidMessage Create(string title, string message) {
        Console.WriteLine("message: " + title + ": " + message + " [OK]");
        shown = new AndroidMessage();
        return shown;
    }

    public static void Close() {
        AndroidMessage message = shown;
        shown = null;
        if (message != null && message.OnComplete != null) {
            message.OnComplete();
        }
    }
}
