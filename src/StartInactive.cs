using UnityEngine;

/// <summary>
/// Starts this game object deactivated in the scene. 
/// This allows us to deactivate target stuff but still have links in the editor.
/// </summary>
public class StartInactive : MonoBehaviour
{
	void Awake()
	{
		// Runs in Awake, so objects are hidden before their first frame while keeping their editor
		// references.
		gameObject.SetActiveRecursively(false);
	}
}
