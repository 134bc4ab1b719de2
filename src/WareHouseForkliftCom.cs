/*
 * A forklift that collects finished cases from its lines, stacks them on itself in a grid and
 * hands them round the warehouse piles, adding the count to the saved warehouse stock. GoToTake
 * gathers each line's waiting cases through TakeObj, then GoToGive empties the stack with Take,
 * updates stock, fires ChangeWareHouseProps and calls Free. The forklift also listens to that same
 * event and restyles its case prefabs, so every firing changes the look of the cases it creates
 * afterwards. The listener is added in Start and removed in OnDestroy.
 */
using FluffyUnderware.Curvy;
using System;
using System.Collections.Generic;
using UnityEngine;

public class WareHouseForkliftCom : ForkliftCom
{
    public List<LineCom> takeLines;
    public List<WareHousePileCom> giveWareHousePiles;

    public ePropId currentCaseType;
    public GameObject cuttedPrefab;
    public GameObject friedPrefab;
    public GameObject packedPrefab;


    protected override void Start()
    {
        base.Start();

        InitEvent();
    }

    private void InitEvent()
    {
        AppEntry.Evt.AddListener(Events.ChangeWareHouseProps, ChangeWareHouseProps);
    }

    private void ChangeWareHouseProps(object[] param)
    {
        ePropId currentType = (ePropId)param[0];
        // GoToGive derives this stage as the case type's offset from ePropId.Cutted, so param[1]
        // must be castable to eTransformType.
        eTransformType stage = (eTransformType)param[1]; //Eg cut, fried and pack

        switch (stage)
        {
            case eTransformType.Cutted:
                // The mesh is changed on the prefab itself, so every case instantiated from it
                // later gets the new mesh.
                cuttedPrefab.GetComponent<MeshFilter>().mesh = GAME_VALUE.GetPropMeshByProp(currentType);

                break;

            case eTransformType.Fried:

                friedPrefab.GetComponent<MeshFilter>().mesh = GAME_VALUE.GetPropMeshByProp(currentType);
                friedPrefab.GetComponent<MeshRenderer>().material = GAME_VALUE.GetPropMatByProp(currentType);

                break;

            case eTransformType.Packed:


                packedPrefab.GetComponent<MeshFilter>().mesh = GAME_VALUE.GetPropMeshByProp(currentType);

                break;
        }
   
    }

    private void DestroyEvents()
    {
        AppEntry.Evt.RemoveListener(Events.ChangeWareHouseProps, ChangeWareHouseProps);
    }

    /// <summary>
    /// The cases waiting at the ends of its lines, made by each line's newest built machine, come
    /// onto the forklift and go on to the warehouse.
    /// </summary>
    public override void GoToTake()
    {
        foreach (LineCom line in takeLines)
        {
            // Lines with no waiting cases are skipped.
            if (line.curCarrierNum > 0)
            {
                // The case type is the output of the line's newest unlocked machine. Each TakeObj
                // call overwrites currentCaseType, so when several lines give cases, the last
                // line's type labels the whole stack in GoToGive.
                TakeObj(null, line.curCarrierNum, (ePropId)line.GetNewestUnlockedMachine().model.data.OutPropType);
                line.curCarrierNum = 0;
                // The boxes shown at the line's pile point are destroyed, because those cases now
                // sit on the forklift.
                foreach (Transform box in line.pileMachinesAnimationPositions.point1.transform)
                {
                    Destroy(box.gameObject);
                }
            }
        }

        GoToGive();
    }

    /// <summary>
    /// The cases on the forklift go into the warehouse piles and the chapter's warehouse, which
    /// hears of them; the forklift is then free to take again.
    /// </summary>
    public override void GoToGive()
    {
        int num = AddedList.Count;
        if (num > 0)
        {
            Take(num);
            // If the stock has no entry for this type, one is created with zero before the cases
            // are added.
            PropInfo stock = WareHouseData.Props().Find(p => p.PropId == (int)currentCaseType);
            if (stock == null)
            {
                WareHouseData.Props().Add(stock = PropInfo.GetNew(currentCaseType, 0));
            }
            stock.PropNum += num;
            AppEntry.Evt.FireEvent(Events.ChangeWareHouseProps, currentCaseType, (eTransformType)(currentCaseType - ePropId.Cutted), DataStatic.player.CurrentChapter().id);
        }

        // Free runs even when nothing was carried.
        Free();
    }

