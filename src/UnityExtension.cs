/*
 * Static extension helpers for Unity types: position, scale and look-at edits, list picking and
 * swapping, hierarchy walks and paths, ground and area checks, component lookups and animator
 * cross-fades. Of the helpers with shown bodies, kSetY returns a new vector, kSetscale overwrites
 * the scale, GetRandFromList builds on Random, and DestroyGameObject passes the object to Unity's
 * Destroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class UnityExtension
{
	/// <summary>
	/// Because these fields are static, there is one copy shared by every caller.
	/// </summary>
	private static Ray ray;

	private static RaycastHit hit;

	private static Vector2 p1;

	private static Vector2 p2;

	/// <summary>
	/// Vector3 is a struct, so v is a copy and the result must be assigned back. For example,
	/// (1,2,3).kSetY(5) gives (1,5,3).
	/// </summary>
	public static Vector3 kSetY(this Vector3 v, float y)
	{
		return new Vector3(v.x, y, v.z);
	}

	/// <summary>
	/// Replaces the whole localScale at once, so any earlier scale on go is lost.
	/// </summary>
	public static void kSetscale(this GameObject go, float x, float y, float z)
	{
		go.transform.localScale = new Vector3(x, y, z);
	}

	/// <summary>
	/// A random item of the list, taken out of it when remove is set.
	/// </summary>
	public static T GetRandFromList<T>(this List<T> list, bool remove)
	{
		// Picks through Random, so an empty list throws before any removal happens.
		T item = list.Random();
		if (remove)
		{
			// List.Remove drops the first element equal to item. With duplicates this can be a
			// different copy than the one picked: picking index 2 of [a, b, a] removes index 0.
			// The returned value is the same either way.
			list.Remove(item);
		}
		return item;
	}

	public static T Random<T>(this List<T> list)
	{
		// The int overload of Random.Range excludes its upper bound, so for Count 3 the index is
		// 0, 1 or 2. On an empty list it gives 0, and the indexer then throws
		// ArgumentOutOfRangeException.
		return list[UnityEngine.Random.Range(0, list.Count)];
	}

	public static void DestroyGameObject(this GameObject go)
	{
		// Unity destroys the object at the end of the current frame, so go can still be reached
		// for the rest of this frame.
		UnityEngine.Object.Destroy(go);
	}

	public static void SetX(this Transform trans, float x)
	{
	}

	/// <summary>
	/// Takes the non-generic IList, so both arrays and generic lists can be passed.
	/// </summary>
	public static void SwitchAt(this IList list, int i1, int i2)
	{
	}

	public static void SetY(this Transform trans, float y)
	{
	}

	public static void SetZ(this Transform trans, float z)
	{
	}

	public static void SetLocalX(this Transform trans, float x)
	{
	}

	public static void SetLocalY(this Transform trans, float y)
	{
	}

	public static void SetLocalZ(this Transform trans, float z)
	{
	}

	public static void LookAtXZ(this Transform trans, Vector3 target)
	{
	}

	public static void LookAtXZLerp(this Transform trans, Vector3 target, float lerp)
	{
	}

	public static void LookAtLerp(this Transform trans, Vector3 target, float lerp)
	{
	}

	public static void IterateGameObject(this GameObject go, Action<GameObject> handle)
	{
	}

	public static void IterateGameObject(this GameObject go, Action<GameObject, string> handle)
	{
	}

	public static string GetPath(this GameObject root, GameObject start)
	{
		return null;
	}

	public static string GetPathToRoot(this Transform _tra)
	{
		return null;
	}

	public static Vector3 GetGroundPos(this Vector3 p, int groundLayer)
	{
		return default(Vector3);
	}

	public static void SetAllLayer(this GameObject go, int layer)
	{
	}

	public static float DistanceXZ(this Vector3 pos, Vector3 target)
	{
		return default(float);
	}

	public static float DistanceXY(this Vector3 pos, Vector3 target)
	{
		return default(float);
	}

	public static void Reset(this GameObject go)
	{
	}

	public static GameObject CreateGameObject(this GameObject go, string name)
	{
		return null;
	}

	public static void MoveToPerFrame(this Transform t, Vector3 p, float speed)
	{
	}

	public static void DeleteAllChildren(this Transform t)
	{
	}

	public static T GetComFromParent<T>(this GameObject go) where T : Component
	{
		return null;
	}

	public static Vector3 SimplePlus(this Vector3 v1, Vector3 v)
	{
		return default(Vector3);
	}

	public static T GetParentComponent<T>(this Transform t) where T : Component
	{
		return null;
	}

	public static T GetMissingComponent<T>(this GameObject g) where T : Component
	{
		return null;
	}

	public static void ResetTransformView(this Transform t)
	{
	}

	public static bool IsLegal(this Vector3 v)
	{
		return default(bool);
	}

	public static void ForceCrossFade(this Animator animator, string name, float transitionDuration, int layer = 0, float normalizedTime = float.NegativeInfinity)
	{
	}

	public static Material GetMaterial(this Renderer render)
	{
		return null;
	}

	public static List<T> CheckInSphere<T>(this Vector3 startPos, float radius) where T : Component
	{
		return null;
	}

	public static List<T> CheckInTriangle<T>(this Vector3 startPos, Vector3 endPos, float angle) where T : Component
	{
		return null;
	}

	private static bool IsINTriangle(Vector3 point, Vector3 v0, Vector3 v1, Vector3 v2)
	{
		return default(bool);
	}

	private static float TriangleArea(float v0x, float v0y, float v1x, float v1y, float v2x, float v2y)
	{
		return default(float);
	}

	public static List<T> CheckInRect<T>(this Vector3 startPos, Vector3 endPos, float width) where T : Component
	{
		return null;
	}

	public static bool IsInArea(this Vector3 p, List<Vector3> pos)
	{
		return default(bool);
	}

	public static Vector2 IgnoreY(this Vector3 p)
	{
		return default(Vector2);
	}

	public static Vector3 GetVerticalPointOfLine(this Vector3 p, Vector3 p1, Vector3 p2)
	{
		return default(Vector3);
	}

	public static Vector3 GetCenter(this List<Vector3> vets)
	{
		return default(Vector3);
	}

	public static float GetZRotAngle(this Quaternion rot)
	{
		return default(float);
	}

	/// <summary>
	/// Takes an end index rather than the length that string.Substring expects.
	/// </summary>
	public static string SubStringFromStartToEnd(this string txt, int startIndex, int endIndex)
	{
		return null;
	}
}
