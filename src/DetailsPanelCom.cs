using PririTo;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references read by DetailsPanel without null checks, so any field it uses must be
/// assigned. ExperienceImg must also carry a Button, because DetailsPanel subscribes to that
/// component's click.
/// </summary>
public class DetailsPanelCom : MonoBehaviour
{
    /// <summary>
    /// 点击区域
    /// </summary>
    public Button CloseAreaBtn;

    public Image RootImg;
    public Image bgImg;
    public Image mainImg;
    /// <summary>
    /// 标题
    /// </summary>
    public Text TitleTxt;

    /// <summary>
    /// 关闭界面按钮
    /// </summary>
    public Button CloseBtn;

    /// <summary>
    /// 稀有
    /// </summary>
    public Image RarityImg;


    /// <summary>
    /// 能力文本
    /// </summary>
    public LayoutGroup AbilityLygp;

    /// <summary>
    /// 升级按钮
    /// </summary>
    public Button LevelUpBtn;

    #region 1.贴图
    /// <summary>
    /// 卡牌图片
    /// </summary>
    public Image CharacterCardImg;
    /// <summary>
    /// 卡牌台座图片
    /// </summary>
    public Image MachineCardImg;

    /// <summary>
    /// 经验条背版
    /// </summary>
    public Image ExperienceImg;

    /// <summary>
    /// 卡牌人物图片
    /// </summary>
    public Image CharacterImageImg;

    #endregion

    #region 2.文本
    /// <summary>
    /// 当前等级
    /// </summary>
    public Image LevelImg;
    
    /// <summary>
    /// 贩售机图片
    /// </summary>
    public Image MachineImageImg;
    /// <summary>
    /// 收益图片
    /// </summary>
    public Image ProfitImg;
    /// <summary>
    /// 稀有等级文本
    /// </summary>
    public Text RarityTxt;

    /// <summary>
    /// 作用于文本
    /// </summary>
    public Text ActingOnTxt;

    /// <summary>
    /// 贩售机名文本
    /// </summary>
    public Text MachineNameTxt;

    /// <summary>
    /// 卡牌价格文本
    /// </summary>
    public Text CardCostTxt;

    public Image starImg;

    /// <summary>
    /// 卡牌价格文本
    /// </summary>
    public Text StarCostTxt;


    public Image blueImg;


    public Image purpleImg;

    public Image glodenImg;

    /// <summary>
    /// 当前等级
    /// </summary>
    public Text LevelTxt;
    /// <summary>
    /// 箭头
    /// </summary>
    public Image ArrowImg;

    /// <summary>
    /// 下一个等级标题
    /// </summary>
    public Text nextTitleTxt;

    /// <summary>
    /// 下一个等级的收益
    /// </summary>
    public Text nextProfitTxt;

    /// <summary>
    /// DetailsPanel always sets this to the manager_title1 sprite and scales it in the level-up
    /// pulse together with the card, portrait and title.
    /// </summary>
    public Image rareImg;
    public Image epicImg;
    public Image legendImg;

    public Image BackgroundImg;
    public Image FillImg;
    public Image HandleImg;
    /// <summary>
    /// 技能的内容
    /// </summary>
    public UGUIListAdapter SkillContent;

 
    public Transform IconSet1;
    public Transform IconSet2;

	/// <summary>
	/// 顶部特效
	/// </summary>
	public Transform TopLight;

	public VerticalLayoutGroup rootLayout;
	public VerticalLayoutGroup mainLayout;
    #endregion

    #region 3.经营管理

    /// <summary>
    /// 经验条
    /// </summary>
    public Slider ExpSlider;
    /// <summary>
    /// 经验文本
    /// </summary>
    public Text ExpText;

    //显示自动领取按钮
    public Image AutoImg;
    //显示电池
    public Image AutoOrder;

    /// <summary>
    /// 点击弹窗显示提示按钮
    /// </summary>
    public Button DetailBtn;

	/// <summary>
	/// 未解锁文本  (升级条件)
	/// </summary>
	public Text Locked;

	/// <summary>
	/// 红点
	/// </summary>
	public RedPointCom redPointCom;

	/// <summary>
	/// 老板的Icon
	/// </summary>
	public Image SellingIcon;
	#endregion

	public ParticleSystemRenderer LevelUpRenderer;
	public ParticleSystem LevelUp;

    void Awake()
    {

    }
}
