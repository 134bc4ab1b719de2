/*
 * Drives one forklift that carries cases from supply piles to piles that need them, and shows its
 * load as case objects under slot transforms. Touching an unlocked pile claims occupancy flag 0 or
 * 1 in val and switches the car into ForkliftTakeState or ForkliftGiveState. Each of those moves
 * it along a spline and waits for the matching animation event. Init must run before any load or
 * capacity call, because it stores the model, builds the case objects and registers the unlock
 * listener. Take and Give only toggle slot visibility and set val.currentHold.
 */
using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;

public class ForkliftCom : BaseCarCom
{
    /// <summary>
    /// Set by Init; IsUnlocked, GetCapacity and InitCase read it, so Init has to run before them.
    /// </summary>
    private ForkliftModel model;
    /// <summary>
    /// The active flag of each slot is what Take shows and GetCurrentCaseNum counts; InitCase gives
    /// a case child to the first capacity slots.
    /// </summary>
    public List<Transform> casePosList;
    public GameObject casePrefab;
    public System.Action<int> onReachPointCb;
    public AnimCom anim;
    public Vector3 startPos;
    public Vector3 startRot;
    public const string TAKE_ANIM_EVT = "Take";
    public const string GIVE_ANIM_EVT = "Give";
    public const string TAKE_ANIM = "forklift_take";
    public const string GIVE_ANIM = "forklift_give";

    /// <summary>
    /// In "runs", "ramp" or "goTakeRamp", clicks open the debug camera view and pile triggers are
    /// ignored; ForkliftTakeState switches it to "stopramp" after its test take.
    /// </summary>
    public string currentTestState;
    public List<CurvySpline> takeSplines;
    public List<BasePileCom> takePiles;
    public List<CurvySpline> giveSplines;
    public List<BasePileCom> givePiles;

    protected virtual void Start()
    {
        InitStartPos();
    }

    protected void InitStartPos()
    {
        startPos = transform.position;
        startRot = transform.localEulerAngles;
    }

    private void InitCase()
    {
        // yscale = 10/21 ≈ 0.476 and ystartpos = -yscale × 5 ≈ -2.381; every slot moves to that
        // height, and each case, yscale tall, sits half its height higher at ≈ -2.143 so a
        // unit-high case rests on the slot.
        float yscale = 1f / 21 * 10;
        float ystartpos = -1 * yscale * 10 / 2f;
        foreach (var p in casePosList)
        {
            p.localPosition = p.localPosition.kSetY(ystartpos);
        }

        // casePosList needs at least capacity entries; each slot is hidden after its case is
        // parented to it, so cases stay invisible until Take shows their slots.
        for (int i = 0; i < model.capacity; i++)
        {
            var p = casePosList[i];
            var c = GameObject.Instantiate(casePrefab, p);
            c.kSetscale(0.9f, yscale, 0.8f);
            c.transform.localPosition = c.transform.localPosition.kSetY(ystartpos + yscale / 2f);
            p.gameObject.SetActive(false);
        }
    }

    protected override void Update()
    {
        base.Update();
    }

    public virtual void GoToTake()
    {
        this.SetState(new ForkliftTakeState(this, takeSplines, takePiles));
    }

    public virtual void GoToGive()
    {
        // The lookup returns null only for an empty list; otherwise it can fall back to the first
        // pile even when that pile is locked or full.
        var pile = GetNearestPileInNeed(givePiles);
        if (pile == null)
        {
            return;
        }
        this.SetState(new ForkliftGiveState(this, pile.spline, pile));
    }

    /// <summary>
    /// Picks the nearest unlocked pile that still needs cases. Piles 10000 or more away are
    /// ignored. If none qualifies, the index stays 0 and the first pile is returned.
    /// </summary>
    private BasePileCom GetNearestPileInNeed(List<BasePileCom> piles)
    {
        if (piles.Count == 0)
        {
            return null;
        }
        BasePileCom p = null;
        float min = 10000f;
        int nearestIndex = 0;
        for (int i = 0; i < piles.Count; i++)
        {
            p = piles[i];
            if (p.isLock || p.val.currentNeed >= p.val.model.need)
            {
                continue;
            }
            var d = Vector3.Distance(transform.position, p.transform.position);
            if (d < min)
            {
                min = d;
                nearestIndex = i;
            }
        }

        return piles[nearestIndex];
    }

    public override void OnReachPoint(int id)
    {
        base.OnReachPoint(id);
        if (onReachPointCb != null)
        {
            onReachPointCb(id);
        }
    }

    public override float GetNormalSpeed()
    {
        return GameConfig.CAR_SPEED;
    }
    
