using UnityEngine;

public class StateInstructions : StateGameFlow 
{
	public GameObject m_Instructions;	// Instructions game object
	public ARBase m_ARScript;
	
	private bool m_SkipInstructions = false;
	
	void Awake()
	{
		m_ID = (int)GameFlow.State.Instructions;
	}

	// Called when state starts
	public override void Begin(int prevState) 
	{
		// Pauses with this state as the requester, kept apart from GameFlow's own start pause. End
		// removes it.
		m_Instructions.SetActiveRecursively(true);
		
		// Don't want to do this yet
		if (m_ARScript)
			m_ARScript.enabled = false;
		
		GameFlow.instance.RequestPause(this, true);
	}
	
	// Called to update state
	public override int UpdateState() 
	{
		if (m_SkipInstructions)
		{	// Skip!
			return (int)GameFlow.State.Intro;
		}
		return base.UpdateState();
	}
	
	// Called when state is at an end
	// Cleanup
	public override void End(int nextState) 
	{
		m_Instructions.SetActiveRecursively(false);
		// Only this state's own pause is released. GameFlow's pause stays until the AR target is
		// acquired.
		GameFlow.instance.RequestUnPause(this);
		
		// NOW we can search for the marker and stuff
		if (m_ARScript)
		{
			m_ARScript.enabled = true;
			m_ARScript.SetupAR();
		}
		else
		{
			// With no AR script, the target counts as found at once, so GameFlow's start pause is
			// released.
			GameFlow.instance.LogGameEvent(GameFlow.GameEvent.ARTargetAcquired);
		}
	}
	
	public override int OnGameEvent(GameFlow.GameEvent gameEvent) 
	{
		if (gameEvent == GameFlow.GameEvent.InstructionsDone)
		{
			return (int)GameFlow.State.Intro;
		}
		return base.OnGameEvent(gameEvent);
	}
}
