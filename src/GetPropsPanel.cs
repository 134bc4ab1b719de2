/*
 * Shows a list of obtained props one at a time and runs the close-out effects once the last one is
 * dismissed. OpenUI stores the list and title on a new panel, and Init then shows the first prop.
 * A tap on the mask or button stages the next prop behind ManagerNodeBtn; tapping that fires
 * GetPropsPanelUpdateNode, which comes back through OnUpdateNode into UpdateUI. _index picks the
 * prop, and _canClick stays false from an accepted tap until the staged prop is shown. A tap on
 * the last prop runs CloseUI, and Close applies per-key effects keyed on the first prop when
 * outside the Main scene.
 */
using System;
using System.Collections.Generic;
using PririTo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GetPropsPanel : UIObject
{
    public GetPropsPanelCom m_panel;
    /// <summary>
    /// Props in display order; it is kept by reference from OpenUI or InitUI, and _index reads from
    /// it.
    /// </summary>
    private List<PropInfo> _propInfos;
    /// <summary>
    /// Position of the shown prop: 0 after InitUI and raised by one per accepted tap in NextProp,
    /// so it never passes Count - 1.
    /// </summary>
    private int _index;
    /// <summary>
    /// Gate for NextProp. Each accepted tap clears it, and InitEvent, OnUpdateNode or a tap ignored
    /// during the node animation set it again.
    /// </summary>
    private bool _canClick;
    private string _showTitle;

    public override void Init()
    {
        // Uses the list and title that OpenUI stored, so OpenUI must fill them before Init runs; a
        // null list throws when InitUI indexes it.
        InitUI(_propInfos, false, _showTitle);
    }

    /// <summary>
    /// Opens the panel; its view loads on a later frame and Init shows the props then. An empty
    /// showTitle leaves the title that UpdateUI set.
    /// </summary>
    public static void OpenUI(List<PropInfo> infos, bool isShow = false, string showTitle = "")
    {
        var panel = Mgr.uiMgr.Add<GetPropsPanel>();
        panel._propInfos = infos;
        panel._showTitle = showTitle;
    }

    /// <summary>
    /// Resets to the first prop, so an empty list throws at the [0] lookup. The title check runs
    /// after UpdateUI, so a non-empty showTitle replaces the name UpdateUI wrote, but only for the
    /// first prop; later props write their own title.
    /// </summary>
    public void InitUI(List<PropInfo> infos, bool isShow, string showTitle)
    {
        InitEvent();
        _propInfos = infos;
        _index = 0;
        // Rewinds the text tween so it starts again from its first frame for the first prop.
        m_panel.TextTween.DORewind();
        PropInfo propInfo = _propInfos[_index];
        UpdateUI(propInfo);

        if (!string.IsNullOrEmpty(showTitle))
        {
            m_panel.TitleTxt.text = showTitle;
        }
    }

    private void InitEvent()
    {
        _canClick = true;
        // Clearing before adding keeps exactly one NextProp handler on each button when InitUI
        // runs again.
        m_panel.MaskBtn.onClick.RemoveAllListeners();

        m_panel.MaskBtn.onClick.AddListener(() => NextProp());
        // The first prop hides the mask: its button moves on.
        m_panel.Btn.onClick.RemoveAllListeners();
        m_panel.Btn.onClick.AddListener(() => NextProp());
        // Remove before add keeps this panel registered once for the node event.
        AppEntry.Evt.RemoveListener(Events.GetPropsPanelUpdateNode, OnUpdateNode);
        AppEntry.Evt.AddListener(Events.GetPropsPanelUpdateNode, OnUpdateNode);
    }

    /// <summary>
    /// The node button hands on the staged prop: it shows, and a tap moves on again.
    /// </summary>
    private void OnUpdateNode(object[] args)
    {
        // args[0] must be a PropInfo; NextProp fires the event with exactly that one argument.
        UpdateUI((PropInfo)args[0]);
        _canClick = true;
    }

    /// <summary>
    /// _index, not the prop, chooses the layout: only index 0 shows the bottom layer, and later
    /// props show the mask and the manager node.
    /// </summary>
    private void UpdateUI(PropInfo propInfo)
    {
        if (_index == 0)
        {
            m_panel.BottomLyel.gameObject.SetActive(true);
            m_panel.MaskBtn.gameObject.SetActive(false);
            m_panel.BtnImg.gameObject.SetActive(false);
            m_panel.NodeTween.DORewind();
        }
        else
        {
            m_panel.BottomLyel.gameObject.SetActive(false);
            m_panel.MaskBtn.gameObject.SetActive(true);
            m_panel.BtnImg.gameObject.SetActive(true);
            // The node is built once, on the first prop after index 0, from the ManagerNode12
            // resource, and is parented at the origin of ManagerIconImg; after that it is reused.
            // Nothing creates it on index 0, so the Manager references at the end of this method
            // need it already assigned there.
            if (m_panel.Manager == null)
            {
                var obj = GameObject.Instantiate(Mgr.assetMgr.LoadFromResource<GameObject>(eAssetType.UI, "ManagerNode12"));
                if (obj != null)
                {
                    AddressableUtil.ReleaseInstantiateObj(m_panel.ManagerIconImg.gameObject);
                    var icon = Resources.Load<Sprite>(Const.AssetDir.PROP_DIR + propInfo.addInfo.managerIcon);
                    AddressableManager.LoadAsset(icon, (spr) => { m_panel.ManagerIconImg.sprite = spr; });
                    m_panel.Manager = obj.AddComponent<PropsNode>();
                    m_panel.Manager.transform.SetParent(m_panel.ManagerIconImg.transform, false);
                    m_panel.Manager.transform.localPosition = new Vector3(0f, 0f, 0f);
                }
            }

            // Init runs on every later prop, the reused node included, before the node is shown.
            m_panel.Manager.Init();
            m_panel.Manager.gameObject.SetActive(true);
            m_panel.NodeTween.DORewind();
        }

        Sprite sprite = Resources.Load<Sprite>(Const.AssetDir.PROP_DIR + propInfo.addInfo.propIcon);
        AddressableUtil.ReleaseInstantiateObj(m_panel.PropIconImg.gameObject);
        AddressableManager.LoadAsset(sprite, (spr) => { m_panel.PropIconImg.sprite = spr; });
        // Each matching TypeName replaces typeName with its localized label; with no match, the
        // empty string goes into the "299" format.
        var typeName = "";
        if (propInfo.TypeName == UIType.AttributeClassify.MANAGER.ToString())
            typeName = Mgr.localizationMgr.GetStr("298");
        if (propInfo.TypeName == UIType.AttributeClassify.WEAPON.ToString())
            typeName = Mgr.localizationMgr.GetStr("245");
        if (propInfo.TypeName == UIType.AttributeClassify.WEAPONBULLET.ToString())
            typeName = Mgr.localizationMgr.GetStr("294");
        if (propInfo.TypeName == UIType.AttributeClassify.WEAPONSKIN.ToString())
            typeName = Mgr.localizationMgr.GetStr("300");
        m_panel.TipsTxt.text = string.Format(Mgr.localizationMgr.GetStr("299"), typeName);
        // Coins have no level, so the level art, text and progress are cleared rather than left
        // from the previous prop; their count goes on the icon, where the close reads it.
        if (propInfo.Key == GamePropsManager.PROPS_COIN)
        {
            m_panel.IconImg.GetComponent<ItemStat>().ItemNum.text = propInfo.Num.ToString();
            m_panel.LevelImg.sprite = null;
            m_panel.LevelTextTxt.text = "";
            m_panel.ProgressBarImg.fillAmount = 0;
            m_panel.LvUpIconImg.sprite = null;
        }
        else
        {
            // For example, Level 3 gives "LV.3". The level-up icon uses the prop's managerIcon,
            // the same sprite path as the node icon.
            m_panel.LevelTextTxt.text = "LV." + propInfo.Level;
            Sprite sprite_1 = Resources.Load<Sprite>(Const.AssetDir.PROP_DIR + propInfo.addInfo.levelIcon);
            AddressableManager.LoadAsset(sprite_1, (spr) => { m_panel.LevelImg.sprite = spr; });
            m_panel.ProgressBarImg.fillAmount = propInfo.Process;
            Sprite sprite_manager_icon = Resources.Load<Sprite>(Const.AssetDir.PROP_DIR + propInfo.addInfo.managerIcon);
            AddressableManager.LoadAsset(sprite_manager_icon, (spr) => { m_panel.LvUpIconImg.sprite = spr; });
        }

        // Max-level props hide the upgrade widgets and stop the text tween. This block also hides
        // the red point, but the upgrade check below runs after it and decides the red point's
        // final state.
        if (propInfo.IsLvMax())
        {
            m_panel.UnLockBtn.gameObject.SetActive(false);
            m_panel.AddInfoBgImg.gameObject.SetActive(false);
            m_panel.RedPointImg.gameObject.SetActive(false);
            m_panel.ProgressBgImg.gameObject.SetActive(false);
            m_panel.TextTween.tween.Pause();
            m_panel.TextTween.DORewind();
        }
        else
        {
            m_panel.UnLockBtn.gameObject.SetActive(true);
            m_panel.AddInfoBgImg.gameObject.SetActive(true);
            m_panel.AddInfoLygp.gameObject.SetActive(true);
            m_panel.ProgressBgImg.gameObject.SetActive(true);
        }

        // When an upgrade is possible, the red point shows and the text tween is paused and
        // rewound, as on max level.
        if (propInfo.IsCan2Upgrade())
        {
            m_panel.RedPointImg.gameObject.SetActive(true);
            m_panel.TextTween.tween.Pause();
            m_panel.TextTween.DORewind();
        }
        else
        {
            m_panel.RedPointImg.gameObject.SetActive(false);
        }

        // Props whose Id text contains "cash" hide the title. Any other prop sets the title from
        // its nameId, replacing whatever the previous prop left.
        if (propInfo.Id.ToString().Contains("cash"))
        {
            m_panel.TitleTxt.gameObject.SetActive(false);
        }
        else
        {
            m_panel.TitleTxt.gameObject.SetActive(true);
            m_panel.TitleTxt.text = Mgr.localizationMgr.GetStr(propInfo.GetAddInfo().nameId);
        }

        // SaveInfo holds the prop now shown, and Close later writes element 0 back through
        // GamePropsManager.UpdatePropInfo. The node starts fully transparent, with the prop icon
        // as its target.
        m_panel.Manager.SaveInfo = new object[2] { propInfo, false };
        m_panel.Manager.goTargetImage = m_panel.PropIconImg.gameObject;
        m_panel.Manager.GetComponent<CanvasGroup>().alpha = 0f;
    }

    private void NextProp()
    {
        // Only a tap that finds _canClick set is taken, and it clears the flag. With three props:
        // tap one stages index 1 and its node tap shows it; tap two stages index 2 and its node
        // tap shows it and drops the node listener; tap three closes.
        if (_canClick)
        {
            _canClick = false;
            if (_index >= _propInfos.Count - 1)
            {
                CloseUI();
            }
            else
            {
                // While the node animation plays, the tap is ignored and the mask stays armed.
                if (m_panel.Manager.IsPlay)
                {
                    _canClick = true;
                    return;
                }

                _index++;
                // Captured in a local, so the node tap fires with the prop staged here.
                var propInfo = _propInfos[_index];
                m_panel.ManagerNodeBtn.gameObject.SetActive(true);
                // Replacing the listener means one node tap fires the event once.
                m_panel.ManagerNodeBtn.onClick.RemoveAllListeners();
                m_panel.ManagerNodeBtn.onClick.AddListener(() =>
                {
                    m_panel.ManagerNodeBtn.gameObject.SetActive(false);
                    AppEntry.Evt.FireEvent(Events.GetPropsPanelUpdateNode, propInfo);
                    // Read at tap time; on the final prop the node button is left with no handler.
                    if (_index >= _propInfos.Count - 1)
                    {
                        m_panel.ManagerNodeBtn.onClick.RemoveAllListeners();
                    }
                });
            }
        }
    }

    private void CloseUI()
    {
        // Stops the mask's taps from reaching NextProp while the panel closes.
        m_panel.MaskBtn.onClick.RemoveAllListeners();
        // Only Main and scenes whose name contains "Belt" get the camera zoom, and there the
        // closing steps run inside the zoom callback.
        if (SceneManager.GetActiveScene().name == "Main" || SceneManager.GetActiveScene().name.Contains("Belt"))
        {
            // add cam effect
            CameraManager.Instance.PlaySlightZoomSoftOut(0f, delegate
            {
                // Uses the prop at _index, the one shown last, and the count that UpdateUI wrote
                // into the icon text; long.Parse and double.Parse throw if that text is not a
                // number. In this branch the callback fires the close-effect and currency events
                // and does not call RealClose.
                if (_propInfos[_index].Key == GamePropsManager.PROPS_COIN)
                {
                    AppEntry.Evt.FireEvent(Events.MainEffectClose, 0.15f, "closed");
                    AppEntry.Evt.FireEvent(Events.OnCurrencyChange, long.Parse(m_panel.IconImg.GetComponent<ItemStat>().ItemNum.text), ePropId.Money);
                    AppEntry.Evt.FireEvent(Events.OnCurrencyChange, double.Parse(m_panel.IconImg.GetComponent<ItemStat>().ItemNum.text), ePropId.Money);
                }
                else
                {
                    RealClose();
                    // reset cam 
                    CameraManager.Instance.EnableOrDisEnablePostFx(false);
                    CameraManager.Instance.ResetMainCamera();
                }
            });
        }
        else
        {                
            RealClose();
        }
        // These run straight after the branch above and are not part of the zoom callback.
        m_panel.lightImg.gameObject.SetActive(false);
        m_panel.CashTitleTxt.gameObject.SetActive(false);

        //非主界面关闭界面，发送信息道具开启消息
        if (SceneManager.GetActiveScene().name != "Main") {
            // Outside Main, a toast names the last shown prop through the "501" format.
            PropInfo _pinfo = _propInfos[_index];
            if(_pinfo != null) {
                string propName = Mgr.localizationMgr.GetStr(_pinfo.GetAddInfo().nameId);
                var str = string.Format(Mgr.localizationMgr.GetStr("501"), propName);
                AppEntry.Evt.FireEvent(Events.SpecialToast, 5, str);
            }
        }
    }

    /// <summary>
    /// Undoes the event hook made in InitEvent, and also clears every listener of
    /// GetPropsPanelAutoShow, whoever added it.
    /// </summary>
    private void Destory()
    {
        m_panel.NodeTween.DORewind();
        m_panel.TextTween.DORewind();
        AppEntry.Evt.RemoveAllListeners(Events.GetPropsPanelAutoShow);
        AppEntry.Evt.RemoveListener(Events.GetPropsPanelUpdateNode, OnUpdateNode);
    }

    public override void Close()
    {
        Destory();

        #region  关闭幻灯片道具效果相关

        // Unlike CloseUI, which reads the last shown prop, these effects key on the first prop,
        // _propInfos[0]. Each special key sets its own disc stat, and some also push a value to
        // the server and fire the matching event.
        if (SceneManager.GetActiveScene().name != "Main")
        {
            DataManager.Instance.UserData.IsUseOpenUI = false;
            if (_propInfos[0].Key == GamePropsManager.PROPS_COIN)
            {
                AppEntry.Evt.FireEvent(Events.OnCurrencyChange, long.Parse(m_panel.IconImg.GetComponent<ItemStat>().ItemNum.text), ePropId.Money);
                AppEntry.Evt.FireEvent(Events.OnCurrencyChange, double.Parse(m_panel.IconImg.GetComponent<ItemStat>().ItemNum.text), ePropId.Money);
            }

            if (_propInfos[0].Key == GamePropsManager.PROPS_WARPSCREEN_EFFECT)
            {
                DataManager.Instance.UserData.SetDiscStat(25);
            }

            if (_propInfos[0].Key == GamePropsManager.PROPS_FEVERMULTIPLIER_EFFECT)
            {
                DataManager.Instance.UserData.SetDiscStat(26);
                DataManager.Instance.UserData.SetProgressToServer(25);
                AppEntry.Evt.FireEvent(Events.ProgressUpdate, 25f);
            }

            if (_propInfos[0].Key == GamePropsManager.PROPS_CREDIT)
            {
                DataManager.Instance.UserData.SetDiscStat(27);
                DataManager.Instance.UserData.SetMoneyToServer(10000);
                AppEntry.Evt.FireEvent(Events.OnCurrencyChange, 10000, ePropId.Money);
            }

            if (_propInfos[0].Key == GamePropsManager.PROPS_INDEX)
            {
                DataManager.Instance.UserData.SetDiscStat(28);
                DataManager.Instance.UserData.SetStarToServer(10000);
                AppEntry.Evt.FireEvent(Events.OnCurrencyChange, 10000L, ePropId.Star);
            }

            // SaveInfo holds only the last prop UpdateUI showed, so only that prop is written
            // back, with its current Level.
            if (m_panel.Manager.SaveInfo.Length != 0)
            {
                GamePropsManager.UpdatePropInfo((PropInfo)(m_panel.Manager.SaveInfo[0]), ((PropInfo)(m_panel.Manager.SaveInfo[0])).Level);
            }
        }

        #endregion

        // While the node animation plays, Close stops here: the effects above are already applied,
        // but base.Close is never reached.
        if (m_panel.Manager.IsPlay)
        {
            return;
        }

        DataManager.Instance.UserData.IsUseOpenUI = false;
        // When the timer fires, the panel is torn down only if uGUIController.Close returns false.
        // In that case the timer removes itself and the node's instantiated object is released.
        TimerManager.Instance.AddTimerManager(new Timer(0.25f, (obj) =>
        {
            if (!uGUIController.Close(m_panel.MaskBtn.gameObject, m_panel.TopImg.gameObject, m_panel.BottomLyel.gameObject, m_panel))
            {
                base.Close();
                TimerManager.Instance.DelTimerManager(obj);
                AddressableUtil.ReleaseInstantiateObj(m_panel.ManagerIconImg.gameObject);
            }
        }, new WaitForSecondsRealtime(0.1f)));
    }
}
