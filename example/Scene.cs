using UnityEngine;

/// Scene
/// 
/// Builds the game's scene, the part a Unity scene file plays: every script where its fields say
/// it belongs, wired as the code implies. Art and sounds are blank placeholders.

public class Scene
{
	public const int ButtonLayer = 8;
	
	public GameFlow m_Flow;
	public QCARBehaviour m_ARCamera;
	public Camera m_Camera;
	public GameObject m_Root;
	public GameObject m_Garage;
	public Transformer m_Transformer;
	public MeteorGame m_Game;
	public HelpText m_HelpText;
	private GameObject m_Templates;
	
	public Scene(RuntimePlatform platform, int seed = 1)
	{
		EngineHost.NewScene(platform, seed);
		// Sized so that index ButtonLayer exists; the layers in between stay unnamed.
		LayerMask.layerNames = new string[ButtonLayer + 1];
		LayerMask.layerNames[0] = "Default";
		LayerMask.layerNames[ButtonLayer] = "Button";
		
		// The AR camera, in front of the printed target (smaller z) and looking down at it
		GameObject arCamera = Make("ARCamera", Make("ARWorld", null).transform, 0, 3, -6);
		arCamera.transform.LookAt(new Vector3(0, 0.5f, 2));
		m_ARCamera = arCamera.AddComponent<QCARBehaviour>();
		// Starts disabled; the tests expect it enabled once Instructions is clicked.
		m_ARCamera.enabled = false;
		ARBase arBase = arCamera.AddComponent<ARBase>();
		arBase.m_QCAR = m_ARCamera;
		// A child of the AR camera, so it moves and turns with it.
		GameObject mainCamera = Make("Main Camera", arCamera.transform);
		m_Camera = mainCamera.AddComponent<Camera>();
		mainCamera.AddComponent<LookAround>();
		
		// The printed target, and the root of what appears on it
		GameObject target = Make("ImageTarget", null);
		target.AddComponent<TrackableBehaviour>();
		m_Root = Make("SceneRoot", null);
		TrackableEventHandler tracking = target.AddComponent<TrackableEventHandler>();
		tracking.m_TargetObject = target;
		tracking.m_RootObject = m_Root;
		tracking.m_Tracker = m_ARCamera;
		RemoteTransform remote = arCamera.AddComponent<RemoteTransform>();
		remote.m_RemoteTransform = target.transform;
		// The tests expect only the target's height to carry over: moving the target by (2, 1, 0)
		// raises the camera by 1 and leaves its x alone.
		remote.m_AffectAxis = Vector3.up;
		
		// The screen's labels
		GameObject instructions = Label("Instructions", null, "Point the camera at the printed picture, then tap here to start");
		instructions.AddComponent<Instructions>();
		GameObject pausedText = Label("PausedText", null, "Paused");
		m_HelpText = Make("HelpText", null).AddComponent<HelpText>();
		m_HelpText.m_Label = Label("HelpLabel", m_HelpText.transform, "").GetComponent<UILabel>();
		GameObject gameUI = Make("GameUI", null);
		// StartInactive objects are not found after load, as the tests check for MenuUI and
		// ResultText.
		gameUI.AddComponent<StartInactive>();
		UILabel score = Label("Score", gameUI.transform, "0").GetComponent<UILabel>();
		GameObject menuUI = Make("MenuUI", null);
		menuUI.AddComponent<StartInactive>();
		Label("BackButton", menuUI.transform, "Back").AddComponent<UILogGameEventOnClick>().m_GameEvent = GameFlow.GameEvent.HideMenu;
		Label("Link", menuUI.transform, "More games").AddComponent<UILinkOnClick>().m_URL = "http://www.studio.example/games";
		GameObject logo = Make("Logo", null);
		// Covers 0 to 96 by 0 to 48 pixels; the tests tap (10, 10) to hit it.
		logo.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 96, 48);
		logo.AddComponent<Logo>();
		
		// Templates
		m_Templates = Make("Templates", null);
		EngineHost.MakeAsset(m_Templates);
		// Copies made from these templates are named with "(Clone)", the names the tests look for.
		GameObject explosion = Make("Explosion", m_Templates.transform);
		explosion.AddComponent<ParticleEmitter>();
		Missile missile = Make("Missile", m_Templates.transform).AddComponent<Missile>();
		missile.gameObject.AddComponent<SphereCollider>().radius = 0.1f;
		GameObject[] graphics = { Make("RockGraphic", m_Templates.transform), Make("IceGraphic", m_Templates.transform) };
		foreach (GameObject graphic in graphics)
			graphic.AddComponent<Renderer>();
		
