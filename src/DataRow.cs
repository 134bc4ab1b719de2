/*
 * A row of text cells, as a List<string>. The type of the argument passed to Pull chooses the
 * value type returned: byte, float, long, bool, int, Enum, or arrays of float, int or string.
 */
global using DataRow = System.Data.DataRow;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PririTo;

public class DataRow : List<string>
{
    /// <summary>
    /// This cursor starts at zero, and none of the shown Pull bodies read or move it.
    /// </summary>
    int m_iPullIndex = 0;

    public string Pull()
    {
        return null;
    }
    /// <summary>
    /// The argument's value is never read in any overload; only its type selects the overload.
    /// </summary>
    public byte Pull(byte t)
    {
        return default(byte);
    }

    public float Pull(float t)
    {
        return default(float);
    }

    public long Pull(long t)
    {
        return default(long);
    }

    public float[] Pull(float[] t)
    {
        return null;
    }

    public int[] Pull(int[] t)
    {
        return null;
    }

    public string[] Pull(string[] t)
    {
        return null;
    }

    public bool Pull(bool t)
    {
        return default(bool);
    }

    public int Pull(int t)
    {
        return default(int);
    }

    public Enum Pull(Enum t)
    {
        return null;
    }
}
