using UnityEngine;
using System.Collections.Generic;

/// GameFlow
/// 
/// State machine that controls game flow. Progress through instructions screen,
/// intro, into garage which contains buttons to start game or go crazy.

public class GameFlow : StateMachine
{
	public GameObject m_PausedText;
	
	/// The last received game event
	private GameEvent m_LastGameEvent = GameEvent.None;
	
	public GameEvent lastGameEvent { get { return m_LastGameEvent; } }
	
	/// Struct to hold pause requests info
	public struct PauseRequest {
		public bool immediate;	/// Pause straight away or fade pause
		public bool showText;	/// Whether pause should show text or not
		public float audioVolume;	/// Volume to set audio to when paused
		
		public PauseRequest(bool imm, bool show, float audiovol) {
			immediate = imm; showText = show; audioVolume = audiovol;
		}
	}
	
	/// All the current pause requests mapping script that made request
	/// to pause request info
	private Dictionary<Object, PauseRequest> m_PauseRequests;
	
	/// Whether an AR target has been acquired or not
	private bool m_ARTargetAcquired = false;
	
	public bool targetAcquired { get { return m_ARTargetAcquired; } }
	
	/// State of the APP
	public enum State {
		Instructions = 0,
		Intro,
		InGarage,
		EnterGame,
		Game,
		ExitGame,
		Menu
	}
	
	/// Events that can happen in the APP - often to move from one state to another
	public enum GameEvent {
		None = 0,
		InstructionsDone,	// User wants to start game
		StartGame,	// User wants to start game
		PlayerDeath, // Player has died
		ShowMenu,	   // Show menu
		HideMenu,	    // Hide menu
		ARTargetAcquired, // AR target has been found
		ARTargetLost	// AR target has been lost
	};

	/// Single instance of this class
    private static GameFlow m_Instance = null;
    
    public static GameFlow instance { get { return m_Instance; } }
    
    /// Start function
    protected override void Start()
    {
		base.Start();
		m_Instance = this;	// Set single instance of this class
		
		m_LastGameEvent = GameEvent.None;
		m_PauseRequests = new Dictionary<Object, PauseRequest>();
		
		SetState((int)State.Instructions);	// Initialise to instructions screen
		RequestPause(this, true);	// Start paused
    }
	
	void OnDestroy()
	{
		m_Instance = null;
	}
	
	/// FixedUpdate function
	void FixedUpdate()
	{
		// Any outstanding request keeps time stopped or slowing. Resume only starts once the
		// dictionary is empty.
		if (m_PauseRequests.Count > 0)
		{
			// Once timeScale reaches 0 nothing more is done here until every request is removed.
			if (Time.timeScale > 0.0f)
			{
				bool imm = false;
				foreach (KeyValuePair<Object, PauseRequest> pair in m_PauseRequests)
				{
					// If just one wants an immediate pause
					imm |= pair.Value.immediate;
				}
				// Decelerate unless at least one requests immediate pause. Steps of 0.2 leave a
				// rounding error above 0, so less than half a step left counts as stopped.
				float slowed = Time.timeScale - 0.2f;
				SetTimeScale((imm || slowed < 0.1f) ? 0.0f : slowed, IsPauseTextRequested());
			}
		}
		else if (Time.timeScale < 1.0f)
		{
			// Resume again
			SetTimeScale(Time.timeScale + 0.2f);
		}
	}
	
	/// Determine whether any of the pausing scripts requested to display
	/// pause text
	bool IsPauseTextRequested()
	{
		foreach (KeyValuePair<Object, PauseRequest> pair in m_PauseRequests)
		{
			if (pair.Value.showText)
				return true;
		}
		
		return false;
	}
	
	/// Get pause volume
	float PauseAudioVolume()
	{
		float vol = 1.0f;
		
		foreach (KeyValuePair<Object, PauseRequest> pair in m_PauseRequests)
		{
			// Get the minimum volume
			vol = Mathf.Min(vol, pair.Value.audioVolume);
		}
		
		return vol;
	}
	
	/// Update pause text state
	void UpdatePauseTextState()
	{
		// Do not show paused text on instructions screen
		m_PausedText.SetActiveRecursively(IsPauseTextRequested() && (m_CurrentStateID != (int)State.Instructions));
		
		// Set the global volume according to whether we're paused or not
		AudioListener.volume = (Time.timeScale != 0.0f) ? 1.0f : PauseAudioVolume();
	}
	
	// Set the time scale and volume
	void SetTimeScale(float time, bool showText = false)
	{
		// Set the global volume according to whether we're paused or not
		AudioListener.volume = (time != 0.0f) ? 1.0f : PauseAudioVolume();
		
		// Set the time
		Time.timeScale = Mathf.Clamp(time, 0.0f, 1.0f);
	}

	/// Log a game event - set state accordingly
	public void LogGameEvent(GameEvent gameEvent)
	{
		// Log the game event
		m_LastGameEvent = gameEvent;
		
		// Get the current state
		StateGameFlow curState = CurrentState() as StateGameFlow;
		if (curState != null)
		{
			// Find the state we should go to
			int newState = curState.OnGameEvent(gameEvent);
			// -1 from OnGameEvent means the current state ignores this event.
			if (newState != -1)
				SetState(newState);
		}
		
		// Special case events
		if (gameEvent == GameEvent.ARTargetAcquired)
		{
			// AR target acquired - show UI and game etc...
			m_ARTargetAcquired = true;
			RequestUnPause(this);
		}
		else if (gameEvent == GameEvent.ARTargetLost)
		{
			m_ARTargetAcquired = false;
			// AR target lost - remove UI
			RequestPause(this, true, true);
		}
	}
	
	/// Request a game pause - if paused scripts do not update
	public void RequestPause(Object requester, bool immediate = true, bool showText = false, float audioVolume = 0.0f)
	{
		// Re-requesting replaces the old entry, so each requester holds at most one pause.
		if (m_PauseRequests.ContainsKey(requester))
		{
			m_PauseRequests.Remove(requester);
		}
		
		m_PauseRequests.Add(requester, new PauseRequest(immediate, showText, audioVolume));
		
		// Non-immediate requests leave time running here. FixedUpdate then slows it down.
		if (immediate)
		{
			// Remove sound and time scale instantly
			SetTimeScale(0.0f, showText);
		}

		UpdatePauseTextState();
	}
	
	public void RequestUnPause(Object requester)
	{
		// Unknown requesters are ignored, so unpausing twice is harmless.
		if (m_PauseRequests.ContainsKey(requester))
		{
			// Remove pause request
			m_PauseRequests.Remove(requester);
			// Restarts at 0.2 rather than 1. FixedUpdate raises it from there.
			if (m_PauseRequests.Count == 0 && Time.timeScale == 0.0f)
			{
				// Restore sound and time scale to normal
				SetTimeScale(0.2f);
			}
			UpdatePauseTextState();
		}
	}
}
