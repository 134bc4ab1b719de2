/*
 * Shows a supermarket's lock and unlock state by level and sends clicks to the tutorial. Init
 * turns every Lock object on and every UnLock object off, then applies the model's level. The same
 * update runs again on each UpdateSupermarketInfo event until the object is destroyed. A click
 * either hides the top screen and starts the forklift greeting, or fires a tutorial step worked
 * out from the parent object's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class SupermarketCom : BaseObjectCom
{
    private SuperMarketModel _superMarketModel;

    public List<GoodsShelvesCom> GoodsShelves;

    public List<GameObject> Lock;

    public List<GameObject> UnLock;

    public ParticleSystem unlockEff;

    public GameObject unlockSignal;

    public GameObject unlockBuild;

    public SupermarketForkliftCom forkliftCom;

    public PotatoManagerCom SMManager;

    public void OnEnable()
    {
    }

    public void Init(SuperMarketModel superMarketModel)
    {
        InitEvents();
        _superMarketModel = superMarketModel;
        Lock.ForEach(delegate (GameObject l)
        {
            l.gameObject.SetActive(true);
        });
        UnLock.ForEach(delegate (GameObject l)
        {
            l.gameObject.SetActive(false);
        });
        UpdateSupermarketInfo();
    }

    private void InitEvents()
    {
        AppEntry.Evt.AddListener(Events.UpdateSupermarketInfo, SuperInfoCB);
    }

    private void OnDestroy()
    {
        AppEntry.Evt.RemoveListener(Events.UpdateSupermarketInfo, SuperInfoCB);
    }

    private void SuperInfoCB(object[] param)
    {
        UpdateSupermarketInfo();
    }

    private void UpdateSupermarketInfo()
    {
        if (_superMarketModel.Level > 1)
        {
            ParticleSystem componentInChildren = GetComponentInChildren<ParticleSystem>();
            // The first child particle system stays under this object when it is tagged Level1;
            // otherwise it moves to the scene root. unlockEff then plays under it.
            componentInChildren.transform.parent = transform.CompareTag("Level1") ? transform : null;
            // Only objects whose parent is tagged Level1 flip here, and Level2 objects flip in the
            // next block; level 3 runs both blocks.
            Lock.ForEach(delegate (GameObject l)
            {
                if (l.transform.parent.CompareTag("Level1"))
                {
                    l.gameObject.SetActive(false);
                }
            });
            UnLock.ForEach(delegate (GameObject l)
            {
                if (l.transform.parent.CompareTag("Level1"))
                {
                    l.gameObject.SetActive(true);
                }
            });
            unlockEff.Play();
            unlockEff.transform.SetParent(componentInChildren.transform);
            base.BackEffAni(unlockBuild);
            base.ShowEffAni(unlockSignal);
        }
        if (_superMarketModel.Level > 2)
        {
            ParticleSystem componentInChildren2 = GetComponentInChildren<ParticleSystem>();
            bool isLevel2 = transform.CompareTag("Level2");
            componentInChildren2.transform.parent = (isLevel2 ? transform : null);
            Lock.ForEach(delegate (GameObject l)
            {
                if (l.transform.parent.CompareTag("Level2"))
                {
                    // Shadow casters and the opening animation change only when this object itself
                    // is tagged Level2.
                    if (isLevel2)
                    {
                        ShadowLightMgr.I.RemoveStaticShadowCaster(l, intervene: true);
                    }
                    l.gameObject.SetActive(false);
                }
            });
            UnLock.ForEach(delegate (GameObject l)
            {
                if (l.transform.parent.CompareTag("Level2"))
                {
                    l.gameObject.SetActive(true);
                    if (isLevel2)
                    {
                        base.OpenAniWork(l.transform);
                        ShadowLightMgr.I.AddStaticShadowCaster(l);
                    }
                }
            });
            unlockEff.Play();
            unlockEff.transform.SetParent(componentInChildren2.transform);
        }
    }

    public override void OnClick()
    {
        PririTo.UIObject top = Mgr.uiMgr.GetTopLayer();
        if (SMManager != null && top != null)
        {
            top.gameObject.SetActive(false);
            // mainId is the last character of the parent's name read as a number, so Market3 gives
            // 3. int.Parse throws when that character is not a digit.
            int mainId = int.Parse(transform.parent.gameObject.name.Substring(transform.parent.gameObject.name.Length - 1));
            int subId = 0;
            // When the first Lock object is hidden, subId is 2 at level 2 and 1 at level 1;
            // otherwise it stays 0.
            if (_superMarketModel.Level == 2 && !Lock[0].activeInHierarchy)
            {
                subId = 2;
            }
            else if (_superMarketModel.Level == 1 && !Lock[0].activeInHierarchy)
            {
                subId = 1;
            }
            AppEntry.Evt.FireEvent(Events.OnTutorial, mainId, subId);
            // The top screen comes back once the forklift's greeting ends.
            forkliftCom.init(SMManager, () => top.gameObject.SetActive(true));
            return;
        }
        int num;
        int num2;
        int result;
        // A parent name ending in a digit from 1 to the shelf count gives 100 at level 1 or 200
        // otherwise, plus 2: level 1 fires (100, 102). Any other name fires (0, 1).
        if (int.TryParse(transform.parent.name.Last().ToString(), out result) && result > 0 && result <= GoodsShelves.Count)
        {
            num = ((_superMarketModel.Level == 1) ? 100 : 200);
            num2 = 2 + num;
        }
        else
        {
            num = 0;
            num2 = 1 + num;
        }
        AppEntry.Evt.FireEvent(Events.OnTutorial, num, num2);
    }
}
