/*
 * Sends HTTP requests from a singleton component, running each on a coroutine. Get logs the reply
 * text or error; Post turns the dictionary into a form, logs every field, and reports success or
 * failure to its callback when the request completes. Instance adds the component to a new
 * GameObject on first read, and again whenever the previous one has been destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class NetWorkHttp : MonoBehaviour
{
	#region 单例
	public static NetWorkHttp Instance
	{
		get
		{
			if (instance == null)
			{
				return instance = new GameObject(nameof(NetWorkHttp) + "(Singleton)").AddComponent<NetWorkHttp>();
			}
			else
			{
				return instance;
			}
		}
	}
	static NetWorkHttp instance;
	#endregion
	
	public void Get(string url)
	{
		UnityWebRequest unityWebRequest = UnityWebRequest.Get(url);
		StartCoroutine(GetUrl(unityWebRequest));
	}
	
	IEnumerator GetUrl(UnityWebRequest unityWebRequest)
	{
		// The coroutine resumes only after the request completes, so the result fields are final
		// when read.
		yield return unityWebRequest.SendWebRequest();
		LoadHttp(unityWebRequest);
	}
	
	/// <summary>
	/// A GET's reply goes to the log: its text, or its error.
	/// </summary>
	void LoadHttp(UnityWebRequest unityWebRequest)
	{
		if (unityWebRequest.result == UnityWebRequest.Result.Success)
		{
			Debug.Log("网页返回值：" + unityWebRequest.downloadHandler.text);
		}
		else
		{
			Debug.LogError("网络出错了：" + unityWebRequest.error);
		}
	}

	IEnumerator GetPost(UnityWebRequest unityWebRequest, System.Action<bool> postCb)
	{
		yield return unityWebRequest.SendWebRequest();
		// Only a successful reply reports true. Connection, protocol and data-processing errors
		// report false.
		if (unityWebRequest.result != UnityWebRequest.Result.Success)
		{
			Debug.LogError("网络出错了：" + unityWebRequest.error);
			postCb?.Invoke(false);
		}
		else
		{
			Debug.Log("网页返回值：" + unityWebRequest.downloadHandler.text);
			postCb?.Invoke(true);
		}
	}
	
	public void Post(string url, Dictionary<string, string> entity, System.Action<bool> postCb)
	{
		WWWForm form = new WWWForm();

		foreach (var entityPoint in entity)
		{
			Debug.Log("postKey:" + entityPoint.Key + "=====" + "value:" + entityPoint.Value);
			form.AddField(entityPoint.Key,entityPoint.Value);
		}

		// The fields are sent form-encoded in the request body.
		UnityWebRequest unityWebRequest = UnityWebRequest.Post(url, form);
		StartCoroutine(GetPost(unityWebRequest, postCb));
	}
	
}
