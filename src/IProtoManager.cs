/// <summary>
/// Returns an EmfData and the DataSources object that holds all the data table lists.
/// </summary>
public interface IProtoManager : IMgr
{
	EmfData GetEmfData();

	DataSources GetData();
}
