/*
 * Keeps a shadow under a target. Each physics step casts a ray down from just below the target,
 * places the shadow on a "Ground" hit, and shrinks it with height. CreateShadow builds a shadow
 * from a Resources view and wires it to its target.
 */
using DG.Tweening;
using UnityEngine;

public class ShadowCom : MonoBehaviour
{
	private const string PROPRETY_SHADOW_PATH = "BallShadow";

	public Ground m_ground;

	private float groundLayer = 9f;

	public Transform m_selfTrans;

	public Transform m_target;

	public Vector3 m_defaultScale;

	public float m_plusValue;

	public void SetGroundLayer(int l)
	{
		groundLayer = l;
	}

	private void Awake()
	{
		m_selfTrans = base.transform;
		m_defaultScale = m_selfTrans.localScale;
		m_plusValue = 9f + Random.Range(0, 1);
	}

	private void FixedUpdate()
	{
		Vector3 position = m_target.position;
		position.y -= 0.08f;
		RaycastHit hitInfo;
		// groundLayer is the ray length and m_plusValue, cast to int, is the layer mask; a "Water"
		// hit is cast again with mask 13.
		bool flag = Physics.Raycast(position, Vector3.down, out hitInfo, groundLayer, (int)m_plusValue, QueryTriggerInteraction.Ignore);
		if (flag && hitInfo.collider.tag == "Water")
		{
			flag = Physics.Raycast(position, Vector3.down, out hitInfo, groundLayer, 13, QueryTriggerInteraction.Ignore);
		}
		if (flag && hitInfo.collider.tag == "Ground")
		{
			m_selfTrans.position = hitInfo.point + new Vector3(0f, 0.05f, 0f);
			float f = hitInfo.distance / groundLayer;
			// Scale is 1 - (distance/groundLayer)^7: at a distance of 4.5 of 9 the shadow keeps
			// about 99% of its size, and at 9 it reaches zero.
			float single = Mathf.Pow(f, 7f);
			m_selfTrans.localScale = (1f - single) * m_defaultScale;
		}
	}

	public static GameObject CreateShadow(float p, Transform t, Ground g)
	{
		GameObject obj = LocalManager.Instance(PROPRETY_SHADOW_PATH);
		ShadowCom shadowCom = obj.AddComponent<ShadowCom>();
		shadowCom.m_target = t;
		// Set after AddComponent, so it replaces the value Awake gave if Awake has already run.
		shadowCom.m_plusValue = p;
		shadowCom.m_ground = g;
		return obj;
	}
}

/// <summary>
/// What a shadow lies on.
/// </summary>
public class Ground : MonoBehaviour
{
}

/// <summary>
/// Makes a scene object from its view under Resources.
/// </summary>
public static class LocalManager
{
	public static GameObject Instance(string path)
	{
		return Object.Instantiate(Resources.Load<GameObject>(path));
	}
}
