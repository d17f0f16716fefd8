using UnityEngine;

/// <summary>
/// Press and release arrive as separate calls carrying the same button.
/// </summary>
public interface IVirtualButtonEventHandler
{
    /// <summary>
    /// Called when the virtual button has been pressed
    /// </summary>
    void OnButtonPressed(VirtualButtonBehaviour vb);
	
 
    /// <summary>
    /// Called when the virtual button has been released
    /// </summary>
    void OnButtonReleased(VirtualButtonBehaviour vb);
}
