using UnityEngine;

public delegate void AnimEvtCb(string evt);

/// <summary>
/// Sits beside an Animation: the clips' events call AnimEvt with their name, which goes on to
/// whoever listens.
/// </summary>
public class AnimCom : MonoBehaviour
{
	public AnimEvtCb onAnimEvtCb;

	public void AnimEvt(string evt)
	{
		if (onAnimEvtCb != null)
		{
			onAnimEvtCb(evt);
		}
	}
}
