/// <summary>
/// Base contract that the manager interfaces here extend: initialisation state, skipping and
/// disposal.
/// </summary>
public interface IMgr
{
	void Init();

	bool IsInited();

	bool CanSkip();

	void Dispose();
}