		// The garage, its door and its buttons
		m_Garage = Make("Garage", m_Root.transform);
		m_Garage.AddComponent<Renderer>();
		m_Garage.AddComponent<AlphaFade>();
		Animation garageAnimation = m_Garage.AddComponent<Animation>();
		Clip(garageAnimation, "GarageAppear", 1);
		Clip(garageAnimation, "GarageDisappear", 1);
		GameObject door = Make("GarageDoor", m_Garage.transform, 0, 0, -1);
		GarageDoor garageDoor = door.AddComponent<GarageDoor>();
		Animation doorAnimation = door.AddComponent<Animation>();
		// Events fire at 0.05, 0.5, 0.7 and 1.2 s of the 1.5 s clip, each with its int. This
		// becomes the door's default clip.
		doorAnimation.clip = Clip(doorAnimation, "GarageDoorOpen", 1.5f, 0.05f, "SetDoorActive", 0, 0.5f, "RobotPunch", 0, 0.7f, "SetDoorActive", 1, 1.2f, "Explode", 0);
		for (int i = 0; i < 2; i++)
			Hidden(Make("Door" + i, door.transform)).AddComponent<Renderer>();
		garageDoor.m_DoorParts = Hidden(Make("DoorParts", m_Garage.transform));
		// Hidden at load, 2.5 units above the garage; the two buttons sit 0.6 to either side of
		// its centre.
		GameObject buttons = Hidden(Make("Buttons", m_Garage.transform, 0, 2.5f, 0));
		Clip(buttons.AddComponent<Animation>(), "ButtonIn", 0.5f);
		Clip(buttons.animation, "ButtonOut", 0.5f);
		Button("StartButton", "Start", buttons, -0.6f, GameFlow.GameEvent.StartGame);
		Button("MenuButton", "Menu", buttons, 0.6f, GameFlow.GameEvent.ShowMenu);
		
		// The transformer, a robot that turns into a plane
		GameObject transformer = Make("Transformer", m_Root.transform);
		m_Transformer = transformer.AddComponent<Transformer>();
		transformer.AddComponent<AudioSource>();
		transformer.AddComponent<SphereCollider>().radius = 0.5f;
		Animation moves = transformer.AddComponent<Animation>();
		// A 2 s loop whose event falls at its very end.
		Clip(moves, "TransformerIdle", 2, 2, "PlayIdleAnim", 0).wrapMode = WrapMode.Loop;
		Clip(moves, "TransformerIntro", 3);
		Clip(moves, "TransformerFeatures", 3);
		// AnimEventSetHoverEffects gets 1 at 0.8 s of this clip, and 0 at 0.5 s of
		// TransformerToRobot.
		Clip(moves, "TransformerToPlane", 1, 0.8f, "AnimEventSetHoverEffects", 1);
		Clip(moves, "TransformerHover", 2).wrapMode = WrapMode.Loop;
		Clip(moves, "TransformerToRobot", 1, 0.5f, "AnimEventSetHoverEffects", 0);
		Clip(moves, "TransformerAccelerate", 1);
		Clip(moves, "TransformerFly", 1).wrapMode = WrapMode.Loop;
		Clip(moves, "TransformerRollLeft", 0.8f);
		Clip(moves, "TransformerRollRight", 0.8f);
		Clip(moves, "TransformerDeath", 1.5f);
		m_Transformer.m_Robot = Make("Robot", transformer.transform);
		m_Transformer.m_Robot.AddComponent<Renderer>();
		Animation robot = m_Transformer.m_Robot.AddComponent<Animation>();
		Clip(robot, "idle", 1.5f);
		Clip(robot, "extended_idle", 3);
		Clip(robot, "punch", 0.5f);
		Clip(robot, "transform", 1);
		m_Transformer.m_Plane = Make("Plane", transformer.transform);
		m_Transformer.m_Plane.AddComponent<Renderer>();
		Clip(m_Transformer.m_Plane.AddComponent<Animation>(), "take_off", 1);
		m_Transformer.m_EffectsFly = Make("EffectsFly", transformer.transform);
		m_Transformer.m_EffectsFly.AddComponent<ParticleEmitter>();
		m_Transformer.m_EffectsHover = Make("EffectsHover", transformer.transform);
		m_Transformer.m_EffectsHover.AddComponent<ParticleEmitter>();
		m_Transformer.m_EffectsWind = Make("EffectsWind", transformer.transform).AddComponent<ParticleEmitter>();
		m_Transformer.m_Missile = missile;
		m_Transformer.m_Explosion = explosion;
		m_Transformer.m_SfxIdle = Sound("Idle");
		m_Transformer.m_SfxTransformToRobot = Sound("TransformToRobot");
		m_Transformer.m_SfxTransformToPlane = Sound("TransformToPlane");
		m_Transformer.m_SfxHover = Sound("Hover");
		m_Transformer.m_SfxAccelerate = Sound("Accelerate");
		m_Transformer.m_SfxFlying = Sound("Flying");
		m_Transformer.m_VoiceFeatures = Sound("VoiceFeatures");
		m_Transformer.m_VoiceIntro = Sound("VoiceIntro");
		m_Transformer.m_HelpText = m_HelpText;
		
