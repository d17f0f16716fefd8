using UnityEngine;

/// State
/// 
/// Class that represents state for state machine controller

public class State : MonoBehaviour {
	
	/// <summary>
	/// Subclasses set this in Awake to their GameFlow.State value. -1 means not yet assigned.
	/// </summary>
	protected int m_ID = -1;
	
	public int ID {
		get {
			return m_ID;
		}
	}
	
	/// Called at beginning of state
	public virtual void Begin(int prevState) {
		
	}
	
	/// Called on updating - returns id of new state to bump to, or -1 if remaining in this state
	public virtual int UpdateState() {
		return -1;
	}
	
	/// Called at end of state
	public virtual void End(int nextState) {
		
	}

}
