using UnityEngine;

/// <summary>
/// Integers kept in PlayerPrefs encrypted, so a saved value can't be read or edited as a number.
/// </summary>
public static class SecurePlayerPrefs
{
    private const string Password = "SecurePlayerPrefs";
    private static readonly IEncryption encryption = new DESEncryption();

    public static int GetInt(string key, int defaultValue)
    {
        string plainText;
        int value;
        if (encryption.TryDecrypt(PlayerPrefs.GetString(key, string.Empty), Password, out plainText)
            && int.TryParse(plainText, out value))
        {
            return value;
        }
        return defaultValue;
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetString(key, encryption.Encrypt(value.ToString(), Password));
    }
}
