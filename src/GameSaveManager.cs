/*
 * Keeps a RecordInfo, loaded from PlayerPrefs JSON under the Record key, that maps eRecord values
 * (as ints) to encrypted strings. Init must run before any other call. Each set, and each delete
 * that removes something, writes the whole record back through the base Save.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class GameSaveManager : PririTo.SaveManager
{
    private RecordInfo recordData;

    public override void Init()
    {
        base.Init();

        string jsonRecord = PlayerPrefs.GetString(eKeys.Record.ToString());
        // With no saved record, GetString returns "". DeserializeObject then gives null, which
        // leads to a new record whose idNumGenerator starts at 100.
        recordData = JsonConvert.DeserializeObject<RecordInfo>(jsonRecord);
        if (recordData == null)
        {
            recordData = new RecordInfo();
            recordData.idNumGenerator = 100;
        }
    }

    public bool HasRecord(eRecord key)
    {
        // The map is created lazily on the first SetRecord, so a null map means nothing has been
        // stored yet.
        if (recordData.recordMap == null)
        {
            return false;
        }

        return recordData.recordMap.ContainsKey((int)key);
    }

    public void SetRecord(eRecord key, string value)
    {
        if (recordData.recordMap == null)
        {
            recordData.recordMap = new Dictionary<int, string>();
        }

        // Stored encrypted with the record's key. GetValue runs it through Decrypt with the same key.
        recordData.recordMap[(int)key] = value.Encrypt(key);
        Save(eKeys.Record, recordData);
    }

    public string GetValue(eRecord key)
    {
        if (recordData.recordMap == null)
        {
            return "";
        }
        var ret = recordData.recordMap.GetValue((int)key);
        // A missing or empty stored value returns "" without decrypting.
        return string.IsNullOrEmpty(ret) ? "" : ret.Decrypt(key);
    }


    public void DeleteKey(eRecord key)
    {
        if (recordData.recordMap == null)
        {
            return ;
        }
        // Saves only when a key was actually removed; deleting an absent key writes nothing.
        if (recordData.recordMap.ContainsKey((int)key))
        {
            recordData.recordMap.Remove((int)key);
            Save(eKeys.Record, recordData);
        }
    }

}
