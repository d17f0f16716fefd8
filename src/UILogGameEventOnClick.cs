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
} // End class
