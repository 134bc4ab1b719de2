/// <summary>
/// Schedules a titled message after sec, clears messages, and returns the last intent string.
/// </summary>
public interface INotificationManager : IMgr
{
	void CreateMessage(string title, string msg, int sec, string intentDate = "");

	void CleanMessage();

	string GetLastNotificationIntent();
}
