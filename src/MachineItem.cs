/*
 * Drives one machine card. Init binds it to its MachineItemCom, dims the card, and hooks the
 * button, the punch-scale animation event and the speed-evolve event. UpdateInfo fills the card in
 * Upgrade or Build mode from the machine, its manager and the player's currency. In Upgrade mode
 * it picks one of four states: full level, player level too low, manager level too low once speed
 * evolve is on, or ready. The button runs the matching controller call and then refills the card
 * with the machine's new state, and Dispose removes the event listener.
 */
using System.Numerics;
using PririTo;
using UnityEngine;
using UnityEngine.UI;

public class MachineItem : BaseItemAdapter
{
    public MachineItemCom m_panel;
    private OperationType _type;
    private MachineModel _machineModel;
    private ManagerModel _managerModel;
    private string btnIcon;
    /// <summary>
    /// Next-level upgrade price from the last Upgrade refresh.
    /// </summary>
    private BigInteger _costValue;
    /// <summary>
    /// Manager levels the machine needs; UpdateInfo reads index 1, so the array needs at least two
    /// entries.
    /// </summary>
    private int[] needManagerLv;
    /// <summary>
    /// Cost text color when the player can afford the price; red is used otherwise.
    /// </summary>
    private Color normalColor = new Color(0x6E/255f, 0x70/255f, 0x6B/255f, 1f);
    private Color highLightColor = new Color(0, 0, 0, 1f);

    /// <summary>
    /// Set by the OnCanSpeedEvolve event. Nothing in this class sets it back to false, so the
    /// manager-level check in UpdateInfo stays on from then.
    /// </summary>
    private bool speedEvolve;

    public override void Init(GameObject gameObject)
    {
        base.Init(gameObject);
        m_panel = gameObject.GetComponent<MachineItemCom>();
        // Removing before adding keeps one listener when Init runs again on the same item; the
        // button below does the same.
        AppEntry.Evt.RemoveListener(Events.OnCanSpeedEvolve, OnCanSpeedEvolve);
        AppEntry.Evt.AddListener(Events.OnCanSpeedEvolve, OnCanSpeedEvolve);
        btnIcon = "Button_two";
        m_panel.Btn.onClick.RemoveAllListeners();
        m_panel.Btn.onClick.AddListener(BtnCB);
        // RectOffset takes left, right, top, bottom: right padding -10, bottom 200.
        m_panel.ButtomLygp.padding = new RectOffset(0,-10,0,200);
        m_panel.DescTxt.gameObject.SetActive(true);
        m_panel.IconImg.gameObject.SetActive(true);
        m_panel.MachineItemImg.gameObject.SetActive(true);
        // The chained assignment gives the card image and its IconImg child the same
        // half-transparent gray. The Upgrade branch sets both to opaque white, while Build leaves
        // this tint.
        m_panel.MachineItemImg.color = m_panel.MachineItemImg.transform.Find("IconImg").GetComponent<Image>().color = new Color(0.5f,0.5f,0.5f,0.5f);
        // When the card's punch-scale animation ends, the dropped float texts show and the machine
        // list is told the animation finished.
        MMAnim.Utils.AddPunchScaleChildEvent(m_panel.gameObject, () =>
        {
            FloatTextManager.ShwoDropFloatText();
            AppEntry.Evt.FireEvent(Events.MachineShareManager, MachinesCom.UpdateUIType.AnimFinish);
        });
    }

