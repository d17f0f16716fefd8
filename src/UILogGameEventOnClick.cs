using UnityEngine;

/// <summary>
/// Logs the specified game event when this object is clicked.
/// </summary>
public class UILogGameEventOnClick : MonoBehaviour
{
	public GameFlow.GameEvent m_GameEvent;
	
	/// <summary>
	/// NGUI calls OnClick by message name; GameFlow.instance must exist.
	/// </summary>
	private void OnClick()
	{
		GameFlow.instance.LogGameEvent(m_GameEvent);
	} // End OnClick
	
	/// <summary>
	/// StateInGarage sends OnUse to the garage button the player taps; it logs the same event.
	/// </summary>
	private void OnUse()
	{
		OnClick();
	} // End OnUse
} // End class
