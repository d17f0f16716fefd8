using UnityEngine;

/// <summary>
/// Handles meteor shower game state. Spawns meteors at intervals and manages progress.
/// Expects to be attached to a controller object under the AR tracker object.
/// </summary>
public class MeteorGame : MonoBehaviour
{
	public float m_SpawnDelayMin = 0.5f;
	public float m_SpawnDelayMax = 2f;
	public float m_SpawnDelayBig = 3f;
	
	public GameObject m_MeteorTemplate;
	public GameObject m_MeteorTemplateBig;
	
	public Transformer m_Player;

	public AudioClip m_SfxScore;
	
	public UILabel m_ScoreText;
	public TextMesh m_ScoringText;
	
	public HelpText m_HelpText;
	
	public Transform m_TargetPosition;
	
	public GameObject m_GameUI;
	
	// Force the help text to always appear.
	public bool m_AlwaysShowHelp = false; 
	
	private float m_Timer;
	private int m_Score;
	private float m_Difficulty;
	private float m_ChanceToSpawnBig;
	
	// Show the asteroid help text for the first big asteroid only.
	private bool m_FirstBigSpawn;
	
	#region Input code
	
	private bool m_StartDrag;
	private Vector2 m_StartDragPosition;
	
	#endregion //Input code
	
	#region Tutorial
	
	public int highScore{get;set;}
	// Help text to be synchronized with the player action
	private enum Action {
		None,
		Shoot,
		Roll,
	};
	
	private static bool m_FirstPlay = true;
	private Action m_ActionRequired;	// The user action that the help text asks for
	private Action m_ActionPerformed;	// The user action that has actually taken place
	
	#endregion //Tutorial
	
	private static MeteorGame m_Singleton;
	
	// Use this for initialization
	void Start ()
	{
		m_Timer = 0;
		
		// Update stays off until Begin, so no meteors spawn and no input is read before the game
		// starts.
		enabled = false;
		m_Score = 0;
		
		// The most recently started instance wins; Missile reaches it through Singleton() to award
		// points.
		m_Singleton = this;
		
		m_Difficulty = 1;
		m_ChanceToSpawnBig = 0;
		highScore = 0;

	}
	
	// Update is called once per frame
	void Update ()
	{
		// Scale difficulty with time
		m_Difficulty += (1f / 60f) * Time.deltaTime;
		
		m_Timer -= Time.deltaTime;
		// Begin resets the timer to 0, so the first meteor spawns on the first frame of play.
		if (m_Timer < 0)
		{
			// Random.value is never below 0, so the first spawn is always small. The chance then
			// grows 0.1 per small spawn up to about 0.9.
			bool spawnBig = (Random.value < m_ChanceToSpawnBig);
			if(spawnBig)
			{
				// Reset probability
				m_ChanceToSpawnBig = 0;
				
				// First big asteroid spawn: Give help text for cannot shoot big asteroids
				if(m_FirstBigSpawn)
				{
					if(m_FirstPlay || m_AlwaysShowHelp)
					{
						m_HelpText.Show("This asteroid is too big to shoot!\n" +
							"Dodge it by swiping left or right.", 1.5f);
						m_ActionRequired = Action.Roll;
						m_ActionPerformed = Action.None;
					}
					m_FirstBigSpawn = false;
				}

			}
			else
			{
				// Increase probability for next time
				if (m_ChanceToSpawnBig <= 0.8f)
					m_ChanceToSpawnBig += 0.1f;
			}
			
			// Spawn a new meteor randomly placed and pointing at the target position
			GameObject meteor = Instantiate(
				(spawnBig?m_MeteorTemplateBig:m_MeteorTemplate), 
				Vector3.zero, 
				Random.rotation) as GameObject;
			// Parenting under the controller keeps meteors in the tracker's space and lets End
			// find them with GetComponentsInChildren.
			meteor.transform.parent = this.transform;
			// Spawns 20 units ahead on local z, with x between -8 and 8 and y between -5 and 2.
			meteor.transform.localPosition = new Vector3(
				Random.Range(-8f, 8f), Random.Range(2f, -5f), 20);
			meteor.transform.LookAt(m_TargetPosition.position);
			
			// Select next pause
			m_Timer = Random.Range(m_SpawnDelayMin, m_SpawnDelayMax) / 
				m_Difficulty;
			// The extra big-meteor pause is not divided by difficulty. At difficulty 2 (one minute
			// in), a 0.5-2 s pause becomes 0.25-1 s, but a big spawn still adds the full 3 s.
			if (spawnBig)
			{
				m_Timer += m_SpawnDelayBig;
			}
		}
		
		// Input check
		// Only handle touch input on the phone
		if (Application.platform == RuntimePlatform.Android ||
			Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (Input.touchCount > 0)
			{
				// Only the first touch is read; other fingers are ignored.
				Touch touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Began)
				{
					// Remember where a possible swipe starts
					m_StartDrag = true;
					m_StartDragPosition = touch.position;
				}
				else if (m_StartDrag && touch.phase == TouchPhase.Moved)
				{
					// A swipe left or right makes the player roll
					Vector2 dragDelta = touch.position - m_StartDragPosition;
					// The threshold is 50 screen pixels. Clearing m_StartDrag allows one roll per
					// swipe and stops the release from also shooting.
					if (dragDelta.x < -50f)
					{
						Transformer.instance.DoBarrelRoll(true);
						m_StartDrag = false;
						m_ActionPerformed = Action.Roll;
					}
					else if (dragDelta.x > 50f)
					{
						Transformer.instance.DoBarrelRoll(false);
						m_StartDrag = false;
						m_ActionPerformed = Action.Roll;
					}
				}
				else if (touch.phase == TouchPhase.Ended && m_StartDrag)
				{
					// A tap without a swipe shoots
					Shoot(touch.position);
					m_ActionPerformed = Action.Shoot;
				}
			}
		}
		else // Use mouse input for debugging
		{
			// Off mobile there is no swipe, so rolls cannot be triggered from the mouse.
			if (Input.GetButtonDown("Fire1")) 
			{
				Shoot(Input.mousePosition);
				m_ActionPerformed = Action.Shoot;
			}
		}
		
