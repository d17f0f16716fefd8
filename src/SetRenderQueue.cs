using UnityEngine;

/// <summary>
/// Assigns this object and all its children a rendering queue. 
/// Useful for masking, transparency, or other ordered rendering.
/// </summary>
[AddComponentMenu("Rendering/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour
{
	/// <summary>
	/// Entry i applies to material slot i of each renderer. Extra slots keep their queue and extra
	/// entries are ignored. 3000 is Unity's transparent queue.
	/// </summary>
	[SerializeField]
	protected int[] m_queues = new int[] {3000};
	
	protected void Awake()
	{
		SetRecursive();
	}
	
	// Iterates through the renders of this object and assigns all materials a
	// rendering queue.
	public void SetRecursive()
	{
		Renderer[] rendererComponents = this.GetComponentsInChildren<Renderer>();
		foreach (Renderer component in rendererComponents)
		{
			// Renderer.materials returns per-renderer instances, so shared material assets are
			// left unchanged.
			Material[] materials = component.materials;
			for (int i = 0; i < materials.Length && i < m_queues.Length; ++i)
			{
				materials[i].renderQueue = m_queues[i];
			}
		}
	} // End SetRecursive
	
	/// <summary>
	/// Gives every material slot the same queue, whatever the number of slots.
	/// </summary>
	public static void SetOn(GameObject target, int queue)
	{
		Renderer[] rendererComponents = target.GetComponentsInChildren<Renderer>();
		foreach (Renderer component in rendererComponents)
		{
			Material[] materials = component.materials;
			for (int i = 0; i < materials.Length; ++i)
			{
				materials[i].renderQueue = queue;
			}
		}
	} // End SetOn
}
