/*
 * Encrypts and decrypts strings and byte arrays with AES-256 in CBC mode, keyed by the UTF-8 bytes
 * of a key string held on the singleton. Strings are turned into UTF-16 bytes and come out as
 * Base64. Decryption reverses Encryption when both use the same local key.
 */
using System;
using System.Text;
using System.Security.Cryptography;

public class CryptoSystem : Singleton<CryptoSystem> {
    public string m_keyLocal;

    public static string KeyLocal {
        get { return Singleton<CryptoSystem>.Instance.m_keyLocal; }
    }

    private static Aes CreateAes()
    {
        var aes = new AesCryptoServiceProvider();
        aes.KeySize = 256;
        aes.Mode = CipherMode.CBC;
        // Setting Key resizes the key to the byte count, so the UTF-8 key must be 16, 24 or 32
        // bytes or this throws; only 32 keeps the 256-bit size set above.
        aes.Key = Encoding.UTF8.GetBytes(KeyLocal);
        // A fixed IV, so a save encrypted by one instance decrypts in another.
        aes.IV = new byte[16];
        return aes;
    }

    private static Aes CreateAesWithKey(string p_key)
    {
        var aes = new AesCryptoServiceProvider();
        aes.KeySize = 256;
        aes.Mode = CipherMode.CBC;
        aes.Key = Encoding.UTF8.GetBytes(p_key);
        return aes;
    }

    public static string Encryption(string p_text)
    {
        // UTF-16 doubles the byte count: five characters become 10 bytes, padded by the default
        // PKCS7 padding to one 16-byte block, which is 24 Base64 characters.
        var b = System.Text.Encoding.Unicode.GetBytes(p_text);
        var bytes = EncryptionBytes(b);
        return Convert.ToBase64String(bytes);
    }

    public static byte[] EncryptionBytes(byte[] p_input)
    {
        using var aes = CreateAes();
        using var encryptor = aes.CreateEncryptor();
        return encryptor.TransformFinalBlock(p_input, 0, p_input.Length);
    }

    public static string EncryptionWithKey(string p_text, string p_key)
    {
        var b = System.Text.Encoding.Unicode.GetBytes(p_text);
        using var aes = CreateAesWithKey(p_key);
        using var encryptor = aes.CreateEncryptor();
        var bytes = encryptor.TransformFinalBlock(b, 0, b.Length);
        return Convert.ToBase64String(bytes);
    }

    public static string Decryption(string cypherText)
    {
        var b = Convert.FromBase64String(cypherText);
        // Throws FormatException on text that is not Base64, and a CryptographicException when the
        // padding check fails, for example under a different key.
        return Encoding.Unicode.GetString(DecryptionBytes(b));
    }

    public static byte[] DecryptionBytes(byte[] p_input)
    {
        using var aes = CreateAes();
        using var decryptor = aes.CreateDecryptor();
        return decryptor.TransformFinalBlock(p_input, 0, p_input.Length);
    }
}
