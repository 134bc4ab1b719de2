/// <summary>
/// Paths for proto data: one constant asset folder, plus static local, spreadsheet and temp paths.
/// </summary>
public class DataConst
{
    public const string PROTO_FILE_PATH = "Assets/Framework/Protos";

    public static string PROTO_LOCAL_PATH;

    public static string EXCEL_PATH;

    public static string PROTO_TEMP_PATH;

    static DataConst()
    {
    }
}
