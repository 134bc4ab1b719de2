using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// A model that keeps one saved record, a BaseSaveInfo, in PlayerPrefs under its eKeys key:
/// Load fills the model's own Info object from the save, Save writes it through Mgr.saveMgr.
/// </summary>
public abstract class SaveModel
{
    protected abstract eKeys Key { get; }

    protected abstract BaseSaveInfo Info { get; }

    /// <summary>
    /// Whether PlayerPrefs holds the key; log says so in the log when it does not.
    /// </summary>
    public bool CheckPrefs(string key, bool log = true)
    {
        bool has = PlayerPrefs.HasKey(key);
        if (!has && log)
        {
            Debug.Log($"没有存档：{key}");
        }
        return has;
    }

    /// <summary>
    /// A record that was never saved fills as its defaults (BaseSaveInfo.Fill of null).
    /// </summary>
    public void Load()
    {
        string json = PlayerPrefs.GetString(Key.ToString());
        Info.Fill(string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject(json, Info.GetType()));
    }

    public void Save()
    {
        Mgr.saveMgr.Save(Key, Info);
    }
}

public class PlayerModel : SaveModel
{
    public PlayerInfo playerInfo;

    protected override eKeys Key => eKeys.PlayerInfo;

    protected override BaseSaveInfo Info => playerInfo;

    /// <summary>
    /// A new save: one chapter for each ChapterData row, by Order, the first unlocked.
    /// </summary>
    public void InitNewPlayer()
    {
        playerInfo.InitDefault();
        playerInfo.SetChapters(Mgr.protoMgr.GetData().m_ChapterData.OrderBy(d => d.Order).Select((d, i) =>
        {
            ChapterInfo chapter = new ChapterInfo { id = d.Id, isUnlocked = i == 0 };
            chapter.InitDefault();
            return chapter;
        }).ToList());
        Save();
    }

    /// <summary>
    /// The chapter being played: the last unlocked one; null before any.
    /// </summary>
    public ChapterInfo CurrentChapter()
    {
        return playerInfo.chapters?.FindLast(c => c.isUnlocked);
    }

    /// <summary>
    /// Money is the current chapter's; every other prop is counted in gems.
    /// </summary>
    public bool IsEnough(ePropId id, System.Numerics.BigInteger num)
    {
        if (id == ePropId.Money)
        {
            ChapterInfo chapter = CurrentChapter();
            return chapter != null && chapter.GetMoney() >= num;
        }
        return playerInfo.GetGem() >= num;
    }

    /// <summary>
    /// Takes num of the prop away (reason says what for) and saves when asked; notify tells the
    /// screens the currency changed: the amount and the prop.
    /// </summary>
    public void Subtract(ePropId id, System.Numerics.BigInteger num, int reason, bool save, bool notify, object args)
    {
        if (id == ePropId.Money)
        {
            ChapterInfo chapter = CurrentChapter();
            chapter.SetMoney(chapter.GetMoney() - num);
        }
        else
        {
            playerInfo.SetGem((int)(playerInfo.GetGem() - num));
        }
        if (save)
        {
            Save();
        }
        if (notify)
        {
            AppEntry.Evt.FireEvent(Events.OnCurrencyChange, num, id);
        }
    }
}

public class PlayerRecordModel : SaveModel
{
    public PlayerRecordInfo playerRecordInfo;

    protected override eKeys Key => eKeys.PlayerRecordInfo;

    protected override BaseSaveInfo Info => playerRecordInfo;

    public void InitNewPlayerRecord()
    {
        playerRecordInfo.InitDefault();
        Save();
    }
}

public class TutorialModel : SaveModel
{
    public TutorialInfo tutorialInfo;

    protected override eKeys Key => eKeys.TutorialInfo;

    protected override BaseSaveInfo Info => tutorialInfo;

    /// <summary>
    /// A player who has no tutorial record yet is new to it.
    /// </summary>
    public bool IsNew()
    {
        return !CheckPrefs(Key.ToString(), false);
    }

    public void InitNewPlayer()
    {
        tutorialInfo.InitDefault();
        Save();
    }
}

public class ShopModel : SaveModel
{
    public ShopInfo shopInfo;

    protected override eKeys Key => eKeys.ShopInfo;

    protected override BaseSaveInfo Info => shopInfo;
}
