/*
 * Decides when the red notification dots on the manager, shop, map, job and seat entries show, and
 * sends the results as events. The singleton's constructor subscribes InspectAll to RedPointEvent.
 * InspectAll runs the three inspect methods and then the job and seat checks. Each inspect method
 * stays silent while the guide is unfinished and the current pop level lies within the save's
 * instruction range. It also stays silent while the full-screen guide is locked or at its
 * CountChest step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using DG.Tweening;
using MoreMountains.NiceVibrations;


public class RedPointManager : IDisposable
{
    //模块实例，用于调用代码部分的方法
    static readonly RedPointManager inst = new RedPointManager();

    public static RedPointManager Inst => inst;

    private RedPointManager()
    {
        InitEvent();
    }

    private eInspectRedPointType insType = eInspectRedPointType.Manager;

    public void InspectAll()
    {
        InspectManager();
        InspectShop();
        InspectMap();

        // The job dot appears only when the player is not entering the next chapter. The map
        // reward level must also not exceed the current level once the full-screen guide has
        // ended, or the current chapter before that.
        if (!MapManager.Inst.GetEnterNextChapter() && MapManager.Inst.GetMapRewardLevel() <= (FullScreenGuideManager.Instance.CurGuideStep == EnumFullScreenGuideStep.End ? MapManager.Inst.GetCurLevel() : MapManager.Inst.GetChapter()))
        {
            Job.instance.ShowRedPoint();
        }

        if(EatheringStageIntroPopMgr.Inst.CheckHasProduce())AppEntry.Evt.FireEvent(Events.InspectRedPoint, (int)eInspectRedPointType.SubSeat, "SubSeat");
        if (EatheringStageIntroPopMgr.Inst.CheckHasProduce())AppEntry.Evt.FireEvent(Events.InspectRedPoint, (int)eInspectRedPointType.Seat, "Seat");

    }


    private void InitEvent()
    {
        AppEntry.Evt.AddListener(Events.RedPointEvent, InspectAll);

    }


    public void InspectManager()
    {
        eInspectRedPointType currentType = PopLvlManager.Inst.Get_PopLvl();
        UserData playerData = UserDataManager.Inst.GetData();
        // During the unfinished guide, pop levels from InstruTypeMin up to but not including
        // InstruTypeLimmit get no dot updates.
        if (!playerData.GuideFlag.guideFin && currentType < playerData.InstruTypeLimmit && currentType >= playerData.InstruTypeMin)
        {
            return;
        }
        if (!FullScreenGuideManager.Instance.GetIsUnlockFullScreenGuide() || FullScreenGuideManager.Instance.CurGuideStep == EnumFullScreenGuideStep.CountChest)
        {
            return;
        }
        bool has = false;
        //管理员是否有闲置
        List<ManagerModel> ManagerModels = ManagerModel.Instance.GetManagerCardModels().FindAll(e => e.Unlock);
        for (int i = 0; i < ManagerModels.Count; i++)
        {
            ManagerModel man = ManagerModels[i];
            // One idle unlocked manager is enough to show the dot.
            if (man.ProductStatus == EProductStatus.None)
            {
                has = true;
                break;
            }
        }
        AppEntry.Evt.FireEvent(Events.ManagerRecend, has, string.Empty);

    }
    public void InspectShop()
    {
        eInspectRedPointType currentType = PopLvlManager.Inst.Get_PopLvl();
        UserData playerData = UserDataManager.Inst.GetData();
        if (!playerData.GuideFlag.guideFin && currentType < playerData.InstruTypeLimmit && currentType >= playerData.InstruTypeMin)
        {
            return;
        }
        if (!FullScreenGuideManager.Instance.GetIsUnlockFullScreenGuide() || FullScreenGuideManager.Instance.CurGuideStep == EnumFullScreenGuideStep.CountChest)
        {
            return;
        }
        ShopDataMgr shopData = ShopDataMgr.Instance;
        bool goldAd = shopData.IsShopAdReady(ShopItemType.OfflineManager) || shopData.IsShopAdReady(ShopItemType.Money);
        bool giftBag = shopData.IsShopAdReady(ShopItemType.GiftBag);
        giftBag |= shopData.IsShopAdReady(ShopItemType.Chest);
        giftBag |= shopData.IsShopAdReady(ShopItemType.Gem);
        giftBag |= shopData.IsShopAdReady(ShopItemType.Coupon);
        giftBag |= shopData.IsShopAdReady(ShopItemType.ConstructionPoints);

        // Free ad claims still left today.
        int chiliFreeAd = UserDataManager.Inst.GetData().AdvertisingSheetGetTimes - UserDataManager.Inst.GetData().AdvertisingSheetGetCount;
        int chiliKelp = UserDataManager.Inst.GetData().ChiliKelpCount;
        int chiliAlgae = UserDataManager.Inst.GetData().ChiliAlgaeCount;

        List<bool> chiliShopTypes = new List<bool>() {
            chiliFreeAd>0,
            chiliAlgae  >= 6,
            chiliKelp >= 8,
        };

        AppEntry.Evt.FireEvent(Events.RefreshShopPanel);

        // Shows the shop dot when any ad is ready or any chili threshold is met: free claims left,
        // at least 6 algae, or at least 8 kelp.
        AppEntry.Evt.FireEvent(Events.ShopRecend, goldAd || giftBag || chiliShopTypes.Contains(true), string.Empty);
    }

    public void InspectMap()
    {
        eInspectRedPointType currentType = PopLvlManager.Inst.Get_PopLvl();
        UserData playerData = UserDataManager.Inst.GetData();
        if (!playerData.GuideFlag.guideFin && currentType < playerData.InstruTypeLimmit && currentType >= playerData.InstruTypeMin)
        {
            return;
        }
        if (!FullScreenGuideManager.Instance.GetIsUnlockFullScreenGuide() || FullScreenGuideManager.Instance.CurGuideStep == EnumFullScreenGuideStep.CountChest)
        {
            return;
        }
        // Raises the saved upper bound used by the early-return checks of all three inspect
        // methods.
        if (!playerData.GuideFlag.guideFin)
            playerData.InstruTypeLimmit = eInspectRedPointType.Max;

        bool isActive = SystemsInfo.IsUnlockSystem(ESystems.Map);

        // Unlike InspectAll, a positive EventGuideSkip also selects the current level over the
        // current chapter.
        AppEntry.Evt.FireEvent(Events.RedPointCtrl, isActive && !MapManager.Inst.GetEnterNextChapter() && MapManager.Inst.GetMapRewardLevel() <= (FullScreenGuideManager.Instance.CurGuideStep == EnumFullScreenGuideStep.End || UserDataManager.Inst.GetData().EventGuideSkip > 0 ? MapManager.Inst.GetCurLevel() : MapManager.Inst.GetChapter()), ESystems.Map.ToString());

    }

    //删除&释放
    public void Dispose()
    {

    }
}
