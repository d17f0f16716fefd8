using UnityEngine;

/// <summary>
/// Handles transformer flight artificial physics and state logic. 
/// Expects to be attached to a transformer object.
/// </summary>
public class Transformer : MonoBehaviour
{
	/// <summary>
	/// Order matters: ChangeState treats any value above Landing as out of range.
	/// </summary>
	public enum State
	{
		Invalid,
		Landed,
		Intro,
		Features,
		Lifting,
		Hovering,
		Accelerating,
		Flying,
		Death,
		BarrelRoll,
		Deccelerating,
		Landing
	}
	
	public GameObject m_EffectsFly;
	public GameObject m_EffectsHover;
	public ParticleEmitter m_EffectsWind;
	
	public Missile m_Missile;
	
	public GameObject m_Robot;
	public GameObject m_Plane;
	
	public GameObject m_Explosion;
	
	public AudioClip m_SfxIdle;
	public AudioClip m_SfxTransformToRobot;
	public AudioClip m_SfxTransformToPlane;
	public AudioClip m_SfxHover;
	public AudioClip m_SfxAccelerate;
	public AudioClip m_SfxFlying;
	
	// Demo
	public AudioClip m_VoiceFeatures;
	public AudioClip m_VoiceIntro;
	
	public HelpText m_HelpText;
	
	public float m_NoiseX = 1;
	public float m_NoiseZ = 0.8f;
	public float m_HoverHeight = 1;
	public float m_HoverSpeed = 1.5f;
	public float m_MaxSpeed = 2;
	
	private State m_State;
	
	private bool m_ProceedToAcceleration;
	
	private bool m_WaitForAnimEnd;
	
	private GameObject m_CurrentShape;
	
	private int m_IdleCounter;
	
	private float m_DoNothingTimer;
	
	private static Transformer m_Instance;
	
	#region Accessors
	
	public static Transformer instance
	{
		get { return m_Instance; }
	}
	
	#endregion //Accessors
	
	#region Unity Callbacks
	
	void Start()
	{
		// The last started instance is the one MeteorGame uses for barrel rolls.
		m_Instance = this;
		m_ProceedToAcceleration = false;
		
		// Prioritise the transformer render ahead of the front layer GUI but before the target occlusion sphere
		SetRenderQueue.SetOn(m_Robot, 3020);
		SetRenderQueue.SetOn(m_Plane, 3020);
		
		// m_State starts as Invalid, so the same-state check cannot skip this first Landed entry.
		ChangeState(State.Landed);

		// Deactivate all particles
		SetFlyEffects(false);
		SetHoverEffects(false);
	} // End Start
	
	void Update()
	{
		// Wait for completion of transformer animation
		if (m_WaitForAnimEnd && !animation.isPlaying)
		{
			// Polled every frame; an animation that loops never reports an end.
			m_WaitForAnimEnd = false;
			AnimEndCallback();
		}
		
		// Show help text after inactivity
		if(m_State == State.Landed &&
			GameFlow.instance.CurrentState().ID == (int)GameFlow.State.InGarage)
		{
			// Counts only while landed in the garage. The timer resets after each hint and on
			// entering Landed, so the hint repeats every 10 s.
			m_DoNothingTimer += Time.deltaTime;
			
			if(m_DoNothingTimer > 10)
			{
				m_HelpText.Show("Try pressing one of the buttons\n" +
							"at the top of the garage...", 0.1f, true);
				
				m_DoNothingTimer = 0;
			}
		}
	} // End Update
	
	#endregion //Unity Callbacks
	
	#region Helper Functions
	
