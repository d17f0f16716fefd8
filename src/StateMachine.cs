using UnityEngine;
using System.Collections.Generic;

/// State Machine
/// 
/// Class that implements a simple State Machine that transitions between states depending on whether
/// states return a new state to change to after UpdateState() has been called.
/// 
/// Notes: Expects a state to return a new state id take the machine to something else. This can be used
/// for semi-asynchronous control - for example where a state can only change to another if 
/// the current state has reached an end.

public class StateMachine : MonoBehaviour {

	/// All states of the machine - state id to State object
	private Dictionary<int, State> m_States;
	
	/// State id of current state - ready to call UpdateState() on this state
	protected int m_CurrentStateID;

	/// Called before a machine completes the Start() function
	protected virtual void Start() 
	{
		m_States = new Dictionary<int, State>();
		// -1 means no current state. Update does nothing until SetState is called.
		m_CurrentStateID = -1;	// Note that we should call a SetState(0) from the Start function of any inheriting machines!
		
		// Map any states defined below this object to the machine (all states defined as part of the machine)
		State[] states = GetComponentsInChildren<State>();
		foreach ( State state in states )
		{
			AddState(state);
		}
	}
	
	// Called for every frame
	protected virtual void Update()
	{
		if (m_CurrentStateID >= 0)
		{
			// Call current state's update function and get new state if changing
			int newState = m_States[m_CurrentStateID].UpdateState();
			
			// Any non-negative return is a transition, including the current state's own ID, which
			// restarts it.
			if (newState >= 0)
			{	// Time to transition!
				SetState(newState);
			}
		}
	}
	
	/// Set the state to an explicit id
	protected void SetState(int newStateID)
	{
		// Ignore if state doesn't exist
		if (newStateID < m_States.Count)
		{
			// End of the old state runs before Begin of the new one. Each receives the other's ID.
			if (m_CurrentStateID >= 0)
			{
				// End the current state
				m_States[m_CurrentStateID].End(newStateID);
			}
			
			int prevState = m_CurrentStateID;
			// Set the current state to new state
			m_CurrentStateID = newStateID;
			// Call the begin function for new state - passing id of state we left
			m_States[newStateID].Begin(prevState);
			
		}
		else
		{
			Debug.LogError("State with id " + newStateID + " does not exist!");
		}
	}
	
	public void AddState(State state)
	{
		m_States.Add(state.ID, state);
	}
	
	public void RemoveState(State state)
	{
		m_States.Remove(state.ID);
	}
	
	/// Returns the current state
	/// Return: State that is the current state
	public State CurrentState()
	{
		// Throws if no state has been set yet, since -1 is never a key.
		return m_States[m_CurrentStateID];
	}
}
