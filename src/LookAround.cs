using UnityEngine;

/// LookAround
/// 
/// Get gyro input - look about scene -

public class LookAround : MonoBehaviour {
	
	private bool m_GyroAvailable = false;
	private Gyroscope m_Gyro;
	private Quaternion m_RotFix = Quaternion.identity;
	
	void Start () 
	{
		// Inserts a new parent between this camera and its old parent. The orientation offset goes
		// on that parent and the gyro drives the local rotation.
		Transform r = transform.parent;
		GameObject go = new GameObject("camParent");
		go.transform.position = transform.position;
		transform.parent = go.transform;
		go.transform.parent = r;
		
		// Make gyro
		m_GyroAvailable = Input.isGyroAvailable;
		
		if (m_GyroAvailable)
		{
			m_Gyro = Input.gyro;
			m_Gyro.enabled = true;
			
			// Rotate container 90 on the x axis to make it feel more natural.
			// You can easily customize this yourself.
			if (Screen.orientation == ScreenOrientation.LandscapeLeft)
			{
				// The offset is set only for LandscapeLeft and Portrait. Other orientations keep
				// the identity parent rotation.
				go.transform.eulerAngles = new Vector3( 90.0f, 90.0f, 0.0f );
			}
			else if (Screen.orientation == ScreenOrientation.Portrait)
			{
				go.transform.eulerAngles = new Vector3( 90.0f, 180.0f, 0.0f );
			}
			
			// Make rotation fix - correct rotation matrix issue
			if (Screen.orientation == ScreenOrientation.LandscapeLeft)
			{
				// 0.7071 is about sin 45°, so this is a 90° turn about z. The Portrait value is a
				// 180° turn about z.
				m_RotFix = new Quaternion(0.0f, 0.0f, 0.7071f, 0.7071f);
			}
			else if (Screen.orientation == ScreenOrientation.Portrait)
			{
				m_RotFix = new Quaternion(0.0f, 0.0f, 1.0f, 0.0f);
			}
			
			Debug.Log("Gyro update interval: " + m_Gyro.updateInterval);
		}
	}
	
	void Update () 
	{
		if (m_GyroAvailable)
		{	
			// For orientations other than these two, m_RotFix stays the identity.
			transform.localRotation = m_Gyro.attitude * m_RotFix;
		}
	}
}
