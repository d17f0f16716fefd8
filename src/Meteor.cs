using UnityEngine;

/// Meteor
/// 
/// Moves towards player, rotate graphic - collide with player

public class Meteor : MonoBehaviour 
{
	public float m_SpeedMin = 0.1f;	// Min and max speed - random between them
	public float m_SpeedMax = 0.3f;
	
	private float m_DistanceTravelled;	// Distance travelled - for delete after reach player
	
	private float m_Speed;	// All meteors have random speed between new speed max/min
	
	public GameObject m_Explosion;			// Explosion template
	
	private GameObject m_Graphic;			// Graphic instantiated from templates

	public bool m_CanBeShot = true;			// Whether player's shots can shoot this meteor

	public GameObject[] m_GraphicTemplates;	// Array for random meteor graphic

	public AudioClip m_SfxExplode;
	
	void Start()
	{
		m_DistanceTravelled = 0.0f;
		
		// Set random speed
		m_Speed = UnityEngine.Random.Range(m_SpeedMin, m_SpeedMax);
		
		// Set random graphic
		if (m_GraphicTemplates.Length > 0)
		{
			int index = UnityEngine.Random.Range(0, m_GraphicTemplates.Length);
			// The graphic is a child with a random spin, so the root's forward direction stays
			// unchanged.
			m_Graphic = Instantiate(m_GraphicTemplates[index], transform.position, UnityEngine.Random.rotation) as GameObject;
			m_Graphic.transform.parent = transform;
			m_Graphic.transform.localScale = Vector3.one;
			
			// Applied after the child exists so the render queue reaches the new graphic.
			SetRenderQueue srq = GetComponent<SetRenderQueue>();
			if (srq)
			{
				srq.SetRecursive();
			}
		}
	}
	
	// Update
	void Update()
	{
		// Move along z axis - collisions done in MeteorGame
		float dis = m_Speed * Time.deltaTime;	// Calculate distance
		// Local z, so the meteor moves along its own facing, set by whoever spawned it.
		transform.Translate(new Vector3(0.0f, 0.0f, dis));

		m_DistanceTravelled += dis;	// Add distance moved
		
		if (m_Graphic)
		{
			// Faster meteors spin faster: speed 0.2 gives 6 degrees per second.
			m_Graphic.transform.Rotate(Vector3.up * m_Speed*30.0f * Time.deltaTime);
		}
		
		// Check for end of existance
		if (m_DistanceTravelled > 5.0f)
		{
			// Delete!
			Destroy(gameObject);
		}
		else
		{
			// OR as soon as it intersects the camera
			Vector3 pos = transform.position;
			// Removed once its bounds reach the camera's z, which assumes the meteor travels
			// toward smaller z.
			if (pos.z < (Camera.main.transform.position.z + collider.bounds.extents.magnitude))
			{
				// Delete
				Destroy(gameObject);
			}
		}
	}

	/// <summary>
	/// Forced hits skip the sound but still explode if the meteor can be shot. Unshootable meteors
	/// vanish only when forced.
	/// </summary>
	public void Hit(bool forced = false)
	{
		if (m_CanBeShot)
		{
			if (!forced && m_SfxExplode)
			{
				AudioSource.PlayClipAtPoint(m_SfxExplode, transform.position, 0.5f);
			}
			
			// Spawn an explosion
			Instantiate(m_Explosion, transform.position, transform.rotation); 
			
			// Delete
			Destroy(gameObject);
		}
		else if (forced)
		{
			// Just delete
			Destroy(gameObject);
		}
	}
}
