// Stand-in for the Unity 3 engine (UnityEngine): time, input, screen, platform and log. The host
// (EngineHost) moves time and sets the input of each frame; there is no device behind them.
using System;

namespace UnityEngine
{
	public static class Time
	{
		public const float frameTime = 1f / 60f;
		public static float timeScale = 1;

		/// Scaled seconds of this frame.
		public static float deltaTime { get; private set; }

		/// Unscaled seconds since the scene began.
		public static float realtimeSinceStartup { get; private set; }

		internal static void Advance()
		{
			realtimeSinceStartup += frameTime;
			deltaTime = frameTime * timeScale;
		}

		internal static void Reset()
		{
			timeScale = 1;
			deltaTime = realtimeSinceStartup = 0;
		}
	}

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;

		public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
	}

	public class Gyroscope
	{
		public bool enabled;
		public float updateInterval = Time.frameTime;

		/// Set by the host: the device's orientation.
		public Quaternion attitude = Quaternion.identity;
	}

	/// One button (Fire1, the mouse's or a finger's press), the mouse, the touches and the gyro.
	public static class Input
	{
		static bool s_Fire, s_WasFire, s_NextFire;
		static Vector3 s_Mouse;
		static Touch[] s_Touches = new Touch[0], s_NextTouches = new Touch[0];

		public static Vector3 mousePosition { get { return s_Mouse; } }
		public static bool GetButton(string buttonName) { return s_Fire; }
		public static bool GetButtonDown(string buttonName) { return s_Fire && !s_WasFire; }
		public static bool GetButtonUp(string buttonName) { return !s_Fire && s_WasFire; }
		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
		public static bool isGyroAvailable { get { return Application.platform != RuntimePlatform.WindowsEditor; } }
		public static Gyroscope gyro { get; private set; } = new Gyroscope();

		internal static void Set(bool fire, Vector3 mouse, Touch[] touches)
		{
			s_NextFire = fire;
			s_Mouse = mouse;
			s_NextTouches = touches;
		}

		/// The next frame gets what was set, then nothing is pressed unless set again.
		internal static void Advance()
		{
			s_WasFire = s_Fire;
			s_Fire = s_NextFire;
			s_Touches = s_NextTouches;
			s_NextFire = false;
			s_NextTouches = new Touch[0];
		}

		internal static void Reset()
		{
			s_Fire = s_WasFire = s_NextFire = false;
			s_Touches = s_NextTouches = new Touch[0];
			gyro = new Gyroscope();
		}
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft, LandscapeRight }

	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		/// The device's orientation, as the host holds it.
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public enum RuntimePlatform { WindowsEditor, Android, IPhonePlayer }

	public static class Application
	{
		/// Set by the host.
		public static RuntimePlatform platform { get; internal set; }

		/// There is no browser: the URL is printed.
		public static void OpenURL(string url)
		{
			Console.WriteLine("Open URL: " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}
}
