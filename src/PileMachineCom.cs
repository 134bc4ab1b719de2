using DG.Tweening;
using FluffyUnderware.Curvy;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PileMachineCom : ReceiverCom
{
    public const float CASE_SPLINE_SPEED = 5f;

    public List<CurvySpline> currentSplines;

    public List<CurvySpline> lv1Splines;

    public List<CurvySpline> lv2Splines;

    public List<CurvySpline> lv3Splines;

    public List<BasePileCom> piles;

    public List<LineCom> lines;

    public GameObject casePrefab;

    public List<GameObject> lvMeshs;

    public List<Transform> enterPosList;

    public List<GameObject> tmpObjs;

    protected override void Start()
    {
        base.Start();
        // Registered here and removed by OnDestroy or Destroy.
        AppEntry.Evt.AddListener(Events.OnMachineUnlocked, OnMachineUnlocked);
    }

    private void OnDestroy()
    {
        AppEntry.Evt.RemoveListener(Events.OnMachineUnlocked, OnMachineUnlocked);
    }

    /// <summary>
    /// The chapter's piles open with the pile machine's model.
    /// </summary>
    public void InitPiles(PileModel m)
    {
        foreach (BasePileCom pile in piles)
        {
            // Every pile gets the same model object and is marked unlocked.
            pile.val.model = m;
            pile.val.unlocked = true;
        }
    }

    public void Init(PileModel m)
    {
        RefreshLvMeshs();
    }

    public void Destroy()
    {
        OnDestroy();
    }

    private void OnMachineUnlocked(object[] args)
    {
        RefreshLvMeshs();
    }

    public override void Receive(int num, Vector3 pos)
    {
        CreateCaseAndSendToSpline();
    }

    public void CreateCaseAndSendToSpline()
    {
        GameObject go = UnityEngine.Object.Instantiate(Mgr.assetMgr.LoadFromResource<GameObject>(eAssetType.Prefab, ePropId.BoxPotato.ToString()));
        int num = 0;
        CurvySpline targetSpline = GetTargetSpline();
        go.transform.SetParent(targetSpline.transform);
        // The range holds the one value CASE_SPLINE_SPEED. The box is inserted at index
        // 0, raised 1.72 and turned 90° about y.
        StartCoroutine(targetSpline.InsertGoAndFollowAt(num, go, delegate
        {
            OnSplineFinish(go);
        }, UnityEngine.Random.Range(CASE_SPLINE_SPEED, CASE_SPLINE_SPEED), new Vector3(0f, 1.72f, 0f), Quaternion.Euler(0f, 90f, 0f)));
    }

    public override bool CanReceive()
    {
        // num is always 0, so this is true whenever the max pile number is positive. The pile
        // machine holds as many piles as its level.
        int num = 0;
        int maxPileNum = DataStatic.pileMachineLevel;
        return num < maxPileNum;
    }

    public void RefreshLvMeshs()
    {
        for (int i = 0; i < lvMeshs.Count; i++)
        {
            // Mesh i shows only while i is below the level: level 2 shows meshes 0 and 1 and hides
            // the rest.
            lvMeshs[i].SetActive(i < DataStatic.pileMachineLevel);
        }
    }

    /// <summary>
    /// One of the current level's splines, at random.
    /// </summary>
    public CurvySpline GetTargetSpline()
    {
        // The int overload of Random.Range excludes its max, so the index runs from 0 to Count −
        // 1.
        return currentSplines[UnityEngine.Random.Range(0, currentSplines.Count)];
    }

    private void OnSplineFinish(GameObject go)
    {
        GameObject tmpObj = new GameObject();
        tmpObj.transform.SetParent(lines[0].currentSpline.transform);
        tmpObj.transform.position = lines[0].currentSpline.GetPositionClosestTo(go.transform.position);
        tmpObj.transform.SetParent(transform);
        tmpObj.AddComponent<TaskCCom>().Insert(new STask(delegate
        {
            tmpObj.GetComponent<TaskCCom>().commonTask.AnimMove(tmpObj.transform.position, lines[0].pileMachinesAnimationPositions.point1.transform.position, 1.3f, Ease.Linear, delegate
            {
                UnityEngine.Object.Destroy(tmpObj);
                lines[0].curCarrierNum++;
                go.transform.SetParent(lines[0].pileMachinesAnimationPositions.point1.transform);
                SoLogger.Log("go local position of parent " + go.transform.parent.parent.name);
                // The box is retagged, given BoxPotato's item data and set to follow point1, 1.7
                // above it, with unit scale and no rotation.
                go.tag = "Props";
                go.GetComponent<PropCom>().Init(Mgr.protoMgr.GetData().m_ItemData.Find(item => item.Id == (int)ePropId.BoxPotato));
                go.AddComponent<FollowObjectUpdate>().Init(lines[0].pileMachinesAnimationPositions.point1.transform);
                go.transform.localPosition = new Vector3(0f, 1.7f, 0f);
                go.transform.localScale = new Vector3(1f, 1f, 1f);
                go.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            });
        }, () => false));
    }
}
