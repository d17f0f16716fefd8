/*
 * The garage hub. It brings in the buttons, picks the transformer's entry animation from the
 * previous state, and forwards clicks on Button-layer objects as OnUse messages. StartGame and
 * ShowMenu events leave it.
 */
using UnityEngine;

public class StateInGarage : StateGameFlow 
{
	public GameObject m_Buttons;
	
	void Awake()
	{
		m_ID = (int)GameFlow.State.InGarage;
	}
	
	public override void Begin(int prevState)
	{
		m_Buttons.SetActiveRecursively(true);
		m_Buttons.animation.Play("ButtonIn");
		
		// In garage
		if (prevState == (int)GameFlow.State.Intro)
		{
			// Play first car up animation!
			Transformer.instance.ChangeState(Transformer.State.Intro);
		}
		else
		{
			// Play down anim
			Transformer.instance.ChangeState(Transformer.State.Landed);
		}

		audio.Play();
	}
	
	// Update the state
	public override int UpdateState()
	{	
		if (Input.GetButtonDown("Fire1"))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// A sphere cast of radius 0.1 along the click ray, masked to the layer named Button,
			// so a tap slightly off a button can still hit it.
			if (Physics.SphereCast(ray, 0.1f, out hit, Mathf.Infinity, (1 << LayerMask.NameToLayer("Button"))))
			{
				// SendMessage calls OnUse on every script of the hit object.
				hit.collider.gameObject.SendMessage("OnUse");
			}
		}
		
		return base.UpdateState();
	}
	
	public override void End(int nextState)
	{
		m_Buttons.animation.Play("ButtonOut");
		audio.Stop();
	}
	
	public override int OnGameEvent(GameFlow.GameEvent gameEvent)
	{
		if (gameEvent == GameFlow.GameEvent.StartGame)
		{
			return (int)GameFlow.State.EnterGame;
		}
		
		if (gameEvent == GameFlow.GameEvent.ShowMenu)
		{
			return (int)GameFlow.State.Menu;
		}
		
		return base.OnGameEvent(gameEvent);
	}
}
