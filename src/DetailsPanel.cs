/*
 * Pop-layer panel showing a manager model's level, next-level profit, upgrade affordability, title
 * and portrait, and card progress toward the next level. The model can arrive before or after the
 * view loads: InitView stores it and fills the view only once m_panel exists, and Init fills it
 * otherwise, so either order ends in one UpdateManager call. While open it listens for currency
 * changes to recheck the upgrade button, and closes on a global event or either close button. The
 * detail button and the experience bar both open a ManagerDetailsPanel on the same model.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using PririTo;

public class DetailsPanel : UIObject
{
    public DetailsPanelCom m_panel;
    
  
    /// <summary>
    /// Set by UpdateManager: true when the model's level equals its max level.
    /// </summary>
    private bool LevelMax;
    private ManagerModel _managerModel;
    private MachineModel _machineModel;
    private MachineCom _machineCom;

	/// <summary>
	/// 所有的技能
	/// </summary>
	private List<SkillModel> _allSkill;
    public DetailsPanel()
    {
        uiLayer = eUILayer.Pop;
    }
    public override void Init()
    {
        // Must be cached before AddEvents, which wires its buttons, and before InitPanel writes to
        // it.
        m_panel = transform.GetComponent<DetailsPanelCom>();
        AddEvents();
        // The model given before the view loaded is shown now.
        if (_managerModel != null)
        {
            InitPanel(_managerModel);
        }
    }

	/// <summary>
	/// Stores the model and fills every field from it once the view has loaded (else Init does).
	/// </summary>
	public void InitView(ManagerModel managerModel)
	{
        _managerModel = managerModel;
        // A null m_panel means Init has not run yet; Init will show the stored model.
        if (m_panel != null)
        {
            InitPanel(managerModel);
        }
	}

    public override void Close()
    {
        // Listeners are removed while m_panel still exists, since RemoveEvents reads its buttons.
        RemoveEvents();
        base.Close();
        DestroyAll();
    }
    private void AddEvents()
    {
        AppEntry.Evt.AddListener(Events.OnCurrencyChange,RefreshView);
		AppEntry.Evt.AddListener(Events.CloseDetailsPanel,OnClose);

		// The experience bar image must carry a Button component; tapping it does the same as the
		// detail button.
		m_panel.ExperienceImg.GetComponent<Button>().onClick.AddListener(OnClickDetailBtn);
		m_panel.DetailBtn.onClick.AddListener(OnClickDetailBtn);

		m_panel.CloseBtn.onClick.AddListener(OnClose);
		m_panel.CloseAreaBtn.onClick.AddListener(OnClose);

	}

    



	/// <summary>
	/// Must pass the same delegates AddEvents registered, or the listeners stay attached.
	/// </summary>
	private void RemoveEvents()
    {
        AppEntry.Evt.RemoveListener(Events.OnCurrencyChange,RefreshView);
		AppEntry.Evt.RemoveListener(Events.CloseDetailsPanel, OnClose);

		m_panel.ExperienceImg.GetComponent<Button>().onClick.RemoveListener(OnClickDetailBtn);
		m_panel.DetailBtn.onClick.RemoveListener(OnClickDetailBtn);
		m_panel.CloseBtn.onClick.RemoveListener(OnClose);
		m_panel.CloseAreaBtn.onClick.RemoveListener(OnClose);

	}

	/// <summary>
	/// param[1] must hold the ePropId that changed. Only money changes re-check whether the
	/// player can afford the next level.
	/// </summary>
	private void RefreshView(object[] param)
    {
		//更新按钮
		switch ((ePropId)param[1])
		{
			//只更新钞票的，其他的不会更新
			case ePropId.Money:
				CostRes cost = _managerModel.GetCurrentUpgradeCost();
				m_panel.LevelUpBtn.interactable = DataStatic.player.IsEnough(cost.type, cost.num);
				break;
			default:
				break;

		}

	}

	private void UpdateManager(ManagerModel managerModel)
    {

        _managerModel = managerModel;

        //1.等级数值判定
        m_panel.LevelTxt.text = _managerModel.GetLv()>0 ? _managerModel.GetLv().ToString() : "+";
		//2.收益更新
		float nextCurveValue = _managerModel.GetAddPlusByLv(_managerModel.GetLv() + 1);
		m_panel.nextProfitTxt.text = nextCurveValue.ToString("F2");
		// The next level is bought only with the money it costs.
		CostRes cost = _managerModel.GetCurrentUpgradeCost();
		m_panel.LevelUpBtn.interactable = DataStatic.player.IsEnough(cost.type, cost.num);
        Debug.Log("更新后的经营管理信息  "+managerModel.GetLv()+"    "+ managerModel.GetCurrentAddPlus()+"  "+ nextCurveValue);
	
        
		// A next-level value of 0 or less hides the detail button and arrow by zero scale rather
		// than deactivating them; any positive value restores scale 1.
		if(nextCurveValue <= 0f)
        {
            m_panel.DetailBtn.transform.localScale = Vector3.zero;
            m_panel.ArrowImg.transform.localScale = Vector3.zero; 
        }
        else 
        {
			m_panel.DetailBtn.transform.localScale = Vector2.one;
			m_panel.ArrowImg.transform.localScale = Vector3.one; 

		}

        // The last three digits of the machine type are one-based, so 1003 gives 2. A type ending
        // in 000 gives -1, which no portrait case matches.
        int machineIndex = (int)managerModel.GetMachineType() % 1000 - 1;

        char title = '监';
        // Shifts the base character's code point down by machineIndex; index 0 keeps it unchanged.
        char _title = (char) (title - machineIndex);
		m_panel.TitleTxt.text = string.Format(Mgr.localizationMgr.GetStr("UI_Manager_title"), _title);
		// The card sprite name follows the index, e.g. index 2 loads "title_2".
		m_panel.CharacterCardImg.sprite = GetSprite($"title_{machineIndex}");
		// Only indices 0 to 4 set a portrait; any other index leaves the current sprite in place.
		switch (machineIndex)
        {
            case 0:
                m_panel.CharacterImageImg.sprite = GetSprite("manager_selliing");
                break;
            case 1:
				m_panel.CharacterImageImg.sprite = GetSprite("manager_marketing");
				break;
            case 2:
				m_panel.CharacterImageImg.sprite = GetSprite("manager_supply");
				break;
            case 3:
				m_panel.CharacterImageImg.sprite = GetSprite("manager_warehouse");
				break;
			case 4:
				m_panel.CharacterImageImg.sprite = GetSprite("manager_inspect");
				break;
            default:
				break;
		}


		// The same rarity sprite is set for every manager.
		m_panel.rareImg.sprite = GetSprite($"manager_title1");

		//更新经验条
		m_panel.ExpText.text = managerModel.GetUnusedCardNum() + "/" + managerModel.GetCurrentUpgradeCard();
		// At max level the bar is full, whatever the card count.
		if(managerModel.GetMaxLv()== managerModel.GetLv())
        {
			m_panel.ExpSlider.value = 1f;
            LevelMax = true;
		}
        else
        {
			// Fraction of the cards needed for the next level. For example, 1 of 4 gives 0.25.
			m_panel.ExpSlider.value = (float)managerModel.GetUnusedCardNum() / (float)managerModel.GetCurrentUpgradeCard();
			LevelMax = false;
		}

	}
	/// <summary>
	/// A later UpdateManager call replaces this sprite again for machine indices 0 to 4.
	/// </summary>
	public void SetManagerImage(Sprite sprite)
    {
		m_panel.CharacterImageImg.sprite =  sprite;
	}

	/// <summary>
	/// Shared by both close buttons and the CloseDetailsPanel event; listeners are detached before
	/// the panel closes and is destroyed.
	/// </summary>
	private void OnClose()
    {
		RemoveEvents();
		RealClose();
        DestroyAll();

	}
	/// <summary>
    /// 初始化面板信息
    /// </summary>
    /// <param name="mm">经营管理数据</param>
	private void InitPanel(ManagerModel mm)
	{
		UpdateManager(mm);
	}

	private void OnClickOffButton()
    {
    }

    private void OnClickOnButton()
    {
    }    

    public void OnClickLevelUpBtn()
    {
    }


	/// <summary>
	/// Four 0.2 s steps of 0.8 s in total, each scaling the card, portrait, title and rarity image
	/// together: up to 1.1, back to 1, up again, back again. InspectGuide runs when the card
	/// finishes its first return to 1, at 0.4 s.
	/// </summary>
	public void LevelUpTween()
    {
        var sequence = DOTween.Sequence();
		//highlight
		sequence.Append(m_panel.CharacterCardImg.GetComponent<RectTransform>().DOScale(1.1f, 0.2f));
        sequence.Join(m_panel.CharacterImageImg.transform.DOScale(1.1f, 0.2f));
        sequence.Join(m_panel.TitleTxt.GetComponent<RectTransform>().DOScale(1.1f, 0.2f));
        sequence.Join(m_panel.rareImg.transform.DOScale(1.1f, 0.2f));
		//star
		sequence.Append(m_panel.CharacterCardImg.GetComponent<RectTransform>().DOScale(1f, 0.2f).OnComplete(InspectGuide));
        sequence.Join(m_panel.CharacterImageImg.transform.DOScale(1f, 0.2f));
        sequence.Join(m_panel.TitleTxt.GetComponent<RectTransform>().DOScale(1f, 0.2f));
        sequence.Join(m_panel.rareImg.transform.DOScale(1f, 0.2f));
        //highlight
        sequence.Append(m_panel.CharacterCardImg.GetComponent<RectTransform>().DOScale(1.1f, 0.2f));
        sequence.Join(m_panel.CharacterImageImg.transform.DOScale(1.1f, 0.2f));
        sequence.Join(m_panel.TitleTxt.GetComponent<RectTransform>().DOScale(1.1f, 0.2f));
        sequence.Join(m_panel.rareImg.transform.DOScale(1.1f, 0.2f));
        //star
        sequence.Append(m_panel.CharacterCardImg.GetComponent<RectTransform>().DOScale(1f, 0.2f));
        sequence.Join(m_panel.CharacterImageImg.transform.DOScale(1f, 0.2f));
        sequence.Join(m_panel.TitleTxt.GetComponent<RectTransform>().DOScale(1f, 0.2f));
        sequence.Join(m_panel.rareImg.transform.DOScale(1f, 0.2f));


    }
    private void OnClickDetailBtn()
    {
		// The new panel gets the same model reference this panel shows.
		Mgr.uiMgr.Add<ManagerDetailsPanel>().manager = _managerModel;
	}

    /// <summary>
    /// Static entry point: adds the panel, then hands it the model; InitView copes whether Init
    /// already ran during Add or runs later.
    /// </summary>
    public static void AddDetailPanel(ManagerModel managerModel)
    {

        Mgr.uiMgr.Add<DetailsPanel>().InitView(managerModel);


	}

    private void InspectGuide()
	{
        // The guide's tap-anywhere step, when it is due.
        AppEntry.Evt.FireEvent(Events.InspectGuide, "ClickCenterNotEffect");
	}

}
