/*
 * Drives a VIP car along Curvy splines. An event or VIPDriveIn puts the instantiated VIP at its
 * birth point and starts the drive-in path, and event names on path points steer and stop the car.
 * Arriving at the path end idles the VIP, opens the doors and turns the car. Closing the VIP panel
 * places the VIP at its stand point, and VipGoBackToCar starts the drive-out path; both drive
 * methods do nothing until Start has created the VIP.
 */
using System;
using DG.Tweening;
using FluffyUnderware.Curvy;
using UnityEngine;

public class VipCarCom : CurvySplineRunerCom
{
	private void Start()
	{
		base.Start();
		// Without a prefab no VIP is made and no events are hooked.
		if (this.vipPrefab == null)
		{
			return;
		}
		this.vip = global::UnityEngine.Object.Instantiate(this.vipPrefab, base.transform);
		this.vip.gameObject.SetActive(false);
		this.vip.transform.localPosition = this.vipBirthPos.localPosition;
		base.AfterStartEvent += this.OnVIPArrivedCar;
		base.ArrivedEndEvent += this.OnVIPArrivedStandPos;
		AppEntry.Evt.AddListener(Events.OnCloseVIPPanel, new Action<object[]>(this.OnCloseVIPPanel));
		AppEntry.Evt.AddListener(Events.OnShowVIPCar, new Action<object[]>(this.OnShowVIPCar));
	}

	private void OnDestroy()
	{
		AppEntry.Evt.RemoveListener(Events.OnCloseVIPPanel, new Action<object[]>(this.OnCloseVIPPanel));
		AppEntry.Evt.RemoveListener(Events.OnShowVIPCar, new Action<object[]>(this.OnShowVIPCar));
		base.AfterStartEvent -= this.OnVIPArrivedCar;
		base.ArrivedEndEvent -= this.OnVIPArrivedStandPos;
	}

	public void VIPDriveIn()
	{
		if (this.vip == null)
		{
			return;
		}
		this.lastDistance = null;
		this.vip.gameObject.SetActive(true);
		this.vip.transform.localPosition = this.vipBirthPos.localPosition;
		this.vip.PlayWalkAnim();
		// The CarCom on the VIP's current parent (this car at first, the spline root after a
		// drive) is stopped and disabled while the path is reset and the VIP is reparented, then
		// enabled again.
		CarCom carCom = this.vip.transform.parent.GetComponent<CarCom>();
		if(carCom != null)
		{
			carCom.StopAll();
			carCom.enabled = false;
		}
		base.Init(this.driveInPath, 10f, this.reverse, false, 0, false);
		this.vip.transform.SetParent(this.splineRoot, true);
		if(carCom != null)
		{
			carCom.enabled = true;
		}
	}

	public void VipGoBackToCar()
	{
		if (this.vip != null)
		{
			base.Init(this.driveOutPath, 10f, this.reverse, false, 0, false);
		}
	}

	public override void OnReachPoint(int id)
	{
		// A point can carry several event names; each is handled in order, and empty or unknown
		// names are skipped.
		for (int i = 0; i < this.pathes[id].eventNames.Length; i++)
		{
			string text = this.pathes[id].eventNames[i];
			if (!string.IsNullOrEmpty(text))
			{
				if (text.Equals("startEvent"))
				{
					if (this.vip != null)
					{
						this.vip.PlayWalkAnim();
					}
					this.SetSteerAngle(id, 0f, 5f, true);
				}
				else if (text.Equals("stopEvent"))
				{
					this.SetSteerAngle(id, 0f, 20f);
				}
				else if (text.Equals("leftEvent"))
				{
					this.SetSteerAngle(id, -20f, 20f);
				}
				else if (text.Equals("rightEvent"))
				{
					this.SetSteerAngle(id, 20f, 20f);
				}
				else if (text.Equals("endEvent"))
				{
					base.rigidBody.useGravity = true;
					this.SetSteerAngle(id, 0f, 20f);
					this.ForceEnd();
				}
			}
		}
	}

	private void ForceEnd()
	{
		this.onStop(this._curSplineId);
		this.SetIsDriving(false);
		// After the drive stops, an A* path is requested from the car's node to its end node.
		AstarManager.inst.Seeker.StartPath(this.carAstarNode.position, this.carAstarEnd.position);
	}

	private void OnCloseVIPPanel(params object[] args)
	{
		this.VipGoToPos();
	}

	private void OnShowVIPCar(params object[] args)
	{
		this.VIPDriveIn();
	}

	private void VipGoToPos()
	{
		this.vip.gameObject.SetActive(true);
		this.vip.transform.localPosition = this.vipStandPos.localPosition;
		this.vip.PlayIdleAnim();
		this.vip.hasClicked = false;
	}

	public void OpenDoor(float duration)
	{
		float y = this.leftDoorStartPos.y;
		// The target is the start y plus (start y - 3), so 2y - 3: a start y of 5 gives 7, while a
		// start y below 3 moves the door down.
		this.leftDoor.DOLocalMoveY(y +(this.leftDoorStartPos.y - 3), duration, false).SetEase(Ease.OutQuart);
		float y2 = this.rightDoorStartPos.y;
		this.rightDoor.DOLocalMoveY(y2 +(this.rightDoorStartPos.y - 3), duration, false).SetEase(Ease.OutQuart);
	}

	public void CloseDoor()
	{
		float y = this.leftDoorStartPos.y;
		this.leftDoor.DOLocalMoveY(y, 1.5f, false).SetEase(Ease.InOutBack);
		float y2 = this.rightDoorStartPos.y;
		this.rightDoor.DOLocalMoveY(y2, 1.5f, false).SetEase(Ease.InOutBack);
	}

	private void OnVIPArrivedStandPos()
	{
		if (this.vip != null)
		{
			this.vip.PlayIdleAnim();
		}
		this.OpenDoor(1f);
		// SetRelative adds 90 degrees about y to the current rotation over 3 seconds, so each
		// arrival turns the car a further quarter turn.
		base.transform.DOLocalRotate(Vector3.up * 90f, 3f, RotateMode.Fast).SetRelative().SetEase(Ease.Linear);
		this.receptionist.PlayVIPAppearedAnim();
	}

	private void OnVIPArrivedCar()
	{
		if (this.vip == null)
		{
			return;
		}
		// Idle is forced only if the VIP is still walking; then the static selected car, not
		// necessarily this one, plays its leave animation.
		if (this.vip.CurWorkState == WORKSTATE.WALK)
		{
			this.vip.PlayIdleAnim();
		}
		CarCom.selectedCar.PlayVIPLeaveAnim();
	}

	public VipCom vipPrefab;

	public CurvySpline driveInPath;

	public CurvySpline driveOutPath;

	public const float NORMAL_SPEED = 25f;

	public VipCom vip;

	public Transform vipBirthPos;

	public Transform vipStandPos;

	public Transform leftDoor;

	public Transform rightDoor;

	public Vector3 leftDoorStartPos;

	public Vector3 rightDoorStartPos;

	public ReceptionistCom receptionist;

	public bool hasClicked;
}
