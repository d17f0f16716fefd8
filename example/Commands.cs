using System;
using System.Globalization;
using UnityEngine;

/// Commands
/// 
/// What the player's taps become, one command a line, run on the scene -

public class Commands
{
	private Scene m_Scene;
	
	public Commands(Scene scene)
	{
		m_Scene = scene;
	}
	
	public void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// The key adds the word count, so a command with the wrong number of arguments falls to
		// the default and is reported as unknown.
		switch (words[0] + " " + words.Length)
		{
			case "wait 2":
				// Seconds become whole frames: at a frame time of 0.02, "wait 0.5" runs 25 frames;
				// zero or a negative time runs none.
				for (int i = (int)Math.Round(Number(words[1]) / Time.frameTime); i > 0; i--)
					EngineHost.Frame();
				break;
			case "click 2":	// NGUI's part: OnClick to what was clicked
				Find(words[1])?.SendMessage("OnClick");
				break;
			case "send 3":	// A UI button's message
				Find(words[1])?.SendMessage(words[2]);
				break;
			case "tap 3":
				Vector3 point = new Vector3(Number(words[1]), Number(words[2]), 0);
				Press(true, point, TouchPhase.Began);
				Press(false, point, TouchPhase.Ended);
				break;
			case "swipe 2":
				Vector3 start = new Vector3(Screen.width / 2, Screen.height / 2, 0), end = start + new Vector3(Number(words[1]), 0, 0);
				Press(true, start, TouchPhase.Began);
				Press(true, end, TouchPhase.Moved);
				Press(false, end, TouchPhase.Ended);
				break;
			case "target 2":
				m_Scene.m_ARCamera.m_TargetInView = words[1] == "found";
				EngineHost.Frame();
				break;
			case "tilt 5":
				Input.gyro.attitude = new Quaternion(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]));
				EngineHost.Frame();
				break;
			case "look 1":
				Look();
				break;
			default:
				Console.WriteLine("Unknown command: " + line);
				break;
		}
	}
	
	static float Number(string word)
	{
		// Invariant culture, so "0.5" parses the same in every locale; a word that is not a number
		// throws.
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
	
	/// The active object of that name
	public static GameObject Find(string name)
	{
		// When names repeat, the first active match is returned.
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			if (t.gameObject.name == name)
				return t.gameObject;
		Console.WriteLine("No active object " + name);
		return null;
	}
	
	/// One frame of a press: a touch on a phone, which also moves the mouse
	static void Press(bool down, Vector3 point, TouchPhase phase)
	{
		// A touch is sent only off the Windows editor; there the press reaches the game through
		// the mouse alone.
		bool phone = Application.platform != RuntimePlatform.WindowsEditor;
		EngineHost.SetInput(down, point, phone ? new[] { new Touch(point, phase) } : new Touch[0]);
		EngineHost.Frame();
	}
	
	/// What the screen shows
	void Look()
	{
		// "0.##" prints 1 as "1" and 0.2 as "0.2", the forms the tests look for.
		Console.WriteLine("state " + (GameFlow.State)m_Scene.m_Flow.CurrentState().ID + ", transformer " + m_Scene.m_Transformer.GetState()
			+ ", time scale " + Time.timeScale.ToString("0.##", CultureInfo.InvariantCulture)
			+ ", volume " + AudioListener.volume.ToString("0.##", CultureInfo.InvariantCulture));
		foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
			Console.WriteLine("text " + label.gameObject.name + ": " + label.text.Replace("\n", " "));
		foreach (TextMesh mesh in UnityEngine.Object.FindObjectsOfType<TextMesh>())
			Console.WriteLine("text " + mesh.gameObject.name + ": " + mesh.text);
		foreach (Collider c in UnityEngine.Object.FindObjectsOfType<Collider>())
		{
			Vector3 point = m_Scene.m_Camera.WorldToScreenPoint(c.transform.position);
			Console.WriteLine("collider " + c.gameObject.name + " at " + Math.Round(point.x) + " " + Math.Round(point.y));
		}
	}
}