    public virtual void Init(ForkliftModel m)
    {
        model = m;
        InitCase();
        InitEvts();
    }

    public void InitEvts()
    {
        // Init and the chapter both call this; the handler is registered once.
        DestroyEvts();
        AppEntry.Evt.AddListener(Events.OnForkliftUnlock, OnForkliftUnlock);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        DestroyEvts();
    }

    public void DestroyEvts()
    {
        AppEntry.Evt.RemoveListener(Events.OnForkliftUnlock, OnForkliftUnlock);
    }

    /// <summary>
    /// args[0] must be a boxed int forklift id; other forklifts ignore the event.
    /// </summary>
    private void OnForkliftUnlock(object[] args)
    {
        var idx = (int)args[0];
        if (id == idx)
        {
            SetUnlock(true);
        }
    }

    public override void SetUnlock(bool unlock)
    {
        base.SetUnlock(unlock);

        // Only the first child of visual is toggled; with no visual or no children, only the base
        // unlock state changes.
        if (visual != null)
        {
            if (visual.childCount > 0)
            {
                var g = visual.GetChild(0);

                g.gameObject.SetActive(unlock);
            }
        }
    }

    public override bool IsUnlocked()
    {
        return model.unlocked;
    }

    public int GetCapacity()
    {
        return model.capacity;
    }

    public void PlayTakeAnim()
    {
        anim.PlayAnim(TAKE_ANIM);
    }

    public void PlayGiveAnim()
    {
        anim.PlayAnim(GIVE_ANIM);
    }

    /// <summary>
    /// Sets the held and displayed count rather than adding to it. The first num slots are shown
    /// and the rest are hidden. num &lt;= 0 hides all of them.
    /// </summary>
    public virtual void Take(int num)
    {
        val.currentHold = num;
        var cs = casePosList;
        int k = 0;
        for (int i = 0; i < cs.Count; i++)
        {
            var c = cs[i];
            if (k < num)
            {
                k++;
                c.gameObject.SetActive(true);
            }
            else
            {
                c.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Counting activeInHierarchy gives 0 while the forklift itself is inactive, and the result is
    /// capped at 15 even when more slots are shown.
    /// </summary>
    public virtual int GetCurrentCaseNum()
    {
        var cs = casePosList;
        int num = 0;
        for (int i = 0; i < cs.Count; i++)
        {
            var c = cs[i];
            if (c.gameObject.activeInHierarchy)
            {
                num++;
            }
        }

        if (num > 15)
        {
            num = 15;
        }

        return num;
    }

    public override void OnClick()
    {
        if (currentTestState == "runs" || currentTestState == "ramp" || currentTestState == "goTakeRamp")
        {
            InspectGuide();
            return;
        }
    }

    /// <summary>
    /// The cases given leave the forklift: it holds and shows the rest.
    /// </summary>
    public virtual void Give(int num)
    {
        Take(val.currentHold - num);
    }

    /// <summary>
    /// This runs every physics step while overlapping, so the occupancy flags let each pile kind
    /// start a state once: a suppile claims flag 0 and takes, and any other unlocked kind except
    /// getpile claims flag 1 and gives. While a flag stays occupied, later calls return early.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (currentTestState == "runs" || currentTestState == "ramp" || currentTestState == "goTakeRamp")
        {
            return;
        }

        var p = other.gameObject.GetComponent<BasePileCom>();
        if (p != null)
        {
            if (p.isLock)
            {
                return;
            }

            if (p.GetTypeID() == eType.getpile)
            {
                return;
            }

            if (p.GetTypeID() == eType.suppile)
            {
                if (val.IsOccupied(0))
                {
                    return;
                }

                val.Occupy(0);
                GoToTake();
            }
            else
            {
                if (val.IsOccupied(1))
                {
                    return;
                }

                val.Occupy(1);
                GoToGive();
            }
        }
    }

    public int GetId()
    {
        return id;
    }

    private void InspectGuide()
    {
        var info = SceneCellData.CreateInstance<SceneCellData>();
        // Positions are fixed offsets from the object tagged spawnpoint; the packed SceneCellData
        // goes out through the event system for a listener to place the debug camera.
        info.playerModelPos = GameObject.FindWithTag("spawnpoint").transform.position + new Vector3(-2f, 2.5f, 2f);
        info.playerModelRot = new Vector3(12f, 43f, 0.4f);

        info.camdir = new Vector3(-0.1f, -0.985f, 0.126f);
        info.campos = info.playerModelPos + new Vector3(3.03f, 2.68f, -2.76f);
        AppEntry.Evt.FireEvent(Events.ForkliftDebugCamInfo, info);
    }
}
