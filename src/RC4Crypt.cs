using System;
using System.Text;

/// <summary>
/// RC4 over the UTF-8 bytes of the text with the UTF-8 bytes of the key; the result is base64, as
/// AES.EncryptRJ256's is.
/// </summary>
public static class RC4Crypt
{
    public static string EncryptRC4(string a_strKey, string a_strText)
    {
        byte[] key = Encoding.UTF8.GetBytes(a_strKey);
        byte[] data = Encoding.UTF8.GetBytes(a_strText);

        // key scheduling
        byte[] s = new byte[256];
        for (int i = 0; i < 256; ++i)
            s[i] = (byte)i;
        for (int i = 0, j = 0; i < 256; ++i)
        {
            j = (j + s[i] + key[i % key.Length]) & 0xFF;
            byte t = s[i]; s[i] = s[j]; s[j] = t;
        }

        // key stream xor data
        byte[] output = new byte[data.Length];
        for (int n = 0, i = 0, j = 0; n < data.Length; ++n)
        {
            i = (i + 1) & 0xFF;
            j = (j + s[i]) & 0xFF;
            byte t = s[i]; s[i] = s[j]; s[j] = t;
            output[n] = (byte)(data[n] ^ s[(s[i] + s[j]) & 0xFF]);
        }

        return Convert.ToBase64String(output);
    }
}
