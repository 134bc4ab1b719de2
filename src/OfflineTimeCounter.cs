using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public class OfflineTimeCounter : MonoBehaviour
{
	private static OfflineTimeCounter Inst;

	private readonly float saveGapTime = 30f;

	private float saveTime;

	private readonly int showOfflinePanelGapTime = 600;

	public static void Init()
	{
		if (Inst == null)
		{
			// AddComponent runs Awake now. Start later sees Inst set and skips its own reward
			// check, so the reward is handled once.
			Inst = new GameObject("OfflineTimeCounter").AddComponent<OfflineTimeCounter>();
			DontDestroyOnLoad(Inst.gameObject);
			Inst.HandleOfflineReward();
		}
	}

	private void Awake()
	{
		saveTime = saveGapTime;
	}

	private void Start()
	{
		if (Inst == null)
		{
			Inst = this;
			DontDestroyOnLoad(Inst.gameObject);
			HandleOfflineReward();
		}
	}

	private void OnUpdate()
	{
		// deltaTime is scaled, so slow motion stretches the 30s save interval.
		saveTime -= Time.deltaTime;
		if (!(saveTime <= 0f))
		{
			return;
		}
		saveTime = saveGapTime;
		// These version checks return without saving.
		if (!AdConfig.Instance.inspecting)
		{
			if (UIManager.IsVerInspecting(1f))
			{
				if (Singleton<GameLogic>.Instance.villageMgr != null)
				{
					Singleton<GameLogic>.Instance.villageMgr.RandomNewBackNewVer(1f);
				}
				return;
			}
			if (UIManager.IsVerInspecting(3f))
			{
				if (Singleton<GameLogic>.Instance.villageMgr != null)
				{
					Singleton<GameLogic>.Instance.villageMgr.RandomNewBackNewVer(3f);
				}
				return;
			}
			if (UIManager.IsVerInspecting(4f))
			{
				if (Singleton<GameLogic>.Instance.villageMgr != null)
				{
					Singleton<GameLogic>.Instance.villageMgr.RandomNewBackNewVer(4f);
				}
				return;
			}
		}
		Save();
	}

	private void Refresh()
	{
		AudioManager.instance.pauseAll(_pause: true);
		try
		{
			// Exceptions here are swallowed so the refresh below still runs.
			Vibrator.Open();
		}
		catch (Exception)
		{
		}
		if (Tools.inst.IsFullScreenUIOpen())
		{
			Tools.inst.RemoveAllUI();
		}
		UIManager.get().UpdateSlotsUI();
		if (Singleton<GameLogic>.Instance.coinMgr != null)
		{
			Singleton<GameLogic>.Instance.coinMgr.Refresh();
		}
		if (Singleton<GameLogic>.Instance.ui != null)
		{
			Singleton<GameLogic>.Instance.ui.OnShow();
			Singleton<GameLogic>.Instance.ui.ResumeXDMTimeCounter(0);
		}
	}

	private void HandleOfflineReward()
	{
		RestoreGrade.CheckRestore();
		if (!File.Exists(HelperPath.GetPath_SaveFile_Time()))
		{
			return;
		}
		string s = File.ReadAllText(HelperPath.GetPath_SaveFile_Time());
		if (string.IsNullOrEmpty(s))
		{
			return;
		}
		// The file holds a UTC stamp written by Save. A malformed stamp makes ParseExact throw out
		// of this method.
		TimeSpan timeSpan = DateTime.UtcNow - DateTime.ParseExact(s, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal |
DateTimeStyles.AdjustToUniversal);
		int num = (int)timeSpan.TotalSeconds;
		// The first 600s away pay nothing. At 1000s away, num2 is 400. Payout starts at 610s
		// because of the 10-second minimum. A clock set back gives a negative num and no reward.
		int num2 = Mathf.Max(0, num - showOfflinePanelGapTime);
		if (num > showOfflinePanelGapTime && num2 >= 10)
		{
			CollectionUtils.AddCount<int>(PlayerData.instance.currentSlotDataModel.resDic, 1, num2);
			Finance_IAA.Earn(num2, "gold", "ReasonsLate", "leftTime" + num.ToString());
			// Refresh runs when the dialog invokes this callback.
			UIManager.Instance.Open<UI_OfflineRewardDlg>().Init(num2, delegate
			{
				Refresh();
			});
			if (Tools.inst.IsFullScreenUIOpen())
			{
				Tools.inst.RemoveAllUI();
			}
		}
	}

	private void OnApplicationFocus(bool focus)
	{
		if (focus)
		{
			HandleOfflineReward();
		}
		else
		{
			// Losing focus stores the time, and regaining it measures from that stored time.
			Save();
		}
	}

	private void OnApplicationQuit()
	{
		Save();
	}

	private void Save()
	{
		string s = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
		File.WriteAllText(HelperPath.GetPath_SaveFile_Time(), s);
	}
}
