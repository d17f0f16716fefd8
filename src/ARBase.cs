using UnityEngine;

/// ARBase
/// 
/// Switches on the AR camera once the game is ready to look for the target -

public class ARBase : MonoBehaviour
{
	public QCARBehaviour m_QCAR;	// The AR camera
	
	/// Start looking for the AR target
	public void SetupAR()
	{
		if (m_QCAR)
			m_QCAR.enabled = true;
	}
}
