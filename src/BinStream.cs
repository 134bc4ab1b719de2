/*
 * Static helpers convert between bytes and values: the Get readers take a List<byte>, and the
 * GetBytes overloads turn a value into a byte array. As written, each numeric reader returns zero,
 * GetBool returns false and GetString returns null, whatever the list holds. Every GetBytes
 * overload returns null.
 */
using System.Collections.Generic;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BinStream
{
    public static bool GetBool(List<byte> _lst)
    {
        return default(bool);
    }

    public static int GetInt32(List<byte> _lst)
    {
        return default(int);
    }

    public static uint GetUInt32(List<byte> _lst)
    {
        return default(uint);
    }

    public static short GetInt16(List<byte> _lst)
    {
        return default(short);
    }
    public static ushort GetUInt16(List<byte> _lst)
    {
        return default(ushort);
    }

    public static long GetInt64(List<byte> _lst)
    {
        return default(long);
    }

    public static ulong GetUInt64(List<byte> _lst)
    {
        return default(ulong);
    }

    public static byte GetByte(List<byte> _lst)
    {
        return default(byte);
    }

    /// <summary>
    /// The length argument and the list are not read, so any call yields null.
    /// </summary>
    public static string GetString(List<byte> _lst, int _len)
    {
        return null;
    }

    /// <summary>
    /// This overload takes a length beside the text, and it still returns null like the value
    /// overloads.
    /// </summary>
    public static byte[] GetBytes(string s, int _len)
    {
        return null;
    }

    public static byte[] GetBytes(ulong t)
    {
        return null;
    }
    public static byte[] GetBytes(long t)
    {
        return null;
    }

    public static byte[] GetBytes(ushort t)
    {
        return null;
    }

    public static byte[] GetBytes(short t)
    {
        return null;
    }


    public static byte[] GetBytes(int t)
    {
        return null;
    }


    public static byte[] GetBytes(uint t)
    {
        return null;
    }

    public static byte[] GetBytes(bool t)
    {
        return null;
    }
}
