using UnityEngine;

/// <summary>
/// A custom handler that implements the ITrackableEventHandler interface.
/// </summary>
public class TrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
	// Data
	public float m_TranslateTime = 0.3f;
	public float m_TranslateSpeed = 1f;
	public float m_RotateSpeed = 30f;
	
	// Objects
	public GameObject m_TargetObject;
	public GameObject m_RootObject;
	public GameObject m_Gyro;
	public QCARBehaviour m_Tracker;
    
	private TrackableBehaviour mTrackableBehaviour;
	/// <summary>
	/// A negative value means no delayed loss is pending.
	/// </summary>
	private float m_TimeFound = -1f;
	private bool m_Tracking;
	
	void Start()
	{
		mTrackableBehaviour = GetComponent<TrackableBehaviour>();
		if (mTrackableBehaviour)
		{
			mTrackableBehaviour.RegisterTrackableEventHandler(this);
		}
		
		// Place the root object somewhere where it won't be seen until TrackingFound
		if (m_RootObject)
		{
			// Parking the root far away hides it without deactivating it, so its scripts keep
			// running.
			m_RootObject.transform.position = new Vector3(1000000, 0, 0);
		}
		
        // No longer tracking
		m_Tracking = false;
	}
	
	void LateUpdate()
	{
		// Only stop tracking some time after we last heard the target location has been found,
		// to prevent rapid state changes
		if (m_TimeFound > 0f && Time.realtimeSinceStartup - m_TimeFound > 0.5f)
		{
			OnTrackingLost();
			m_TimeFound = -1;
		}
	}
	
	/// Implementation of the ITrackableEventHandler function called when the
	/// tracking state changes.
	public void OnTrackableStateChanged(
		TrackableBehaviour.Status previousStatus,
		TrackableBehaviour.Status newStatus)
	{
		// DETECTED and TRACKED both count as found. The m_Tracking guard logs ARTargetAcquired
		// once per acquisition.
		if (newStatus == TrackableBehaviour.Status.DETECTED ||
			newStatus == TrackableBehaviour.Status.TRACKED)
		{
			// Cancel any pending delayed loss
			m_TimeFound = -1;
			if (!m_Tracking)
			{
				OnTrackingFound();
			}
		}
		else
		{
			// Lose tracking if we were tracking, after a delay (LateUpdate)
			if (m_Tracking)
			{
				// The guard stops non-tracked statuses after the loss from starting another
				// delayed loss.
				m_TimeFound = Time.realtimeSinceStartup;
			}
		}
	} // End OnTrackableStateChanged
	
	/// Called when the target is found.
    private void OnTrackingFound()
    {
		// Notify the gameflow to allow us to move to a new game state (read from AR target)
		if(GameFlow.instance)
		{
			GameFlow.instance.LogGameEvent(GameFlow.GameEvent.ARTargetAcquired);
		}

		if (m_RootObject)
		{
			if (m_TargetObject)
			{
				// Put the root at the place where we see the target since hopefully that is the center of the scene
				// We place it there immediately to avoid a very visibly wrong position
	        	m_RootObject.transform.position = m_TargetObject.transform.position;
				// Copying rotation as well keeps the scene aligned with the printed target, not
				// just centred on it.
				m_RootObject.transform.rotation = m_TargetObject.transform.rotation;				
			}
			else
			{
				// No target - just fix the position
				m_RootObject.transform.localPosition = Vector3.zero;
				m_RootObject.transform.localRotation = Quaternion.identity;
			}
			
		}
		m_Tracking = true;
	} // End OnTrackingFound
	
	/// Called when the target is lost.
	private void OnTrackingLost()
	{
		// Notify the gameflow to allow us to move to a new game state (read from AR target)
		if(GameFlow.instance)
		{
			GameFlow.instance.LogGameEvent(GameFlow.GameEvent.ARTargetLost);
		}

        // Move the root object back to somewhere where it won't be seen
		if (m_RootObject)
		{
        	// Uses the same parking point as Start, so a lost target looks the same as one not yet
        	// found.
        	m_RootObject.transform.position = new Vector3(1000000, 0, 0);
		}
		m_Tracking = false;
	} // End OnTrackingLost
} // End TrackableEventHandler
