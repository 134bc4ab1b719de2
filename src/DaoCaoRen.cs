/*
 * Ties a prop from a shared display pool to this object's position and lets the player clear it by
 * clicking. Machine-level and bubble-click events call UpdateProp, which claims a pooled prop for
 * the current map. Update moves the prop each frame and marks it picked once it is close. OnClick
 * and OnDestroy release the prop.
 */
using UnityEngine;
using UnityEngine.AI;
using DG.Tweening;

public class DaoCaoRen : MonoBehaviour
{
    public int BubbleId;
    public float CD;
    public GameObject Gobj;
    PropInfo _propInfo;
    private float _time = 0;
    private bool _isShow = false;
    private const float _per = 9;
    public void Awake()
    {
        InitEvent();
        InitPos();
    }
    void InitEvent()
    {
        AppEntry.Evt.AddListener(Events.OnMachineLvChange, this.OnMachineLvChange);
        AppEntry.Evt.AddListener(Events.OnClickBubble, this.ClickBubble);
    }
    void InitPos()
    {

    }
    void OnMachineLvChange(object[] param)
    {
        // CD is compared with the machine level here, but with a map id in ClickBubble.
        if (((MachineModel)param[0]).info.lv > CD)
        {
            UpdateProp();
        }
    }
    void ClickBubble(object[] param)
    {
        var b = (bool)param[0];
        if (CD == BInfoProvider.I.CurMapId && b)
        {
            // Invoke finds the method by its name string, so renaming UpdateProp stops this
            // delayed call.
            Invoke("UpdateProp", 2f);
        }
    }
    void UpdateProp()
    {
        var id = BInfoProvider.I.CurMapId;
        var unlock = PropInfoProvider.I.CheckGaocao(1, id);
        Gobj.SetActive(unlock);

        if (_propInfo == null)
        {
            if (PropShowPool.I.ShowList.Count > 0)
            {
                var inf = PropShowPool.I.ShowList[0];
                // The first entry leaves the shared pool even when the map check below rejects it,
                // so it is not kept here or returned.
                PropShowPool.I.ShowList.TryRemove(inf);

                if (inf.ZsgId == id)
                {
                    _propInfo = inf;
                    // Places the prop 0.8 units above this object.
                    _propInfo.Position = transform.position + new Vector3(0, 0.8f, 0);

                    _isShow = false;
                }
            }
        }
    }

    public void OnClick()
    {
        if (_propInfo != null)
        {
            _propInfo.Destory();
            _propInfo = null;
            this._time = 0;
            this._isShow = false;

            // 15f / _per is 15 / 9, about 1.67.
            BInfoProvider.I.HelpreScreenClick(new Vector3(transform.position.x, -5f, transform.position.z + 7f), 15f / _per);
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (_propInfo != null)
        {
            _propInfo.UpdateObj(transform);

            var status = _propInfo.GetStatus();

            if (status == STATUS_NODE.PICKED)
            {
                this._time += Time.deltaTime;
                if (_isShow == false)
                {
                    // The tip appears only once per prop, because _isShow stays true until OnClick
                    // resets it.
                    if (this._time > 8f)
                    {
                        _isShow = true;
                        TipPanel.Show("小助手们正在努力收集农田中成厚的甘蔗，请玩家再努力赚钱提高工具等级获取更高收益");
                    }
                }
            }
            else
            {
                // Only x and z are compared, so height differences do not prevent the pick.
                if (Mathf.Abs(_propInfo.Position.x - this.transform.position.x) < 1f && Mathf.Abs(_propInfo.Position.z - this.transform.position.z) < 1f)
                {
                    _propInfo.Sta = STATUS_NODE.PICKED;
                }

            }
        }
    }

    void OnDestroy()
    {
        // Removing both listeners stops events from reaching this destroyed component.
        AppEntry.Evt.RemoveListener(Events.OnMachineLvChange, OnMachineLvChange);
        AppEntry.Evt.RemoveListener(Events.OnClickBubble, this.ClickBubble);
        if (_propInfo != null)
        {
            _propInfo.Destory();
        }
    }
}
