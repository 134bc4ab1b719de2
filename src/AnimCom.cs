using UnityEngine;

public delegate void AnimEvtCb(string evt);

/// <summary>
/// Sits beside an Animation: PlayAnim plays a clip of it, and the clips' events call AnimEvt with
/// their name, which goes on to whoever listens.
/// </summary>
public class AnimCom : MonoBehaviour
{
	public AnimEvtCb onAnimEvtCb;

	public event System.Action<string> OnAnimEvent;

	/// <summary>
	/// Named parts of the animated object (t2: the one a clip shows).
	/// </summary>
	public System.Collections.Generic.List<AnimItem> anims = new System.Collections.Generic.List<AnimItem>();

	[System.Serializable]
	public class AnimItem
	{
		public string name;

		public Transform t2;
	}

	public AnimItem GetAnim(string name)
	{
		return anims.Find(a => a.name == name);
	}

	public void PlayAnim(string clip)
	{
		GetComponent<Animation>().Play(clip);
	}

	public void AnimEvt(string evt)
	{
		if (onAnimEvtCb != null)
		{
			onAnimEvtCb(evt);
		}
		if (OnAnimEvent != null)
		{
			OnAnimEvent(evt);
		}
	}
}
