using UnityEngine;
using Serialization;

/// <summary>
/// Saves an object to PlayerPrefs as UnitySerializer JSON, encrypted with AES under PlayerInfo's
/// key, and loads it back into an existing object. Loading only fills the saved fields: whatever
/// is built from them (PlayerInfo's item maps) is left to the caller.
/// </summary>
public static class PlayerPrefsUtil
{
    // PlayerInfo's SerializeKey and SerializeIV.
    const string SerializeKey = "SERIALIZE_KEY_PLACEHOLDER_000000";
    const string SerializeIV = "SERIALIZE_IV_PLACEHOLDER_0000000";

    public static void SaveWithEncrypt(object a_Object, string a_strKey)
    {
        string json = UnitySerializer.JSONSerialize(a_Object);
        PlayerPrefs.SetString(a_strKey, AES.EncryptRJ256(SerializeKey, SerializeIV, json));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Nothing is loaded when nothing was saved under the key.
    /// </summary>
    public static void LoadWithDecrypt<T>(string a_strKey, T a_Target)
    {
        if (PlayerPrefs.HasKey(a_strKey) == false)
            return;

        string json = AES.DecryptRJ256(SerializeKey, SerializeIV, PlayerPrefs.GetString(a_strKey));
        UnitySerializer.JSONDeserializeInto(json, a_Target);
    }
}
