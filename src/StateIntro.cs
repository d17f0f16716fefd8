using UnityEngine;

public class StateIntro : StateGameFlow 
{
	public GameObject m_Garage;	// Reference to garage door animation

	private float m_DelayTimer;
	
	void Awake()
	{
		m_ID = (int)GameFlow.State.Intro;
	}

	public override void Begin(int prevState)
	{
		m_DelayTimer = 2.0f;	// Small delay so that car looks like it's landing...
	}
	
	public override int UpdateState()
	{
		// Counts down once, then starts the door animation on the frame it crosses zero.
		if (m_DelayTimer > 0.0f)
		{
			m_DelayTimer -= Time.deltaTime;
			
			if (m_DelayTimer <= 0.0f)
			{
				// Open garage door
				if (m_Garage)
					m_Garage.animation.Play();
			}
		}
		else
		{
			// With no garage assigned, this state never advances.
			if (m_Garage != null)
			{
				// Wait for garage door animation to finish
				if (!m_Garage.animation.isPlaying)
				{
					// Done!
					return (int)GameFlow.State.InGarage;
				}
			}
		}
		
		return base.UpdateState();
	}
}