    /// <summary>
    /// Overwrites the stored mode, machine and manager on each call, so BtnCB always acts on the
    /// last machine shown.
    /// </summary>
    public void UpdateInfo(OperationType type, MachineModel machineModel, ManagerModel managerModel)
    {
        _type = type;
        _machineModel = machineModel;
        _managerModel = managerModel;
        switch (type)
        {
            case OperationType.Upgrade:
                TableLinkGroup mgrGroup =
                    TalentInfo.TableLink[LinkSubTypeManager.MachineApplyMgr];
                TableLinkGroup linkGroup =
                    TalentInfo.TableLink[LinkSubTypeManager.AssistVerify];
                m_panel.IconImg.gameObject.SetActive(true);

                needManagerLv = _machineModel.NeedManagerLv;
                m_panel.TitleTxt.text = _machineModel.Name;
                // Affordability is judged against the next level's price in the machine's own
                // currency.
                bool enough = DataStatic.player.IsEnough(machineModel.CurrencyType,
                    machineModel.GetNextLevelNeedPrice());

                //判断是否存在机器研究员临时加成
                if (Tools.CheckIsUseMachineApplysMgr(machineModel.machineType))
                {
                    m_panel.InfoTxt.color = highLightColor;
                    m_panel.CostTxt.color = enough ? highLightColor : Color.red;
                    m_panel.BtnTitleTxt.color = highLightColor;
                }
                else
                {
                    m_panel.InfoTxt.color = Color.white;
                    m_panel.CostTxt.color = enough ? Color.white : Color.red;
                    m_panel.BtnTitleTxt.color = Color.white;
                }

                // Set after the branch above, so the cost color ends as normalColor when
                // affordable and red otherwise. The button follows the same test, and the states
                // below may still disable it.
                m_panel.CostTxt.color = enough ? normalColor : Color.red;
                m_panel.Btn.interactable = enough;
                _costValue = machineModel.GetNextLevelNeedPrice();
                m_panel.ButtomLygp.gameObject.SetActive(true);
                // Restores the card image and its IconImg child to opaque white. The next line
                // gives both of them and the info icon the sprite named Machine plus the model id.
                m_panel.MachineItemImg.color = m_panel.MachineItemImg.transform.Find("IconImg").GetComponent<Image>().color = new Color(1f,1f,1f,1f);;
                m_panel.MachineItemImg.sprite =
                    m_panel.MachineItemImg.transform.Find("IconImg").GetComponent<Image>().sprite =
                        m_panel.IconImg.sprite = Resources.Load<Sprite>("Machine" + machineModel.ModelId);
                m_panel.ExplainTextTxt.text = GameTools.GetCurrentMachineShowInfo(_machineModel,
                    mgrGroup, true, linkGroup);

                m_panel.CostTxt.text =
                    string.Format(Mgr.localizationMgr.GetStr("UI_Panel_Machines_List_UpCost"),
                        GameTools.FormatNumberPower(machineModel.GetNextLevelNeedPrice()));
                m_panel.BtnTitleTxt.text = Mgr.localizationMgr.GetStr("UI_BtnTitle_Level");
                bool isFull = false;
                // A MaxLv of 0 never counts as full: with MaxLv 0 and Level 50 the card is not
                // full, while with MaxLv 20 and Level 20 it is.
                if(machineModel.MaxLv != 0 && machineModel.Level >= machineModel.MaxLv)
                {
                    isFull = true;
                }
                
                // The four states are checked in this order, so a full machine never shows the
                // level or manager requirement, and the ready state runs only when none of the
                // others applies.
                if (isFull)
                {
                    m_panel.BtnTitleTxt.text = Mgr.localizationMgr.GetStr("Skill_FullLevel");
                    m_panel.ExplainTextTxt.text = GameTools.GetCurrentMachineShowInfo(machineModel, mgrGroup, true,
                        linkGroup);

                    // In the full and player-level states the cost text shows the level label and
                    // the current level instead of a price.
                    m_panel.CostTxt.text =
                        string.Format(Mgr.localizationMgr.GetStr("UI_Panel_Machines_List_Lv") +
                                      machineModel.Level);

                    m_panel.InfosLygp.gameObject.SetActive(false);
                    if (machineModel.MaxLv != 0)
                        m_panel.MaxLvTxt.text = machineModel.MaxLv + "";
                    m_panel.MaxLvTxt.gameObject.SetActive(true);
                    m_panel.ErrorText.gameObject.SetActive(false);
                    m_panel.LvTxt.text = "" + machineModel.Level;
                    m_panel.Btn.interactable = false;
                    // Turning the group off and on runs its OnEnable again, which in Unity's
                    // layout groups marks the layout for rebuild.
                    m_panel.LayoutLygp.gameObject.SetActive(false);
                    m_panel.LayoutLygp.gameObject.SetActive(true);
                    m_panel.InfosLygp.gameObject.SetActive(true);
                }
                else if (!machineModel.IsLevelEnough)
                {
                    // The button title carries the required player level, and the error line below
                    // repeats it.
                    m_panel.BtnTitleTxt.text = Mgr.localizationMgr.GetStr("UI_BtnTitle_NeedLevel")+ machineModel.NeedLevel;
                    m_panel.ExplainTextTxt.text = GameTools.GetCurrentMachineShowInfo(machineModel, mgrGroup, true,
                        linkGroup);

                    m_panel.CostTxt.text =
                        string.Format(Mgr.localizationMgr.GetStr("UI_Panel_Machines_List_Lv") +
                                      machineModel.Level);

                    m_panel.InfosLygp.gameObject.SetActive(false);
                    m_panel.MaxLvTxt.gameObject.SetActive(false);
                    m_panel.ErrorText.gameObject.SetActive(true);
                    m_panel.ErrorText.text = Mgr.localizationMgr.GetStr("R_ProInventoryLimitNeedLv") +
                                             machineModel.NeedLevel;
                    m_panel.LvTxt.text = "" + machineModel.Level;
                    m_panel.Btn.interactable = false;
                    m_panel.LayoutLygp.gameObject.SetActive(false);
                    m_panel.LayoutLygp.gameObject.SetActive(true);
                    m_panel.InfosLygp.gameObject.SetActive(true);
                }
                else if (speedEvolve && managerModel.GetLv() < needManagerLv[1])
                {
                    m_panel.BtnTitleTxt.text = Mgr.localizationMgr.GetStr("UI_CostTitle_NeedCalculate") +
                                               needManagerLv[1];
                    m_panel.ExplainTextTxt.text = GameTools.GetCurrentMachineShowInfo(machineModel, mgrGroup, true,
                        linkGroup);

                    m_panel.CostTxt.text =
                        string.Format(
                            Mgr.localizationMgr.GetStr("UI_CostTitle_NeedCalculate") + needManagerLv[1]);

                    m_panel.InfosLygp.gameObject.SetActive(false);
                    m_panel.MaxLvTxt.gameObject.SetActive(false);
                    m_panel.ErrorText.gameObject.SetActive(true);
                    m_panel.ErrorText.text = string.Format(
                        Mgr.localizationMgr.GetStr("UICalculateValueCanEvolve"));
                    m_panel.LvTxt.text = "" + machineModel.Level;
                    m_panel.Btn.interactable = false;
                    m_panel.MachineItemImg.color = m_panel.MachineItemImg.transform.Find("IconImg").GetComponent<Image>().color = new Color(1f,1f,1f,1f);;
                    m_panel.Btn.interactable = false;
                    m_panel.LayoutLygp.gameObject.SetActive(false);
                    m_panel.LayoutLygp.gameObject.SetActive(true);
                    m_panel.InfosLygp.gameObject.SetActive(true);
                }
                else
                {
                    m_panel.ExplainTextTxt.text = GameTools.GetCurrentMachineShowInfo(machineModel,mgrGroup, linkGroup: linkGroup);
                    m_panel.ExplainTextTxt.text = GameTools.GetCurrentMachineShowInfo(_machineModel,
                        mgrGroup, true, linkGroup);

                    // Ready state: the cost shows the next-level price, and the info group shows
                    // while the max-level and error texts hide.
                    m_panel.CostTxt.text =
                        string.Format(Mgr.localizationMgr.GetStr("UI_Panel_Machines_List_UpCost"),
                            GameTools.FormatNumberPower(machineModel.GetNextLevelNeedPrice()));

                    m_panel.InfosLygp.gameObject.SetActive(true);
                    m_panel.MaxLvTxt.gameObject.SetActive(false);
                    m_panel.ErrorText.gameObject.SetActive(false);
                    m_panel.LvTxt.text = "" + machineModel.Level;
                }

                break;

            // Build mode prices the machine with GetNeedPrice rather than the next-level price. It
            // also writes the explain text without the true argument the Upgrade branch passes.
            case OperationType.Build:
                mgrGroup =
                    TalentInfo.TableLink[LinkSubTypeManager.MachineApplyMgr];
                linkGroup =
                    TalentInfo.TableLink[LinkSubTypeManager.AssistVerify];
                m_panel.InfosLygp.gameObject.SetActive(true);
                m_panel.ButtomLygp.gameObject.SetActive(true);
                m_panel.IconImg.gameObject.SetActive(true);
                m_panel.ExplainTextTxt.gameObject.SetActive(true);
                m_panel.TitleTxt.text = machineModel.Name;
                m_panel.MachineItemImg.sprite  =
                    m_panel.IconImg.sprite =
                        Resources.Load<Sprite>("Machine" + machineModel.ModelId);

                BigInteger mv = machineModel.GetNeedPrice();
                enough = DataStatic.player.IsEnough(machineModel.CurrencyType, mv);

                // Under the machine-research bonus the texts take highLightColor, otherwise white;
                // the cost color is set again below.
                if (Tools.CheckIsUseMachineApplysMgr(machineModel.machineType))
                {
                    m_panel.InfoTxt.color = highLightColor;
                    m_panel.CostTxt.color = enough ? highLightColor : Color.red;

                    m_panel.BtnTitleTxt.color = highLightColor;
                }
                else
                {
                    m_panel.InfoTxt.color = Color.white;
                    m_panel.CostTxt.color = enough ? Color.white : Color.red;

                    m_panel.BtnTitleTxt.color = Color.white;
                }
                
                m_panel.ExplainTextTxt.text = GameTools.GetCurrentMachineShowInfo(machineModel,   mgrGroup, linkGroup: linkGroup);
                m_panel.CostTxt.text =
                        string.Format(Mgr.localizationMgr.GetStr("UI_Panel_Machines_List_UpCost"),
                    GameTools.FormatNumberPower(machineModel.GetNeedPrice()));
                    m_panel.CostTxt.color = enough? normalColor : Color.red;
                    m_panel.BtnTitleTxt.text = Mgr.localizationMgr.GetStr("UI_BtnTitle_Use");
                    // Build leaves the button clickable whatever enough is; only the red cost
                    // color shows the price is out of reach.
                    m_panel.Btn.interactable = true;
                    // Miner cards swap the info group, shown above, for the slider image.
                    if (machineModel.machineType == eMachineType.Miner)
                    {
                        m_panel.SliderImg.gameObject.SetActive(true);
                        m_panel.InfosLygp.gameObject.SetActive(false);
                    }


                m_panel.ButtomLygp.gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Both modes play the same sound. They differ only in the controller call and the update type
    /// sent to the machine list. The card then shows the machine as it now is: built, it upgrades.
    /// </summary>
    private void BtnCB()
    {
        switch (_type)
        {
            case OperationType.Upgrade:
                MachineController.Inst().Upgrade(_machineModel);
                Mgr.audioMgr.PlaySound("Upgrade", 1f);
                AppEntry.Evt.FireEvent(Events.MachineShareManager, MachinesCom.UpdateUIType.AnimFinish, 1);
                break;

            case OperationType.Build:
                MachineController.Inst().Build(_machineModel);
                Mgr.audioMgr.PlaySound("Upgrade", 1f);
                AppEntry.Evt.FireEvent(Events.MachineShareManager, MachinesCom.UpdateUIType.BuildMachine, 1);
                break;
        }
        UpdateInfo(_machineModel.IsBuilt ? OperationType.Upgrade : OperationType.Build, _machineModel, _managerModel);
    }

    /// <summary>
    /// Event handler; the event's arguments are ignored.
    /// </summary>
    private void OnCanSpeedEvolve(object[] param)
    {
        speedEvolve = true;
    }

    public override void Dispose()
    {
        // Removed before base.Dispose so the handler is off the global event once the item is
        // gone.
        AppEntry.Evt.RemoveListener(Events.OnCanSpeedEvolve, OnCanSpeedEvolve);
        base.Dispose();
    }
}