		// The meteor shower: meteors spawn 4 units behind the transformer (20 local units) and fly at it
		GameObject meteorGame = Make("MeteorGame", m_Root.transform, 0, 0.8f, 0);
		meteorGame.transform.localScale = Vector3.one * 0.2f;
		meteorGame.AddComponent<AudioSource>();
		m_Game = meteorGame.AddComponent<MeteorGame>();
		// Only the small meteor, radius 0.15, can be shot; the big one has radius 0.3.
		m_Game.m_MeteorTemplate = Meteor("Meteor", 0.15f, true, explosion, graphics);
		m_Game.m_MeteorTemplateBig = Meteor("BigMeteor", 0.3f, false, explosion, graphics);
		m_Game.m_Player = m_Transformer;
		m_Game.m_SfxScore = Sound("Score");
		m_Game.m_ScoreText = score;
		m_Game.m_HelpText = m_HelpText;
		m_Game.m_TargetPosition = Make("TargetPosition", m_Root.transform).transform;
		m_Game.m_GameUI = gameUI;
		
		// Results
		GameObject result = Hidden(Make("ResultText", m_Root.transform, 0, 1, -1));
		result.AddComponent<TextMesh>();
		TextMesh highScore = Make("HighScoreText", result.transform, 0, -0.3f, 0).AddComponent<TextMesh>();
		
		// The game flow and its states
		GameObject flow = Make("GameFlow", null);
		m_Flow = flow.AddComponent<GameFlow>();
		m_Flow.m_PausedText = pausedText;
		// Each state's object takes its type's name, so the tests find "StateGame" and
		// "StateInGarage" by it.
		StateInstructions stateInstructions = State<StateInstructions>(flow);
		stateInstructions.m_Instructions = instructions;
		stateInstructions.m_ARScript = arBase;
		State<StateIntro>(flow).m_Garage = door;
		StateInGarage stateInGarage = State<StateInGarage>(flow);
		stateInGarage.m_Buttons = buttons;
		stateInGarage.gameObject.AddComponent<AudioSource>().clip = Sound("GarageMusic");
		State<StateEnterGame>(flow).m_Garage = m_Garage;
		StateGame stateGame = State<StateGame>(flow);
		stateGame.m_Game = m_Game;
		stateGame.gameObject.AddComponent<AudioSource>().clip = Sound("GameMusic");
		StateExitGame stateExitGame = State<StateExitGame>(flow);
		stateExitGame.m_Garage = m_Garage;
		stateExitGame.m_ResultText = result;
		stateExitGame.m_ScoreText = score.gameObject;
		stateExitGame.m_HighScoreText = highScore;
		stateExitGame.m_SfxGameOver = Sound("GameOver");
		State<StateMenu>(flow).m_MenuUI = menuUI;
		
		// Load: Awake and Start
		EngineHost.Frame();
	}
	
	/// <summary>
	/// The parent is set first. Setting it keeps the world pose, so the pose set afterwards is
	/// local to the parent; with a null parent, x, y and z are world coordinates.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localRotation = Quaternion.identity;
		return go;
	}
	
	static GameObject Hidden(GameObject go)
	{
		go.AddComponent<StartInactive>();
		return go;
	}
	
	static GameObject Label(string name, Transform parent, string text)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<UILabel>().text = text;
		return go;
	}
	
	static AudioClip Sound(string name)
	{
		// A blank clip with only a name; the tests check clips by name, such as "Hover".
		return new AudioClip { name = name };
	}
	
	/// A clip, and its events as time, function and int value in turn
	static AnimationClip Clip(Animation animation, string name, float length, params object[] events)
	{
		AnimationClip clip = new AnimationClip { name = name, length = length };
		for (int i = 0; i < events.Length; i += 3)
			clip.AddEvent(new AnimationEvent { time = System.Convert.ToSingle(events[i]), functionName = (string)events[i + 1], intParameter = (int)events[i + 2] });
		animation.AddClip(clip, name);
		return clip;
	}
	
	static T State<T>(GameObject flow) where T : State, new()
	{
		return Make(typeof(T).Name, flow.transform).AddComponent<T>();
	}
	
	static void Button(string name, string text, GameObject buttons, float x, GameFlow.GameEvent gameEvent)
	{
		GameObject go = Make(name, buttons.transform, x, 0, 0);
		// Layer 8, which the constructor names "Button".
		go.layer = ButtonLayer;
		go.AddComponent<TextMesh>().text = text;
		go.AddComponent<SphereCollider>().radius = 0.3f;
		go.AddComponent<UILogGameEventOnClick>().m_GameEvent = gameEvent;
	}
	
	GameObject Meteor(string name, float radius, bool canBeShot, GameObject explosion, GameObject[] graphics)
	{
		GameObject go = Make(name, m_Templates.transform);
		Meteor meteor = go.AddComponent<Meteor>();
		// Both meteor kinds fly at 0.5 to 0.8 and share the explosion and the two graphics.
		meteor.m_SpeedMin = 0.5f;
		meteor.m_SpeedMax = 0.8f;
		meteor.m_CanBeShot = canBeShot;
		meteor.m_Explosion = explosion;
		meteor.m_GraphicTemplates = graphics;
		meteor.m_SfxExplode = Sound("Explode");
		go.AddComponent<SphereCollider>().radius = radius;
		go.AddComponent<SetRenderQueue>();
		return go;
	}
}