	// Determines what happens at the end of an animation. Called once each time an animation ends.
	private void AnimEndCallback()
	{
		switch (m_State)
		{
		case State.Lifting:
			// ChangeState(Lifting) sets this flag. ToggleHovering and GoPlane clear it afterwards,
			// so only GoFlying's lift goes on to Accelerating.
			if (m_ProceedToAcceleration)
			{
				ChangeState(State.Accelerating);
			}
			else
			{
				ChangeState(State.Hovering);
			}
			break;
		case State.Landing:
			ChangeState(State.Landed);
			break;
		case State.Accelerating:
			ChangeState(State.Flying);
			break;
		case State.Deccelerating:
			ChangeState(State.Landing);
			break;
		case State.Features:
			ChangeState(State.Landed);
			break;
		case State.Intro:
			ChangeState(State.Landed);
			break;
		case State.BarrelRoll:
			ChangeState(State.Flying);
			break;
		// Hovering, Flying, Landed and Death have no automatic next state.
		default:
			break;
		}
	} // End AnimEndCallback
	
	// Manages sound clip swapping.
	private void PlayAudio(AudioClip audioClip, bool looping = false)
	{
		if (audioClip != null && audio != null)
		{
			if (looping)
			{
				// A looping clip replaces the current clip. A one-shot first stops whatever was
				// playing, including a loop.
				audio.loop = true;
				audio.clip = audioClip;
				audio.volume = 0.5f;
				audio.Play();
			}
			else
			{
				audio.Stop();
				audio.loop = false;
				audio.volume = 0.5f;
				audio.PlayOneShot(audioClip);
			}
		}
	} // End PlayAudio
	
	// Manages main animation swapping.
	public void PlayAnim(string animName, float speed = 1f, float blendTime = 0.3f)
	{
		if (animation)
		{
			animation.CrossFade(animName, blendTime);
			animation[animName].speed = speed;
			
			// Set animation to last frame if playing in reverse
			if (speed < 0)
			{
				// Playing backward from time 0 would finish at once, so start from the end.
				animation[animName].normalizedTime = 1;
			}
			
			// Tells Update to run AnimEndCallback once nothing is playing.
			m_WaitForAnimEnd = true;
		}
	} // End PlayAnim
	
	// Generic animation pass-through method.
	private void PlayAnimOn(GameObject targetObject, string animName, float speed = 1f, float blendTime = 0f)
	{
		if (targetObject && targetObject.animation)
		{
			// A blend time of 0 switches instantly with Play instead of cross-fading.
			if (blendTime > 0)
			{
				targetObject.animation.CrossFade(animName, blendTime);
			}
			else
			{
				targetObject.animation.Play(animName);
			}
			targetObject.animation[animName].speed = speed;
			
			// Set animation to last frame if playing in reverse
			if (speed < 0)
			{
				targetObject.animation[animName].normalizedTime = 1;
			}
		}
	} // End PlayAnimOn
	
	// Manages animation swapping on transformer parts/appearances.
	public void BlendChildAnim(string animName)
	{
		PlayAnimOn(m_CurrentShape, animName, 1f, 0.3f);
	} // End BlendChildAnim
	
	// Manages animation playback on transformer parts/appearances.
	public void PlayChildAnim(string animName)
	{
		PlayAnimOn(m_CurrentShape, animName, 1, 0f);
	} // End PlayChildAnim
	
	// Manages reverse playback of animation on transformer parts/appearances.
	public void PlayChildAnimReverse(string animName)
	{
		PlayAnimOn(m_CurrentShape, animName, -1, 0f);
	} // End PlayChildAnimReverse
	
	// Manages idle animation playback on transformer parts/appearances.
	public void PlayIdleAnim()
	{
		string animName = "idle";
		
		// Alternate every 5 idle loops, sometimes extended idle played instead of regular
		if (m_IdleCounter > 4 && Random.value > 0.3f)
		{
			animName = "extended_idle";
			m_IdleCounter = 0;
		}
		
		// Use PlayQueued to ensure that previous animation plays to completion
		m_CurrentShape.animation.PlayQueued(animName);
		
		m_IdleCounter++;
	} // End PlayIdleAnim
	
	#endregion //Helper Functions
	
	#region Action Functions
	
