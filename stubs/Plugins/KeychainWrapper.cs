// Stand-in for the iOS keychain plug-in: one file per key under persistentDataPath.
using System.IO;
using UnityEngine;

public static class KeychainWrapper {
    private static string FilePath(string p_key) {
        return Path.Combine(Application.persistentDataPath, "keychain_" + p_key + ".txt");
    }

    public static string GetValue(string p_key) {
        return File.Exists(FilePath(p_key)) ? File.ReadAllText(FilePath(p_key)) : "";
    }

    public static void SetValue(string p_value, string p_key) {
        File.WriteAllText(FilePath(p_key), p_value);
    }
}
