using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Props shown on the maps, waiting for a helper to take them.
/// </summary>
public class PropShowPool
{
    public static readonly PropShowPool I = new PropShowPool();

    public readonly PropShowList ShowList = new PropShowList();
}

public class PropShowList : List<PropInfo>
{
    public bool TryRemove(PropInfo p)
    {
        return Remove(p);
    }
}

public enum STATUS_NODE
{
    NONE,
    PICKED
}

/// <summary>
/// The map being played is the current chapter; a helper's tap on the screen plays the touch
/// effect there.
/// </summary>
public class BInfoProvider
{
    public static readonly BInfoProvider I = new BInfoProvider();

    public int CurMapId
    {
        get
        {
            ChapterInfo chapter = DataStatic.player.CurrentChapter();
            return chapter == null ? 0 : chapter.id;
        }
    }

    public void HelpreScreenClick(Vector3 pos, float scale)
    {
        AppEntry.Evt.FireEvent(Events.PlayTouchParticle, pos, scale);
    }
}

public class PropInfoProvider
{
    public static readonly PropInfoProvider I = new PropInfoProvider();

    /// <summary>
    /// A helper works on a map once the map's machine of the same id is unlocked.
    /// </summary>
    public bool CheckGaocao(int helper, int mapId)
    {
        ChapterInfo chapter = DataStatic.player.playerInfo.chapters?.Find(c => c.id == mapId);
        return chapter != null && chapter.machines != null && chapter.machines.Exists(m => m.dataId == helper && m.isUnlocked);
    }
}
