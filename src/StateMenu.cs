/*
 * The menu state shows the menu UI and sets the global listener volume to zero while open, and
 * lands the transformer if it is hovering. A HideMenu event returns to InGarage, and End restores
 * full volume.
 */
using UnityEngine;

public class StateMenu : StateGameFlow 
{
	public GameObject m_MenuUI;
	
	void Awake()
	{
		m_ID = (int)GameFlow.State.Menu;
	}
	
	public override void Begin(int prevState)
	{
		if (m_MenuUI)
		{
			m_MenuUI.SetActiveRecursively(true);
		}
		
		// Lower volume here
		AudioListener.volume = 0.0f;
		
	}
	
	// Update the state
	public override int UpdateState()
	{
		// Checked every frame, so a hover that begins after the menu opens still becomes a
		// landing.
		if (Transformer.instance.GetState() == Transformer.State.Hovering)
		{
			Transformer.instance.ChangeState(Transformer.State.Landing);
		}

		return base.UpdateState();
	}
	
	public override void End(int nextState)
	{
		AudioListener.volume = 1.0f;
		if (m_MenuUI)
		{
			m_MenuUI.SetActiveRecursively(false);
		}
	}
	
	public override int OnGameEvent(GameFlow.GameEvent gameEvent)
	{
		if (gameEvent == GameFlow.GameEvent.HideMenu)
			return (int)GameFlow.State.InGarage;
		
		return base.OnGameEvent(gameEvent);
	}
}
