using UnityEngine;

/// GarageDoor
/// 
/// Class to control garage door - only show one door, punch then explode etc...

public class GarageDoor : MonoBehaviour {
	
	/// Open the garage door at index (point to activate child corresponding to index)
	public void SetDoorActive(int index)
	{
		// Assumes the doors are shown in index order, so only the previous child needs hiding.
		// Index must be within the child count.
		if (index > 0)
			transform.GetChild(index - 1).gameObject.active = false;	// Disable last door
		transform.GetChild(index).gameObject.active = true;				// Enable new door
	}
	
	public GameObject m_DoorParts;	// Garage door parts
	
	/// Send robot to punch
	public void RobotPunch()
	{
		Transformer.instance.PlayChildAnim("punch");
	}
	
	/// Explode the garage door
	public void Explode()
	{
		if (m_DoorParts)
		{	// Activate door parts
			m_DoorParts.SetActiveRecursively(true);
		}
	}
}
