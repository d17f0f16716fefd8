using UnityEngine;

/// StateGameFlow
/// 
/// State with virtual OnGameEvent function to control transitions to other states by game events

public class StateGameFlow : State {

	/// Function to check whether a game event is important to this state and
	/// return the state to which we should transition (-1 if none).
	public virtual int OnGameEvent(GameFlow.GameEvent gameEvent) 
	{
		// Default: this state reacts to no events.
		return -1;
	}
}
