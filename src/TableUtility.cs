/*
 * Splits a separated cell into strings, ints or floats. Numbers are parsed in the invariant
 * culture, so '.' is always the decimal point whatever the device locale.
 */
using System.Globalization;

/// <summary>
/// Splits a table cell into an array. An empty cell gives an empty array.
/// </summary>
public static class TableUtility
{
    public static string[] Str2strs(string str, char separator)
    {
        return string.IsNullOrEmpty(str) ? new string[0] : str.Split(separator);
    }

    public static int[] Str2ints(string str, char separator)
    {
        string[] strs = Str2strs(str, separator);
        int[] ret = new int[strs.Length];
        for (int i = 0; i < strs.Length; i++)
        {
            // A piece that is not a number throws FormatException. For example, "1,,2" split on
            // ',' has an empty middle piece and throws.
            ret[i] = int.Parse(strs[i], CultureInfo.InvariantCulture);
        }
        return ret;
    }

    public static float[] Str2floats(string str, char separator)
    {
        string[] strs = Str2strs(str, separator);
        float[] ret = new float[strs.Length];
        for (int i = 0; i < strs.Length; i++)
        {
            ret[i] = float.Parse(strs[i], CultureInfo.InvariantCulture);
        }
        return ret;
    }
}
