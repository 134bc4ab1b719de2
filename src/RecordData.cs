/// <summary>
/// A key-value record in which the key and the value are both strings.
/// </summary>
public class RecordData {
    public string m_key;
    public string m_value;
}
