/*
 * Creates an effect at a position and destroys it; duation defaults to 2.
 */
using UnityEngine;

public interface IEffectManager : IMgr
{
	GameObject CreateEffect(string name, Vector3 pos, bool autoDestroy, float duation = 2f);

	void DestroyEffect(GameObject obj);
}
