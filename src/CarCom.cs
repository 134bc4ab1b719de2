using DG.Tweening;
using UnityEngine;

/// <summary>
/// A customer car of the shop floor. selectedCar is the one the VIP leaves in.
/// </summary>
public class CarCom : MonoBehaviour
{
	public static CarCom selectedCar;

	public Animation anim;

	public const string VIP_LEAVE_ANIM = "vip_leave_anim";

	public void StopAll()
	{
		DOTween.Kill(transform);
		StopAllCoroutines();
	}

	public void PlayVIPLeaveAnim()
	{
		anim.Play(VIP_LEAVE_ANIM);
	}
}
