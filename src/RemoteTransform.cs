using UnityEngine;

/// <summary>
/// Positions this object at the same location in the coordinate system of its parent
/// that the remote transform object has in the coordinate system of its parent.
/// 
/// This allows us to position the camera in the AR camera parent coordinate system based
/// on the positions of objects in the AR target parent coordinate system.
/// 
/// NB: The scaling factor of the camera and AR stuff has to be the same!
/// </summary>
public class RemoteTransform : MonoBehaviour
{
	public Transform m_RemoteTransform;
	public Vector3 m_AffectAxis;
	private Vector3 m_Offset;
	private Vector3 m_OriginalPosition;
		
	void Start()
	{
		// Cache for later
		m_OriginalPosition = transform.localPosition;
		
		// Captured once, so the object keeps its initial world offset from the remote transform.
		m_Offset = transform.position - m_RemoteTransform.position;
	}
	
	void Update()
	{
		Vector3 localPos = m_OriginalPosition;
		Vector3 remotePos = m_RemoteTransform.position + m_Offset;
		// Requires a parent; the remote position is converted into the parent's local space.
		Vector3 position = transform.parent.InverseTransformPoint(remotePos);
		for (int i = 0; i < 3; i++)
		{
			// m_AffectAxis is a mask: a component above 0 follows the remote, anything else keeps
			// the starting local value. For example, (0,1,0) follows height only.
			if (m_AffectAxis[i] > 0)
				localPos[i] = position[i];
		}
		transform.localPosition = localPos;
	}
}
