// Stand-in for the NativeShare plug-in: prints what would be shared.
using System;

public static class NativeShare {
    public static void Share(string p_text, string p_path, float p_delay) {
        Console.WriteLine("Share: " + p_text);
        Console.WriteLine("Share file: " + p_path);
    }
}
