/// <summary>
/// Holds string constants for asset bundle handling: a file list name, a bundle folder, a server
/// folder, a web base address, and paths to proto data and external JSON. It also has three static,
/// non-constant path fields.
/// </summary>
public class AssetConst
{
    public const string FILE_NAME = "files.txt";

    public const string AB_PATH = "AB";

    public const string SERVER_PATH = "/ServerFolder";

    public const string AB_WEB_PATH = "http://203.0.113.67:3000/";

    public const string PROTO_FILE_PATH = "/Protos/DataSources.bytes";

    public const string EXTERNAL_FILE_PATH = "/Emf/emfile.json";

    public static string SERVER_FOLDER;

    public static string AB_SAVE_PATH;

    public static string AB_FILE_PATH;

    static AssetConst()
    {
    }
}