	// Toggles between taking off and landing, called from UI button.
	public void ToggleHovering()
	{
		switch (m_State)
		{
			case State.Lifting:
				ChangeState(State.Landing);
				break;
			case State.Landed:
			case State.Landing:
				ChangeState(State.Lifting);
				break;
		}
		// This must come after ChangeState, which sets the flag on Lifting; clearing it makes the
		// lift stop at Hovering.
		m_ProceedToAcceleration = false;
	} // End ToggleHovering
	
	// Handles user request to transform robot, called from UI button.
	public bool GoRobot()
	{
		if (m_State == State.Hovering)
		{
			ChangeState(State.Landing);
			return(true);
		}
		return(false);
	} // End GoRobot
	
	// Handles user request to transform plane, called from UI button.
	public void GoPlane()
	{
		// During Lifting or Landing the request is ignored, but the flag is still cleared.
		if (m_State != State.Hovering && m_State != State.Lifting && m_State != State.Landing)
		{
			ChangeState(State.Lifting);
		}
		m_ProceedToAcceleration = false;
	} // End GoPlane
	
	// Transition from plane to flying.
	public void GoFlying()
	{
		if (m_State == State.Hovering)
		{
			ChangeState(State.Accelerating);
		}
		else
		{
			// The flag from Lifting stays set, so the lift continues through Accelerating to
			// Flying. If already Lifting, the state is unchanged and the flag keeps its value.
			ChangeState(State.Lifting);
		}
	} // End GoFlying
	
	// Do a barrell roll.
	public void DoBarrelRoll(bool left)
	{
		// There is no state check. After the roll animation ends, AnimEndCallback returns to
		// Flying.
		if (left)
			PlayAnim("TransformerRollLeft", 1, .3f);
		else
			PlayAnim("TransformerRollRight", 1, .3f);

		ChangeState(State.BarrelRoll);
	} // End DoBarrelRoll
	
    // Enable or disable flight particles.
	private void SetFlyEffects(bool enabled)
	{
		ParticleEmitter[] emitterComponents = m_EffectsFly.GetComponentsInChildren<ParticleEmitter>();
		foreach (ParticleEmitter component in emitterComponents)
		{
			component.emit = enabled;
		}
	} // End SetFlyEffects
	
	// Enable or disable hover particles.
	private void SetHoverEffects(bool enabled)
	{
		ParticleEmitter[] emitterComponents = m_EffectsHover.GetComponentsInChildren<ParticleEmitter>();
		foreach (ParticleEmitter component in emitterComponents)
		{
			component.emit = enabled;
		}
	} // End SetHoverEffects
	
	// Animation event handler
	public void AnimEventSetHoverEffects(int enabled)
	{
		// Takes an int because animation events pass an int; any value above 0 enables the
		// effects.
		SetHoverEffects(enabled > 0);
	} // End AnimEventSetHoverEffects
	
