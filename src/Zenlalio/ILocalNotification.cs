using System.Runtime.CompilerServices;

namespace Zenlalio
{
	public interface ILocalNotification
	{
		void Initialize();

		bool IsNotificationPermitted();

		void OpenAppSetting();

		void Register(int delayTime, string message, string title, string intentData);

		void CancelAll();

		string GetLastNotificationIntent();
	}
}
