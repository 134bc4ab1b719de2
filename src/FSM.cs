/*
 * Runs one state at a time with one pending request: ChangeState and SetNextState store a state
 * and priority, and Update executes the current state, then switches when nothing is current or
 * the request's priority is at least the current one. A switch exits the old state and notifies
 * exit listeners, then enters the new state, notifies enter listeners and records the enter time
 * by state type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FSM
{
	public const int DEFAULT_PRIORITY = 1;
	
	private BaseState m_defaultState;
	private BaseState m_currentState;
	
    private int m_currentPriority = DEFAULT_PRIORITY;
    private BaseState m_nextState;
    private int m_nextPriority = DEFAULT_PRIORITY;
	
	public List<Action<BaseState>> stateExits = new();
	public List<Action<BaseState>> stateEnters = new();
	
	public Dictionary<Type, float> lastStateTime = new Dictionary<Type, float>();
	
	public void ChangeState(BaseState _state, int _priority)
	{
		ClearNextState();
		SetNextState(_state, _priority);
	}
	
	public void ChangeState(BaseState _state)
	{
		ChangeState(_state, DEFAULT_PRIORITY);
	}
	
	public void StopCurrentState()
	{
		SoLogger.Log("StopCallState m_currentState=" + (m_currentState != null ? m_currentState.GetType().Name : "null"), Color.blue);
		m_currentState = null;
	}

	public void Update()
	{
		// With no state current or requested there is nothing to run; the first request is entered
		// whatever its priority.
		if(m_currentState == null && m_nextState == null)
		{
			return;
		}
		
		// The current state executes before any switch, so a newly entered state first executes on
		// the next Update.
		m_currentState?.Execute(); 

		if(m_nextState != null)
		{
			// A lower-priority request is kept, not dropped, and is checked again each Update
			// until priorities allow it or another request overwrites it.
			if(m_currentState == null || IsPriEqualOrThanCurrent(m_nextPriority))
			{
				SoLogger.Log("Change State from m_currentState=" + (m_currentState != null ? m_currentState.GetType().Name : "null"), Color.blue);
				
				if (m_currentState != null)
				{
					m_currentState.Exit();
					stateExits.ForEach(ba => ba(m_currentState));
				}

				SoLogger.Log("Change State to m_nextState=" + (m_nextState != null ? m_nextState.GetType().Name : "null"), Color.blue);
				m_currentState = m_nextState;
				m_currentPriority = m_nextPriority;
				ClearNextState();

				m_currentState.Enter();
				stateEnters.ForEach(ba => ba(m_currentState));
				RecordStateTime(m_currentState, Time.time);
			}
		}
	}
	
	
	public void SetNextState(BaseState state, int priority)
	{
		m_nextState = state;
		m_nextPriority = priority;
	}
	
	public bool IsPriEqualOrThanCurrent(int p)
	{
		return p >= m_currentPriority;
	}
	
	public void SetNextState(BaseState state)
	{
		SetNextState(state, DEFAULT_PRIORITY);
	}
	
	public void SetDefaultState(BaseState state)
	{
		m_defaultState = state;
	}
	
	public BaseState GetDefaultState()
	{
		return m_defaultState;
	}
	
	public BaseState GetCurrentState()
	{
		return m_currentState;
	}
			
	public BaseState GetNextState()
	{
		return m_nextState;
	}
	
	private void ClearNextState()
	{
		m_nextState = null;
		m_nextPriority = DEFAULT_PRIORITY;
	}
	
	public void RecordStateTime(BaseState s, float t)
	{
		if (null == s)
			return;
		
		// Keyed by type, so instances of one class share one time and each entry overwrites it.
		lastStateTime[s.GetType()] = t;
	}
	
	public float GetLastStateEnterTime(BaseState s)
	{
		// A type that was never entered reports 0.
		if (!lastStateTime.ContainsKey(s.GetType()))
			return 0f;
		
		return lastStateTime[s.GetType()];
	}
    
}
