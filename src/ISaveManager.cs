/// <summary>
/// Save store keyed by type; Load and InitData need BaseSaveInfo types with parameterless
/// constructors.
/// </summary>
public interface ISaveManager : IMgr
{
	void InitData<T>() where T : BaseSaveInfo, new();

	void Save<T>(T data);

	T Load<T>() where T : BaseSaveInfo, new();

	string GetPath<T>();

	bool IsExist<T>();
}
