/*
 * Holds a skill cell's background, icon, title, and current and next buff texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillItemCom : MonoBehaviour
{
	public Image SkillItemImg;

	public Image IconImg;

	public Text TitleTxt;

	public Text CurrentBuffTxt;

	public Text nextBuffTxt;

	private void Awake()
	{
	}
}
