/*
 * Both public methods go through Run, which builds a new BouncyCastle cipher on every call, so
 * calls share no state. They differ only in the direction flag and in how text becomes bytes:
 * UTF-8 in and base64 out to encrypt, the reverse to decrypt.
 */
using System;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

/// <summary>
/// Rijndael with a 256-bit block (CBC, PKCS7): key and IV are 32 characters each, the text is UTF-8
/// and the cipher text base64.
/// </summary>
public static class AES
{
    public static string EncryptRJ256(string a_strKey, string a_strIV, string a_strText)
    {
        byte[] output = Run(true, a_strKey, a_strIV, Encoding.UTF8.GetBytes(a_strText));
        return Convert.ToBase64String(output);
    }

    public static string DecryptRJ256(string a_strKey, string a_strIV, string a_strText)
    {
        byte[] output = Run(false, a_strKey, a_strIV, Convert.FromBase64String(a_strText));
        return Encoding.UTF8.GetString(output);
    }

    static byte[] Run(bool a_bEncrypt, string a_strKey, string a_strIV, byte[] a_Input)
    {
        PaddedBufferedBlockCipher cipher = new PaddedBufferedBlockCipher(
            new CbcBlockCipher(new RijndaelEngine(256)), new Pkcs7Padding());
        // Key and IV are taken as UTF-8 bytes, so byte count rather than character count matters:
        // CBC needs the IV to be exactly one 32-byte block.
        cipher.Init(a_bEncrypt, new ParametersWithIV(
            new KeyParameter(Encoding.UTF8.GetBytes(a_strKey)), Encoding.UTF8.GetBytes(a_strIV)));
        // DoFinal processes the whole input in one go; on decrypt it strips the PKCS7 padding and
        // throws if that padding is malformed.
        return cipher.DoFinal(a_Input);
    }
}