		// See if any user action should hide help text
		if (m_ActionRequired != Action.None && 
			m_ActionRequired == m_ActionPerformed)
		{
			// The help text clears only when the performed action matches the one asked for.
			m_HelpText.Hide();
			
			// Reset the user actions
			m_ActionRequired = Action.None;
			m_ActionPerformed = Action.None;
		}
	} // End Update
	
	/// Attempt to shoot on the provided screen position
	private void Shoot(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hit;
		// The 0.1 radius makes taps more forgiving. Only the first collider hit counts; if it is
		// not a meteor, nothing fires.
		if (Physics.SphereCast(ray, 0.1f, out hit))
		{
			Meteor meteor = hit.transform.gameObject.GetComponent<Meteor>();
			if (meteor)
			{
				m_Player.Shoot(hit.transform.gameObject);
			}
		}
	} // End Shoot
	
	public void Begin()
	{
		enabled = true;
		m_Timer = 0;
		m_Score = 0;
		m_Difficulty = 1;
		m_ScoreText.text = "0";
		m_ChanceToSpawnBig = 0;

		// Re-arms the big-asteroid hint for this run.
		m_FirstBigSpawn = true;
		
		// Show help text for shooting enemies
		if(m_FirstPlay || m_AlwaysShowHelp)
		{
			m_HelpText.Show("Tap on the asteroids to shoot them\n" +
			"before they hit you!", 1f);
			m_ActionRequired = Action.Shoot; 
			m_ActionPerformed = Action.None;
		}
		
		// Enable game UI
		m_GameUI.SetActiveRecursively(true);
	}
	
	public void End()
	{
		// Destroy any remaining meteors
		Meteor[] meteors = GetComponentsInChildren<Meteor>();
		foreach (Meteor m in meteors)
		{
			// Uses the same Hit(true) path as a collision with the player.
			m.Hit(true);
		}
		
		enabled = false;

		m_GameUI.SetActiveRecursively(false);
		
		// Allow tutorial text to not appear on next play
		if(!m_FirstBigSpawn)
		{
			// m_FirstPlay is static, so it spans instances. Tutorials keep showing until a run has
			// reached its first big meteor.
			m_FirstPlay = false;
		}
		
		m_HelpText.Hide();
	}
	
	public void IncScore(int amount, GameObject originator)
	{
		m_Score += amount;
		
		// Play scoring sfx
		if (m_SfxScore && audio)
		{
			audio.PlayOneShot(m_SfxScore);
		}
	
		// Update UI
		m_ScoreText.text = m_Score.ToString();
	}
	
	public int GetScore()
	{
		return m_Score;
	}
	
	public static MeteorGame Singleton()
	{
		return m_Singleton;
	}
}