    public void TakeObj(GameObject prefab, int num, ePropId t)
    {
        GameObject prefab2 = GetPrefabByType(t);


        for (int i = 0; i < num; i++)
        {
            GameObject x = GameObject.Instantiate(prefab2, transform);
            // The grid holds three cases per row, each row 0.5 further back: the fourth case
            // (count 3) goes to x 0, z -0.5.
            int zAxisIncrease = (AddedList.Count + 0) / 3;

            x.transform.localPosition = new Vector3(0.3f * ((AddedList.Count + 0) % 3),
                0.4f, -0.5f * zAxisIncrease);

            currentCaseType = t;

            AddedList.Add(x);
        }

        // The best warehouse is told the whole count at once, after all cases are placed.
        WorldManager.Instance.GetBestWarehouse().TakingCase(num);


    }

    public override void Take(int num)
    {
        for (int i = 0; i < num; i++)
        {
            // The loop stops early if fewer than num cases are held.
            if (AddedList.Count == 0)
            {
                break;
            }

            int last = AddedList.Count - 1;
            GameObject x = AddedList[last];

            AddedList.RemoveAt(last);

            // Unity defers Destroy to the end of the frame, so x.transform.position is still
            // readable below.
            GameObject.Destroy(x);


            // The cases go round the piles: pile i gets the case for loop step i, past the last
            // pile the first again, and shows it.
            giveWareHousePiles[i % giveWareHousePiles.Count].WareHouseReceive(1, currentCaseType, x.transform.position);
            giveWareHousePiles[i % giveWareHousePiles.Count].model.caseNum += 1;

            giveWareHousePiles[i % giveWareHousePiles.Count].UpdateStatus();
        }


    }

    public override void Give(int num)
    {
        for (int i = 0; i < num; i++)
        {

            // At most four cases are loaded; further requests wait.
            if (AddedList.Count == 4)
            {
                //Stop give to truck piles wait until has idle place

                break;
            }

            //Add to packs

            GameObject prefab = GetPrefabByType(currentCaseType);
            GameObject x = GameObject.Instantiate(prefab, transform);
            int zAxisIncrease = (AddedList.Count + 0) / 3;

            x.transform.localPosition = new Vector3(0.3f * ((AddedList.Count + 0) % 3),
                0.4f, -0.5f * zAxisIncrease);

            AddedList.Add(x);

            //Remove from source

            giveWareHousePiles[i % giveWareHousePiles.Count].model.caseNum -= 1;
            giveWareHousePiles[i % giveWareHousePiles.Count].UpdateStatus();
        }

    }

    public GameObject GetPrefabByType(ePropId t)
    {
        switch (t)
        {
            case ePropId.Cutted:
                return cuttedPrefab;

            case ePropId.Fried:

                return friedPrefab;

            case ePropId.Packed:

                return packedPrefab;
        }

        return null;
    }

    public override int GetCurrentCaseNum()
    {
        // Integer division: seven held cases count as 1.
        return AddedList.Count / 4;
    }

    public int GetMaxCasePileIndex()
    {
        int id = 0;

        // Returns the idx of the first idle pile, or 0 when no pile is idle.
        for (int i = 0; i < WorldManager.Instance.GetWareHouse().GetComponentsInChildren<WareHousePileCom>(true).Length; i++)
        {
            WareHousePileCom p = WorldManager.Instance.GetWareHouse().
                       GetComponentsInChildren<WareHousePileCom>(true)[i];

            if (p.model.explandState == (int)eState.State_Idle)
            {
                id = p.model.idx;

                break;
            }
        }

        return id;
    }

    //Max number boxses types in one time

    public int GetMaxTransportNum()
    {
        // With an idle pile idx of 2, this gives 3 × MAX_FOOD_TYPE.
        return (GetMaxCasePileIndex() + 1) * WareHousePileModel.MAX_FOOD_TYPE;
    }

    protected override void OnDestroy()
    {
        DestroyEvents();
    }
}
