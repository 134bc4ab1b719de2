/// <summary>
/// Saved state of one harvester, holding only an int id and level.
/// </summary>
public class HarvesterInfo : BaseSaveInfo
{
    public override void InitDefault()
    {
    }

    public static HarvesterInfo GetDefault()
    {
        return null;
    }

    public HarvesterInfo()
    {
    }

    public int id;

    public int lv;
}
