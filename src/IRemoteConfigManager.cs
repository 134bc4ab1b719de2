/*
 * Reads remote config values by key as string, long, double or bool; IsFetched reports the fetch
 * state.
 */
using Firebase.RemoteConfig;

public interface IRemoteConfigManager : IMgr
{
	string GetStringValue(string key);

	long GetLongValue(string key);

	double GetDoubleValue(string key);

	bool GetBoolValue(string key);

	bool IsFetched();
}
