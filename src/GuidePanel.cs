/*
 * Shows one tutorial step from a GuideModel over the other screens. AddGuide reuses the open
 * GuidePanel when its model has the same TabId and otherwise adds a new panel, then stores the
 * model. Init runs once per instance: it logs a popup event, builds the view, wires click
 * listeners for touch steps and registers Update with the frame loop, which Close removes.
 * UpdateView sets the texts, the click area and the target highlight, then UpdateTarget plays a
 * jump effect or draws a drag trail. A tap either closes the guide at once or, for players still
 * in the intro tutorial, schedules a delayed close.
 */
using System.Collections.Generic;
using PririTo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GuidePanel : UIObject
{
    /// <summary>
    /// com组件
    /// </summary>
    public GuidePanelCom m_panel;

    /// <summary>
    /// 当前tipsModel
    /// </summary>
    private GuideModel _guideModel;

    /// <summary>
    /// 传送能量支援尺寸偏移
    /// </summary>
    private UnityEngine.Vector3 sizeOffset;

    /// <summary>
    /// 跟随轴
    /// </summary>
    private Transform followTrans;

    /// <summary>
    /// 教学机器的位置
    /// </summary>
    private UnityEngine.Vector3 StopPostion;
    /// <summary>
    /// Seconds gathered since Update last refreshed followTrans.
    /// </summary>
    private float cameraFollowTime;

    /// <summary>
    /// 选中的机器trans
    /// </summary>
    private BaseObjectCom targetCom;

    /// <summary>
    /// 中心机器信息
    /// </summary>
    private CenterMachineCom centerMCom;

    /// <summary>
    /// 触摸点
    /// </summary>
    private UnityEngine.Vector3 touchPos;

    /// <summary>
    /// Counts AcceptTime runs. The guide closes on the second one, and StopAccept resets the count
    /// to 0.
    /// </summary>
    private int clickTime = 0;

    /// <summary>
    /// 新手机器Y轴偏移
    /// </summary>
    private const int _rangeY = 150;

    private bool _isInit = false;

    /// <summary>
    /// The guide lies over the other screens, on the guide layer.
    /// </summary>
    public GuidePanel()
    {
        uiLayer = eUILayer.Guide;
    }

    public override void Init()
    {
        // A second Init does nothing, so Update and the click listeners are never registered
        // twice. Close does not reset this flag.
        if (_isInit) return;
        _isInit = true;
        ADInit();
        Mgr.analyMgr.SendCustomEvent("popup_receive", new Dictionary<string, object>
        {
            {"type","guide"}
        });
        InitView();
        PririToMgrProxy.AddUpdateListener(Update);
    }

    static public void AddGuide(GuideModel guidelModel)
    {
        GuidePanel panel;
        panel = Mgr.uiMgr.Get<GuidePanel>();
        // When panel is null the check short-circuits, so _guideModel is read only on an existing
        // panel.
        if (panel == null || panel._guideModel.TabId != guidelModel.TabId)
            panel = Mgr.uiMgr.Add<GuidePanel>(false);
        panel.InitModel(guidelModel);
        // Before the view has loaded only the model is kept; Init shows it then.
        if (panel.m_panel != null)
            panel.UpdateView();
    }

    public void InitModel(GuideModel guidelModel)
    {
        _guideModel = guidelModel;
    }

    private void InitView()
    {
        // This first value is replaced every 0.2 seconds by Update.
        followTrans = LevelControl.Instance.AxletranForm;
        UpdateView();
        InitEvent();
    }

    private void InitEvent()
    {
        if (ClickType.TOUCH_IN_AREA == _guideModel.Click ||
            ClickType.TOUCH_IN_TOP == _guideModel.Click)
        {
            // Only the TOUCH_IN_AREA and TOUCH_IN_TOP steps respond to taps on the click area and
            // the accept button; other click types add no button listener.
            m_panel.ClickArea.onClick.AddListener(onClickFocusing);
            if (m_panel.AcceptBtn != null) m_panel.AcceptBtn.onClick.AddListener(onClickFocusing);
        }

        Closed += DestoryEvent;
    }

    private void UpdateView()
    {
        m_panel.TitleTxt.gameObject.SetActive(false);
        m_panel.ContentTxt.gameObject.SetActive(false);
        // Title and content are hidden together unless Title is non-empty. When shown, both are
        // filled.
        if (_guideModel.Title != "")
        {
            m_panel.TitleTxt.gameObject.SetActive(true);
            m_panel.ContentTxt.gameObject.SetActive(true);
            m_panel.TitleTxt.text = _guideModel.Title;
          
            m_panel.ContentTxt.text = _guideModel.Content;
        }

        if (targetCom != null)
        {
            targetCom.AlwaysPoint = _guideModel.AlwaysPoint;
            iTools.AddChildTran(targetCom.topNodeTransform, m_panel.Body.transform, (int)_guideModel.ZIndex);
        }

        // The click area is hidden for drag steps, which use the trail from UpdateTarget instead.
        m_panel.ClickArea.gameObject.SetActive(ClickType.TOUCH_DRAG != _guideModel.Click);
        if (_guideModel.IsNew)
        {
            float x = _guideModel.NewSize.x;
            float y = _guideModel.NewSize.y;
            // The click area takes the model's NewSize only for steps marked IsNew; other steps
            // keep their current size.
            m_panel.ClickAreaRect.sizeDelta = new Vector2(x, y);
        }

        UpdateTarget();
    }

    private void UpdateFocusingPos(bool isNew = true)
    {
        if (isNew)
        {
            if (CamaraManager.Instance != null)
            {
                // x is the canvas x of the gold transform plus twice the click width, and y is
                // raised by a third of the click height. For example, goldX 100, size (80, 60) and
                // local y 200 give (260, 220).
                int goldX = transform.GetComponentInParent<Canvas>().WorldToCanvasInt(CamaraManager.Instance.GoldTrans.position)
                    .x;
                UnityEngine.Vector3 pos = new UnityEngine.Vector3(goldX + 2 * m_panel.ClickAreaRect.sizeDelta.x,
                    m_panel.ClickArea.transform.localPosition.y + m_panel.ClickAreaRect.sizeDelta.y / 3, 0);
                m_panel.ClickArea.transform.localPosition = pos;
            }

            Transform trans = (followTrans.transform as RectTransform).transform;
            if (PlayerPrefs.HasKey(GuideConst.GUIDE_CAMERA_Y_NUM))
            {
                // The stored camera y minus the follow transform's world y gives the new world y,
                // and x is kept. For example, a stored 5 and a follow y of 2 give 3.
                float height = PlayerPrefs.GetFloat(GuideConst.GUIDE_CAMERA_Y_NUM) - trans.position.y;
                UnityEngine.Vector3 pos = new UnityEngine.Vector3(m_panel.ClickArea.transform.position.x, height, 0);
                m_panel.ClickArea.transform.position = pos;
            }
        }

    }

    private void AcceptTime()
    {
        clickTime++;
        if (clickTime >= 2)
        {
            // Before closing, the focus is repositioned only while the GUIDE_UPADTE timer is
            // registered.
            if (TimerManager.Instance.CheckTimerById(AppInfo.GUIDE_UPADTE))
            {
                UpdateFocusingPos();
            }

            Mgr.uiMgr.Close<GuidePanel>();
        }
    }

    private void StopAccept()
    {
        CancelInvoke("AcceptTime");
        clickTime = 0;
    }

    private void onClickFocusing()
    {
        int id = _guideModel.Id;
        if (_guideModel.IsSetUpDataBase)
        {
            // For steps that set up data, a fresh EntranceControl reads the data for this step's
            // Id.
            EntranceControl entraceControl = new EntranceControl(new EntranceModelData());
            entraceControl.ReaderData(id);
        }

        // A new player is one who has not finished the intro tutorial.
        bool isNewer = !DataStatic.tutorial.tutorialInfo.hasFinishNewTutorial;
        if (isNewer)
        {
            // Each tap schedules one AcceptTime run two seconds later, so a new player needs two
            // taps before the guide closes. Other players close it through RealClose at once.
            Invoke("AcceptTime", 2f);
        }
        else
        {
            RealClose();
        }
    }

    /// <summary>
    /// 更新目标
    /// </summary>
    private void UpdateTarget()
    {
        if (_guideModel.Target == null) return;


        // GetType equality matches only the exact runtime type, so subclasses other than those
        // named here get no effect.
        if (_guideModel.Target.GetType() == typeof(BaseObjectCom) ||
            _guideModel.Target.GetType() == typeof(BaseObjectCom).BaseType)
        {
            if (targetCom != null)
            {
                if (targetCom.GetType() == typeof(CrusherCom))
                {
                    (targetCom as CrusherCom).ChangeTriangle();
                    targetCom.JumpEffect();
                }
                else if (targetCom.GetType() == typeof(BaseObjectCom) ||
                         targetCom.GetType() == typeof(CrusherCom).BaseType)
                {
                    targetCom.JumpEffect();
                }
            }
        }
        else if (_guideModel.Target.GetType() == typeof(AssistTransCom))
        {
            // Expects AssistTransList to hold at least one entry; only the last one is checked. It
            // is in range when its index is within the unlocked row and column. For example, index
            // (2, 3) with end Row 4 and Col 2 is out of range, so ScheduleGuide does not run.
            var len = WarehouseAssistController.Instance.AssistTransList.Count;
            AssistTransModel assistTransModel = WarehouseAssistController.Instance.AssistTransList[len - 1] as AssistTransModel;
            Vector2Int assitIndex = assistTransModel.CurrentIndex;
            UnlockIndex endUnlockIndex = WarehouseController.Instance.GetCenter().MachineManager.unlockIndexEnd;
            var inUnlockedRange = assitIndex.x <= endUnlockIndex.Row && assitIndex.y <= endUnlockIndex.Col;
            if (inUnlockedRange)
            {
                (_guideModel.Target as AssistTransCom).ScheduleGuide();
            }
        }

        if (_guideModel.Click == ClickType.TOUCH_DRAG)
        {
            UnityEngine.Vector3 startPos;
            UnityEngine.Vector3 endPos;
            if (_guideModel.IsSetDragParam)
            {
                startPos = _guideModel.DragStartPos;
                endPos = _guideModel.DragEndPos;
            }
            else
            {
                // Without set drag parameters the trail runs from the target's world position to
                // the CenterNode of the parent WarehousePanel.
                startPos = _guideModel.Target.transform.position;
                endPos = transform.GetComponentInParent<WarehousePanel>().m_panel.CenterNode.position;
            }

            if (_guideModel.Target.GetType() != typeof(CenterMachineCom))
            {
                var len = WarehouseAssistController.Instance.AssistTransList.Count;
                AssistTransModel assistTransModel = WarehouseAssistController.Instance.AssistTransList[len - 1] as AssistTransModel;
                Vector2Int assitIndex = assistTransModel.CurrentIndex;
                UnlockIndex endUnlockIndex = WarehouseController.Instance.GetCenter().MachineManager.unlockIndexEnd;
                var inUnlockedRange = assitIndex.x <= endUnlockIndex.Row && assitIndex.y <= endUnlockIndex.Col;
                // When the last assist transport lies outside the unlocked range, both ends move
                // to the same fixed point and hand 1 is sized to 125 by 125.
                if (!inUnlockedRange)
                {
                    startPos = new UnityEngine.Vector3(0, 0.1f, -1.5f);
                    endPos = new UnityEngine.Vector3(0, 0.1f, -1.5f);
                    RectTransform transform = TransformManager.Instance.GetHand(1).transform as RectTransform;
                    transform.sizeDelta = Vector2.one * 125;
                }
            }

            TransformManager.Instance.AddTrail(startPos, endPos, 1, "");
        }
    }

    void Update()
    {
        // Does nothing until a model has been set.
        if (_guideModel == null) return;
        if (cameraFollowTime >= 0.2f)
        {
            followTrans =  LevelControl.Instance.AxletranForm;

            UpdateFocusingPos(false);
            // Reset to 0 rather than reduced by 0.2, so any extra time past the interval is
            // dropped.
            cameraFollowTime = 0;
        }

        cameraFollowTime += Time.deltaTime;

        if (Input.GetMouseButtonDown(0))
        {
            // Records the press position in touchPos before GetParent runs.
            touchPos = Input.mousePosition;
            GetParent();
        }
    }

    /// <summary>
    /// 销毁
    /// </summary>
    private void DestoryEvent()
    {
    }

    public override void Close()
    {
        base.Close();
        ADRelease();
        // Removes the Update listener that Init added.
        PririToMgrProxy.RemoveUpdateListener(Update);
    }
}
