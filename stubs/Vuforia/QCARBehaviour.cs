// Stand-in for the AR camera SDK's camera (Vuforia, once called QCAR). There is no camera image:
// the host says whether the printed target is in view, and while this is enabled it reports that
// to every image target each frame.
using UnityEngine;

public class QCARBehaviour : MonoBehaviour
{
	/// Set by the host: whether the camera sees the printed target
	public bool m_TargetInView;
	
	void Update()
	{
		foreach (TrackableBehaviour trackable in FindObjectsOfType<TrackableBehaviour>())
		{
			trackable.SetStatus(m_TargetInView ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
		}
	}
}
