/*
 * Serializable save record of a player's currencies, construction points, chapters, managers,
 * buffs, missions, and shop and workshop state, read and written through plain getters and
 * setters. InitDefault supplies the starting balances and empty collections for a new save.
 * SetManagers is the only setter with logic. Before storing the list, it copies each manager's
 * priority from the manager table in Mgr.protoMgr, so matching managers carry the table's
 * priority.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerInfo : BaseSaveInfo
{
    public int gem;
    public int orderCoin;
    public int ConstructionPoints = 0;
    public string createDataStr;
    public List<ChapterInfo> chapters;
    public List<ManagerInfo> managers;
    public List<BuffInfo> buffs;
    public List<MissionInfo> currentMissions;
    public SupermarketInfo supermarketInfo;
    public WorkShopInfo workShopInfo;
    public PropInfo slotRewardInfo;
    /// <summary>
    /// Created inline, so a new instance has a non-null UserData even before InitDefault runs.
    /// </summary>
    public UserData userData = new UserData();
    
    /// <summary>
    /// Starting balances for a new save are 200 gems and 2000 order coins. buffs and slotRewardInfo
    /// stay null until set elsewhere; a new player's chapters are set by PlayerModel.InitNewPlayer.
    /// </summary>
    public override void InitDefault()
    {
        gem = 200;
        orderCoin = 2000;
        managers = new List<ManagerInfo>();
        currentMissions = new List<MissionInfo>();
        supermarketInfo = new SupermarketInfo();
        workShopInfo = new WorkShopInfo();
    }

    /// <summary>
    /// Returns the stored list itself, not a copy, so callers that add or remove entries change the
    /// save data directly.
    /// </summary>
    public List<ChapterInfo> GetAllChapters()
    {
        return chapters;
    }

    public List<ManagerInfo> GetAllManagers()
    {
        return managers;
    }
    public void SetChapters(List<ChapterInfo> cs)
    {
        chapters = cs;
    }
    public void SetManagers(List<ManagerInfo> ms)
    {
        // Each table row is matched by Id against the incoming list. For example, a row with Id 3
        // and Priority 5 sets priority 5 on the manager whose id is 3. Managers without a row keep
        // their priority.
        var managerDatas = Mgr.protoMgr.GetData().m_ManagerData;
        for (var i = 0; i < managerDatas.Count; i++)
        {
            // With a null list nothing changes here and managers becomes null. Find returns only
            // the first manager with a given id, so a duplicate id keeps its old priority.
            var manager = ms?.Find(e => e.id == managerDatas[i].Id);
            if (manager != null)
            {
                manager.priority = managerDatas[i].Priority;
            }
        }
        // The list is stored by reference after its priorities are written.
        managers = ms;
    }




    public int GetGem()
    {
        return gem;
    }
    /// <summary>
    /// Stores the value as given, with no lower bound, so checking that the balance covers a cost
    /// must happen before calling.
    /// </summary>
    public void SetGem(int g)
    {
        gem = g;
    }

    
    public int GetOrderCoin()
    {
        return orderCoin;
    }
    public void SetOrderCoin(int c)
    {
        orderCoin = c;
    }
    
    public void SetConstructionPoints(int v)
    {
        ConstructionPoints = v;
    }

    public int GetConstructionPoints()
    {
        return ConstructionPoints;
    }
    
    public void Log()
    {
    }

    public void UpdateManager()
    {
    }
}
