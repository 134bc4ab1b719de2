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

	public void SetProgress(float v, eUGUIProgressBarAnimType type, string numStr = "") {
	}

	private void Update() { }
}
