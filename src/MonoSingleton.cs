/*
 * Gives each T one lazily made instance: it takes an existing scene object if there is one, else
 * makes a persistent one, and runs OnInit whenever inst is found or made anew.
 */
using System;
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	private static T m_inst;

	private static object m_lock = new object();

	public static T inst
	{
		get
		{
			lock (m_lock)
			{
				if (m_inst == null)
				{
					m_inst = UnityEngine.Object.FindObjectOfType<T>();
					if (m_inst == null)
					{
						m_inst = new GameObject(typeof(T).Name).AddComponent<T>();
						UnityEngine.Object.DontDestroyOnLoad(m_inst.gameObject);
					}
					m_inst.OnInit();
				}
				return m_inst;
			}
		}
	}

	public virtual void OnInit()
	{
	}
}
