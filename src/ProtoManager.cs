using System.IO;
using ProtoBuf;
using UnityEngine;

/// <summary>
/// The config tables: DataSources read with protobuf-net from Resources + AssetConst.PROTO_FILE_PATH
/// (made from the sheets by the table export). Ready once the tables stand; a missing file is
/// reported and leaves it not ready.
/// </summary>
public class ProtoManager : IProtoManager
{
    private DataSources data;

    public void Init()
    {
        string path = AssetConst.PROTO_FILE_PATH.Substring(1, AssetConst.PROTO_FILE_PATH.Length - 1 - ".bytes".Length);
        var file = Mgr.assetMgr.LoadFromResource<TextAsset>(eAssetType.Text, path);
        if (file == null)
        {
            Debug.LogError("没有配置表：" + path);
            return;
        }
        using (var stream = new MemoryStream(file.bytes))
        {
            data = Serializer.Deserialize<DataSources>(stream);
        }
    }

    public bool IsInited()
    {
        return data != null;
    }

    public bool CanSkip()
    {
        return false;
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// No external file ships (AssetConst.EXTERNAL_FILE_PATH); nothing reads it.
    /// </summary>
    public EmfData GetEmfData()
    {
        return null;
    }

    public DataSources GetData()
    {
        return data;
    }
}
