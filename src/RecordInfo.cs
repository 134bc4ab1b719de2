/*
 * Save record that holds a list of RecordData, an int-keyed string map and an int counter, with a
 * string-key API to test, read, write and delete entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecordInfo : BaseSaveInfo
{
    public List<RecordData> datas;
    public Dictionary<int, string> recordMap;
    public int idNumGenerator;

    public override void InitDefault()
    {
    }

    public bool HasKey(string key)
    {
        return false;
    }
    public string GetKey(string key)
    {
        return "";
    }

    public void SetKey(string key, string value)
    {
    }

    public void DeleteKey(string key)
    {
    }
    
}
