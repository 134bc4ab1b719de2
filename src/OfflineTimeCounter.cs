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
		PririToMgrProxy.AddUpdateListener(OnUpdate);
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
		Save();
	}

	private void Refresh()
	{
		Mgr.audioMgr.PauseAll(false);
		try
		{
			// Exceptions here are swallowed so the refresh below still runs.
			VibrationUtils.Vibrate();
		}
		catch (Exception)
		{
		}
		// The coins and the main screen show the gold paid. The main screen is found in the scene:
		// the earnings screen took its place in its layer.
		MainPanelCom ui = FindObjectOfType<MainPanelCom>();
		if (ui != null)
		{
			ui.mainPanel.OnShow();
		}
	}

	private void HandleOfflineReward()
	{
		if (!File.Exists(PathUtils.GetPath_SaveFile_Time()))
		{
			return;
		}
		string s = File.ReadAllText(PathUtils.GetPath_SaveFile_Time());
		if (string.IsNullOrEmpty(s))
		{
			return;
		}
		// The file holds a UTC stamp written by Save. A malformed stamp makes ParseExact throw out
		// of this method.
		TimeSpan timeSpan = DateTime.UtcNow - DateTime.ParseExact(s, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal |
DateTimeStyles.AdjustToUniversal);
		int secondsAway = (int)timeSpan.TotalSeconds;
		// The first 600s away pay nothing. At 1000s away, reward is 400. Payout starts at 610s
		// because of the 10-second minimum. A clock set back gives a negative secondsAway and
		// no reward.
		int reward = Mathf.Max(0, secondsAway - showOfflinePanelGapTime);
		// The gold is the current chapter's: with no chapter there is none to pay into.
		ChapterInfo chapter = DataStatic.player.CurrentChapter();
		if (secondsAway > showOfflinePanelGapTime && reward >= 10 && chapter != null)
		{
			chapter.SetMoney(chapter.GetMoney() + reward);
			// The time away is paid: it is measured again from now.
			Save();
			Mgr.analyMgr.Earn(reward, "gold", "ReasonsLate", "leftTime" + secondsAway.ToString());
			// Refresh runs when the dialog invokes this callback.
			Mgr.uiMgr.Add<OfflinePanel>().Init(reward, delegate
			{
				Refresh();
			});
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
		string s = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		File.WriteAllText(PathUtils.GetPath_SaveFile_Time(), s);
	}
}
