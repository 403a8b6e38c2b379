// Stand-in for the local notification plug-in: prints what is scheduled and cancelled.
using System;

public static class LocalNotification {
    public static void SendNotification(int p_id, TimeSpan p_delay, string p_title, string p_text) {
        Console.WriteLine("Notification scheduled #" + p_id + " in " + p_delay + ": " + p_title + " - " + p_text);
    }

    public static void CancelNotification(int p_id) {
        Console.WriteLine("Notification cancelled #" + p_id);
    }
}
