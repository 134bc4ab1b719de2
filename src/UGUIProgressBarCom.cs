using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UGUIProgressBarCom : MonoBehaviour {
	/// <summary>
	/// Public fields are serialized by Unity, so renaming one loses the value already set on
	/// existing prefabs and scenes.
	/// </summary>
	public float smooth;
	public Image fg;
	public Image bg;
	public float fgHeight;
	public float fgWidth;
	public float targetProgress;
	public float currentProgress;
	public Color tweenColor;
	public Color origColor;
	public Text numberTxt;
	public eProgressDirection directionType;
	public eUGUIProgressBarAnimType animType;

	private void Awake() {
	}

	private void Start() {
	}

	private void InitBG() {
	}

	private void InitFG() {
	}

	/// <summary>
	/// Immediately fills fg to v at once; Smooth and Anim move it there in Update.
	/// </summary>
	public void SetProgress(float v, eUGUIProgressBarAnimType type, string numStr = "") {
		targetProgress = v;
		if (type == eUGUIProgressBarAnimType.Immediately) {
			currentProgress = v;
			fg.fillAmount = v;
		}
		numberTxt.text = numStr;
	}

	/// <summary>
	/// The fill moves toward the target by smooth a second.
	/// </summary>
	private void Update() {
		if (currentProgress != targetProgress) {
			currentProgress = Mathf.MoveTowards(currentProgress, targetProgress, smooth * Time.deltaTime);
			fg.fillAmount = currentProgress;
		}
	}
}
