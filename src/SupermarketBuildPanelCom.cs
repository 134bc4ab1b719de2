using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Business;
using Coffee.UIEffects;
using UnityEngine.EventSystems;

/// <summary>
/// Inspector-assigned widgets for the supermarket build screen, read through
/// SupermarketBuildPanel.m_panel.
/// </summary>
public class SupermarketBuildPanelCom : MonoBehaviour
{
	public Image rootImg;

	public Button closeBtn;

	public Text profitNum;

	public Text customerNum;

	public Text supermarketIncomeNum;

	public Image imgAdvertise;

	public ADBtnCom btnAdSpeedUp;

	public Text txtAdFreshedNum;

	public SurpButton btnBuy;

	public Image fillAmountImg;

	public Text supermarketLvTxt;
}
