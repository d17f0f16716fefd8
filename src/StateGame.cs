/*
 * Runs the meteor game for the Game state, starting and stopping it and this object's audio with
 * the state, and moves to ExitGame when a PlayerDeath event is logged.
 */
using UnityEngine;

public class StateGame : StateGameFlow 
{
	public MeteorGame m_Game;
	
	void Awake()
	{
		m_ID = (int)GameFlow.State.Game;
	}

	public override void Begin(int prevState)
	{
		if (m_Game)
		{
			m_Game.Begin();
		}
		
		audio.Play();
	}
	
	// Update the state
	public override int UpdateState()
	{
		return base.UpdateState();
	}
	
	public override void End(int nextState)
	{
		audio.Stop();
		if (m_Game)
		{
			m_Game.End();
		}
	}
	
	public override int OnGameEvent(GameFlow.GameEvent gameEvent)
	{
		// Go to game over state when player dies
		if (gameEvent == GameFlow.GameEvent.PlayerDeath)
		{
			return (int)GameFlow.State.ExitGame;
		}
		
		return base.OnGameEvent(gameEvent);
	}
}
