/*
 * Moves play from the garage into the game. It repeats the flying request until the transformer is
 * accelerating, then hides and fades out the garage, and hands over to the Game state once the
 * transformer is flying.
 */
using UnityEngine;

public class StateEnterGame : StateGameFlow 
{
	public GameObject m_Garage;
	
	private bool m_FadeStarted;
	
	void Awake()
	{
		m_ID = (int)GameFlow.State.EnterGame;
	}
	
	public override void Begin(int prevState)
	{
		Transformer.instance.GoFlying();
		m_FadeStarted = false;
	}
	
	// Update the state
	public override int UpdateState()
	{
		if (!m_FadeStarted)
		{
			if (Transformer.instance.GetState() == Transformer.State.Accelerating)
			{
				if (m_Garage)
				{
					m_Garage.animation.Play("GarageDisappear");
					m_Garage.GetComponent<AlphaFade>().SetTargetAlpha(0.0f);
				}
				m_FadeStarted = true;
			}
			else
			{
				// Asked again each frame until the transformer reports Accelerating.
				Transformer.instance.GoFlying();
			}
		}
		else
		{
			if (Transformer.instance.GetState() == Transformer.State.Flying)
			{
				return (int)GameFlow.State.Game;
			}
		}
		return base.UpdateState();
	}
}
