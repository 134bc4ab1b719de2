using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Helpers of the saved records: a lookup that gives the default for a missing key, and the
/// reversible encoding of a record's text, keyed by its eRecord.
/// </summary>
public static class SaveExtension
{
    public static TValue GetValue<TKey, TValue>(this Dictionary<TKey, TValue> dic, TKey key)
    {
        TValue value;
        return dic.TryGetValue(key, out value) ? value : default(TValue);
    }

    public static string Encrypt(this string str, eRecord key)
    {
        return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(str), key));
    }

    public static string Decrypt(this string str, eRecord key)
    {
        return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(str), key));
    }

    private static byte[] Xor(byte[] bytes, eRecord key)
    {
        byte[] mask = Encoding.UTF8.GetBytes(key.ToString() + (int)key);
        for (int i = 0; i < bytes.Length; i++)
        {
            bytes[i] ^= mask[i % mask.Length];
        }
        return bytes;
    }
}
