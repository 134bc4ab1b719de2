/*
 * A Unity toggle component holding colors and positions for the enabled and disabled states, a
 * Button, and a callback that takes a bool; SetEnable's immediate flag defaults to false.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIToggleCom : MonoBehaviour {
	public GameObject button;
	public Image bgImg;
	public Color disable;
	public Color enable;
	public Vector3 disableVec;
	public Vector3 enableVec;
	public bool isEnable;
	public Button btn;
	public Action<bool> toggleCallback;

	void Start() {
	}

	void OnDestroy() {
	}

	public void Toggle() {
	}

	public void SetEnable(bool flag, bool immediate = false) {
	}

	void Refresh(bool immediate) {}
}
