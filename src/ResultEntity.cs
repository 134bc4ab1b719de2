/// <summary>
/// Holds a package name, a product id and whether that entry is active.
/// </summary>
public class ResultEntity {
    public string package_name;
    public string product_id;
    public bool is_active;
}
