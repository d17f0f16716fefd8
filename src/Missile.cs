using UnityEngine;

/// <summary>
/// Handles missile update logic. Locks onto and homes its target.
/// Expects to be attached to a missile object.
/// </summary>
public class Missile : MonoBehaviour
{
	private GameObject m_Target;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Homing logic
		if (m_Target)
		{
			Quaternion qTargetDir = Quaternion.LookRotation(m_Target.transform.position - this.transform.position);
			// At 60 fps the factor is about 0.17, so each frame turns a sixth of the remaining
			// angle toward the target.
			this.transform.rotation = Quaternion.Slerp(
				this.transform.rotation, 
				qTargetDir, 
				10.0f * Time.deltaTime);
		}
		
		// Always be moving forward
		transform.Translate(new Vector3(0,0,5) * Time.deltaTime);
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Only the assigned target counts; other colliders are passed through. Once the target is
		// gone, the missile keeps flying straight.
		if (other.gameObject == m_Target)
		{
			Meteor meteor = other.GetComponent<Meteor>();
			if (meteor)
			{
				// Handle the hit
				meteor.Hit(false);
			}
			
			// Award points
			MeteorGame.Singleton().IncScore(1, gameObject);
			
			// Destroy me
			Destroy(gameObject);
		}
	}
	
	public void SetTarget(GameObject target)
	{
		m_Target = target;
	}
}
