// Stand-in for the AR camera SDK's image target (Vuforia, once called QCAR): it keeps the status
// that the AR camera gives it and tells its registered handlers each time that status changes.
using System.Collections.Generic;
using UnityEngine;

public class TrackableBehaviour : MonoBehaviour
{
	public enum Status
	{
		UNKNOWN,
		NOT_FOUND,
		DETECTED,
		TRACKED
	}
	
	private Status m_Status = Status.UNKNOWN;
	private List<ITrackableEventHandler> m_Handlers = new List<ITrackableEventHandler>();
	
	public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
	{
		m_Handlers.Add(handler);
	}
	
	/// Called by the AR camera
	public void SetStatus(Status status)
	{
		if (status != m_Status)
		{
			Status previous = m_Status;
			m_Status = status;
			foreach (ITrackableEventHandler handler in m_Handlers)
			{
				handler.OnTrackableStateChanged(previous, status);
			}
		}
	}
}
