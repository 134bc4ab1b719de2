using System.Runtime.CompilerServices;

namespace Zenlalio
{
	// Token: 0x02000426 RID: 1062
	public interface ILocalNotification
	{
		// Token: 0x06001885 RID: 6277
		void Initialize();

		// Token: 0x06001886 RID: 6278
		bool IsNotificationPermitted();

		// Token: 0x06001887 RID: 6279
		void OpenAppSetting();

		// Token: 0x06001888 RID: 6280
		void Register(int delayTime, string message, string title, string intentData);

		// Token: 0x06001889 RID: 6281
		void CancelAll();

		// Token: 0x0600188A RID: 6282
		string GetLastNotificationIntent();
	}
}
