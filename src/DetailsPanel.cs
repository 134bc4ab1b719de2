using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using PririTo;

/// <summary>
/// Manager detail screen. Listeners added in Init are removed on both exit paths, Close and
/// OnClose, before the panel is destroyed.
/// </summary>
public class DetailsPanel : UIObject
{
    public DetailsPanelCom m_panel;
    
  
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
        
    }
    public override void Init()
    {
        m_panel = transform.GetComponent<DetailsPanelCom>();
        AddEvents();

    }

	/// <summary>
	/// Stores the model and fills every field from it. This needs m_panel, so it must run after
	/// Init.
	/// </summary>
	public void InitView(ManagerModel managerModel)
	{
        _managerModel = managerModel;
        InitPanel(managerModel);
	}

    public override void Close()
    {
        RemoveEvents();
        base.Close();
        DestroyAll();
    }
    private void AddEvents()
    {
        EventCenter.AddListener(EventType.CURRENCY_CHANGED,RefreshView);
		EventCenter.AddListener(EventType.CLOSE_DETAILS_PANEL,OnClose);

		m_panel.ExperienceImg.GetComponent<Button>().onClick.AddListener(OnClickDetailBtn);
		m_panel.DetailBtn.onClick.AddListener(OnClickDetailBtn);

		m_panel.CloseBtn.onClick.AddListener(OnClose);
		m_panel.CloseAreaBtn.onClick.AddListener(OnClose);

	}

    



	private void RemoveEvents()
    {
        EventCenter.RemoveListener(EventType.CURRENCY_CHANGED,RefreshView);
		EventCenter.RemoveListener(EventType.CLOSE_DETAILS_PANEL, OnClose);

		m_panel.ExperienceImg.GetComponent<Button>().onClick.RemoveListener(OnClickDetailBtn);
		m_panel.DetailBtn.onClick.RemoveListener(OnClickDetailBtn);
		m_panel.CloseBtn.onClick.RemoveListener(OnClose);
		m_panel.CloseAreaBtn.onClick.RemoveListener(OnClose);

	}

	/// <summary>
	/// param[1] must hold an UpdateCurrencyReason. Only Marketing changes re-check whether the
	/// player can afford the next level.
	/// </summary>
	private void RefreshView(object[] param)
    {
		//更新按钮
		switch ((UpdateCurrencyReason)param[1])
		{
			//只更新钞票的，其他的不会更新
			case UpdateCurrencyReason.Marketing:
				m_panel.LevelUpBtn.interactable = CEntry.Data.Player.Currency >= _managerModel.Cost.Cost;
				break;
			default:
				break;

		}

	}

	private void UpdateManager(ManagerModel managerModel)
    {

        _managerModel = managerModel;

        //1.等级数值判定
        m_panel.LevelTxt.text = _managerModel.CurLevel>0 ? _managerModel.CurLevel.ToString() : "+";
		//2.收益更新
		m_panel.nextProfitTxt.text = CEntry.Node.GetNode(9).GetDescribeItemRate(_managerModel.NextCurveValue, 2);
        Debug.Log("更新后的经营管理信息  "+managerModel.CurLevel+"    "+ managerModel.CurCurveValue+"  "+ managerModel.NextCurveValue);
	
        
		// With no positive next-level value, the detail button and arrow are hidden by zero scale
		// and stay active.
		if(managerModel.NextCurveValue <= 0f)
        {
            m_panel.DetailBtn.transform.localScale = Vector3.zero;
            m_panel.ArrowImg.transform.localScale = Vector3.zero; 
        }
        else 
        {
			m_panel.DetailBtn.transform.localScale = Vector2.one;
			m_panel.ArrowImg.transform.localScale = Vector3.one; 

		}

        // The last three digits of MachineID are one-based, so 1003 gives 2. An ID ending in 000
        // gives -1, which no portrait case matches.
        int machineIndex = managerModel.MachineID % 1000 - 1;

        char title = '监';
        // The title character moves one code point down per machine index. Index 0 leaves it
        // unchanged.
        char _title = (char) (title - machineIndex);
		m_panel.TitleTxt.text = string.Format(managerModel.GetString("title"), _title);
		m_panel.CharacterCardImg.sprite = GetSprite($"title_{machineIndex}");
		// Indexes outside 0 to 4 leave the previous portrait in place.
		switch (machineIndex)
        {
            case 0:
                m_panel.ManagerImage.sprite = GetSprite("manager_selliing");
                break;
            case 1:
				m_panel.ManagerImage.sprite = GetSprite("manager_marketing");
				break;
            case 2:
				m_panel.ManagerImage.sprite = GetSprite("manager_supply");
				break;
            case 3:
				m_panel.ManagerImage.sprite = GetSprite("manager_warehouse");
				break;
			case 4:
				m_panel.ManagerImage.sprite = GetSprite("manager_inspect");
				break;
            default:
				break;
		}


		m_panel.rareImg.sprite = GetSprite($"manager_title1");

		//更新经验条
		m_panel.ExpText.text = CEntry.Data.GetManagerLevelInfo(managerModel.ID);
		// At max level the bar is full, whatever the experience count.
		if(managerModel.MaxLevel== managerModel.CurLevel)
        {
			m_panel.ExpSlider.value = 1f;
            LevelMax = true;
		}
        else
        {
			// Fraction of the experience needed for the next level. For example, 30 of 120 gives
			// 0.25.
			m_panel.ExpSlider.value = (float)managerModel.Exp / (float)managerModel.NeedforExp;
			LevelMax = false;
		}
		CEntry.Node.GetNode(7).GetDescribeItemRate(1);

	}
	public void SetManagerImage(Sprite sprite)
    {
		m_panel.ManagerImage.sprite =  sprite;
	}

	/// <summary>
	/// The close button, the close area and the CLOSE_DETAILS_PANEL event all end here.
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
	/// Two pulses up to 1.1 and back. Each step takes 0.2 s with the four elements joined, 0.8 s in
	/// all.
	/// </summary>
	public void LevelUpTween()
    {
        var cube = DOTween.Sequence();
		//highlight
		cube.Append(m_panel.CharacterCardImg.GetComponent<RectTransform>().DOScale(1.1f, 0.2f));
        cube.Join(m_panel.CharacterImageImg.transform.DOScale(1.1f, 0.2f));
        cube.Join(m_panel.TitleTxt.GetComponent<RectTransform>().DOScale(1.1f, 0.2f));
        cube.Join(m_panel.rareImg.transform.DOScale(1.1f, 0.2f));
		//star
		cube.Append(m_panel.CharacterCardImg.GetComponent<RectTransform>().DOScale(1f, 0.2f).OnComplete(InspectGuide));
        cube.Join(m_panel.CharacterImageImg.transform.DOScale(1f, 0.2f));
        cube.Join(m_panel.TitleTxt.GetComponent<RectTransform>().DOScale(1f, 0.2f));
        cube.Join(m_panel.rareImg.transform.DOScale(1f, 0.2f));
        //highlight
        cube.Append(m_panel.CharacterCardImg.GetComponent<RectTransform>().DOScale(1.1f, 0.2f));
        cube.Join(m_panel.CharacterImageImg.transform.DOScale(1.1f, 0.2f));
        cube.Join(m_panel.TitleTxt.GetComponent<RectTransform>().DOScale(1.1f, 0.2f));
        cube.Join(m_panel.rareImg.transform.DOScale(1.1f, 0.2f));
        //star
        cube.Append(m_panel.CharacterCardImg.GetComponent<RectTransform>().DOScale(1f, 0.2f));
        cube.Join(m_panel.CharacterImageImg.transform.DOScale(1f, 0.2f));
        cube.Join(m_panel.TitleTxt.GetComponent<RectTransform>().DOScale(1f, 0.2f));
        cube.Join(m_panel.rareImg.transform.DOScale(1f, 0.2f));


    }
    private void OnClickDetailBtn()
    {
		UI.Instance.Show(UINameConst.ManagerDetailsPanel, _managerModel);
	}

    /// <summary>
    /// Static entry point that opens the panel through the UI manager with the given manager model.
    /// </summary>
    public static void AddDetailPanel(ManagerModel managerModel)
    {

        UI.Instance.Show(UINameConst.DetailsPanel, managerModel);


	}

    private async void InspectGuide()
	{
        GuideModel model = new GuideModel(ClickConst.ClickCenterNotEffect, new RectTransform(),"");
        await CEntry.Event.GetEvent<ClickGuideEvent>().Invoke(model);
	}

}
