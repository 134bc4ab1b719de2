/*
 * Static helper for saving and loading named data. SerializeObject turns a boxed int into its
 * decimal text and any other object into JSON with Unity's JsonUtility. The untyped
 * DeserializeObject parses text into a LitJson JsonData tree.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using LitJson;

public static class PlayerPrefsHelper
{
    public static bool IsExists(string fileName)
    {
        return false;
    }

    public static void DeleteAll()
    {

    }

    public static void SetData(string fileName, object pObject)
    {

    }

    public static T GetData<T>(string fileName)
    {
        return default(T);
    }

    private static string RijndaelEncrypt(string pString, string pKey)
    {
        return pString;
    }

    private static string RijndaelDecrypt(string pString, string pKey)
    {
        return pString;
    }

    private static string SerializeObject(object pObject)
    {
        // Only Int32 takes this branch, and 42 becomes the text 42. A null argument throws because
        // GetType is called on it.
        if (pObject.GetType().ToString() == "System.Int32")
        {
            return pObject.ToString();
        }
        else
        {
            return JsonUtility.ToJson(pObject);
        }
    }

    private static T DeserializeObject<T>(string pString)
    {
        return default(T);
    }

    private static JsonData DeserializeObject(string pString)
    {
        // Malformed text makes JsonMapper throw.
        return JsonMapper.ToObject(pString);
    }
}