	// Called from UI to progress transformer to a new state.
	public void ChangeState(State newState)
	{
		// Fall back to landed for out-of-range states
		if (newState > State.Landing)
		{
			newState = State.Landed;
		}
		
		// Do not stay in the same state
		if (newState == m_State)
			return;

        // stop the helicopter noise that might be playing if exited during intro sequence
		if (m_State == State.Intro) {
		    audio.Stop();
		}

		// Code relating to the new state
		switch (newState)
		{
			// BarrelRoll has no entry work because DoBarrelRoll starts its animation before
			// changing state.
			case State.BarrelRoll:
			case State.Deccelerating:
			default:
				break;
			case State.Accelerating:
			{
				m_Robot.SetActiveRecursively(false);
				m_Plane.SetActiveRecursively(true);
				m_CurrentShape = m_Plane;
		
				SetFlyEffects(true);
				SetHoverEffects(false);
				
				m_EffectsWind.emit = true;
				
				PlayAudio(m_SfxAccelerate, false);
				PlayAnim("TransformerAccelerate", 1f, 1f);
			}
			break;
			case State.Features:
			{
				audio.clip = m_VoiceFeatures;
				audio.loop = false;
				audio.volume = 1f;
				audio.Play();
				PlayAnim("TransformerFeatures", 1, .3f);
			}
			break;
			case State.Intro:
			{
				audio.clip = m_VoiceIntro;
				audio.loop = false;
				audio.volume = 1f;
				audio.Play();
				PlayAnim("TransformerIntro", 1, .3f);
			}
			break;
			case State.Hovering:
			{
				m_Robot.SetActiveRecursively(false);
				m_Plane.SetActiveRecursively(true);
				m_CurrentShape = m_Plane;
				
				SetHoverEffects(true);
				PlayAudio(m_SfxHover, true);
				PlayAnim("TransformerHover", 1f, 0.3f);
			}
			break;
			case State.Landing:
			{
				m_Robot.SetActiveRecursively(true);
				m_Plane.SetActiveRecursively(false);
				m_CurrentShape = m_Robot;
				
				// Plays the robot's transform backward to show the change from plane to robot.
				PlayChildAnimReverse("transform");
				
				PlayAudio(m_SfxTransformToRobot, false);
				PlayAnim("TransformerToRobot", 1f, 1f);
			}
			break;
			case State.Landed:
			{
				m_DoNothingTimer = 0;
				
				m_Robot.SetActiveRecursively(true);
				m_Plane.SetActiveRecursively(false);
				m_CurrentShape = m_Robot;
				SetHoverEffects(false);
				
				m_IdleCounter = 0;
				BlendChildAnim("idle");
				PlayAnim("TransformerIdle", 1f, 0.3f);
			}
			break;
			case State.Lifting:
			{
				// Set here on every lift; callers that want hovering clear it after ChangeState
				// returns.
				m_ProceedToAcceleration = true;
				PlayAudio(m_SfxTransformToPlane, false);
				PlayAnim("TransformerToPlane", 1f, 0.3f);
				// take_off is played backward on the plane even while the plane object may be
				// inactive.
				PlayAnimOn(m_Plane, "take_off", -1, 0f);
			}
			break;
			case State.Flying:
			{
				PlayAudio(m_SfxFlying, true);
				PlayAnim("TransformerFly", 1f, 0.3f);
			}
			break;
			case State.Death:
			{
				m_EffectsWind.emit = false;
				SetFlyEffects(false);
				
				audio.Stop();
				
				// The explosion is spawned at world position with no parent.
				Instantiate(m_Explosion, transform.position, transform.rotation);
				
				PlayAnim("TransformerDeath", 1f, 0.3f);
			}
			break;
		}
		
		// Assigned last, so during the switch m_State still holds the previous state, as the Intro
		// check relies on.
		m_State = newState;
	} // End ChangeState
	
	public State GetState()
	{
		return(m_State);
	}
	
	// Game logic to handle player/asteroid collision.
	void OnTriggerEnter(Collider other)
	{
		// Any meteor, big or small, kills the player on contact.
		Meteor meteor = other.GetComponent<Meteor>();
		if (meteor)
		{
			// Handle the hit
			meteor.Hit(true);
			
			// Inform game state
			GameFlow.instance.LogGameEvent(GameFlow.GameEvent.PlayerDeath);
			
			// Destroy me
			ChangeState(State.Death);
		}
	} // End OnTriggerEnter
	
	// Shoots a missile at the designated target.
	public void Shoot(GameObject target)
	{
		// Instantiate missile template
		Missile missileObject = Instantiate(m_Missile, Vector3.zero, Quaternion.identity) as Missile;
		// Parenting to the transformer's parent keeps missiles from following the plane's later
		// moves and rolls.
		missileObject.transform.parent = this.transform.parent;

		// Position missile at nozzel
		missileObject.transform.position = this.transform.position;
		
		// Inform target
		missileObject.SetTarget(target);
	} // End Shoot
	#endregion //Action Functions
}
