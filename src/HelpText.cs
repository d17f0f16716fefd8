using UnityEngine;

/// HelpText
/// 
/// Show large text in middle of screen briefly -

public class HelpText : MonoBehaviour 
{	
	public UILabel m_Label;	// Label for text
	
	private float m_TimeStarted;	// Time in seconds (from realtimeSinceStartup) that help text shows
	
	// Show after delay
	private float m_ShowDelay;		// Delay to show
	
	private bool m_Showing = false;	// Whether showing or not
	
	private bool m_AutoHide;		// Whether to auto hide text
	
	// Initialise
	void Start () 
	{
		SetShowing(false);
	}
	
	// Update 
	void Update () 
	{
		if (m_ShowDelay > 0.0f)
		{
			m_ShowDelay -= Time.deltaTime;
			if (m_ShowDelay <= 0.0f)
			{	// Now show text
				// The pause starts only when the text appears, not when Show is called. It leaves
				// time slowing rather than stopping, with volume at 0.3.
				SetShowing(true);
				GameFlow.instance.RequestPause(this, false, false, 0.3f);
				// Real time is used because timeScale is falling while the text shows.
				m_TimeStarted = Time.realtimeSinceStartup;	// Reset start time
			}
		}
		
		if (m_AutoHide && m_Showing)
		{	// Hide after duration
			// A tap or 4 real seconds hides the text.
			if (Input.GetButton("Fire1") || (Time.realtimeSinceStartup - m_TimeStarted) > 4.0f)
			{
				Hide();
			}
		}
		
		if (m_Showing)
		{
			// While showing, the children follow AR tracking, so the text hides while the target
			// is lost.
			gameObject.SetActiveRecursively(GameFlow.instance.targetAcquired);
			// The root stays active, otherwise Update would stop running.
			gameObject.active = true;	// Always active here for text
		}
	}
	
	void SetShowing(bool val)
	{
		m_Showing = val;
		gameObject.SetActiveRecursively(val);
		gameObject.active = true;	// Always active here for text
	}
	
	public void Show(string text, float delay = 0.5f, bool autoHide = false)
	{
		m_Label.text = text;
		// Only stores the text and delay. Update shows it after the delay, by default 0.5 seconds
		// of scaled time.
		m_ShowDelay = delay;
		m_AutoHide = autoHide;
	}
	
	public void Hide()
	{
		// Releases only this object's pause request.
		GameFlow.instance.RequestUnPause(this);
		SetShowing(false);
		m_ShowDelay = 0.0f;
		m_AutoHide = false;
	}
	
	public bool IsShowing()
	{
		return m_Showing;
	}
}
