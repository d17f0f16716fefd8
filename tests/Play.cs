using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine stand-in holds global state: one test at a time, each on a new scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// A new scene run by the start's commands, with what they print.
public class Play
{
	public Scene Scene;
	private Commands m_Commands;
	private StringWriter m_Output = new StringWriter();
	
	public Play(RuntimePlatform platform = RuntimePlatform.WindowsEditor, ScreenOrientation orientation = ScreenOrientation.LandscapeLeft)
	{
		Console.SetOut(m_Output);
		// A new launch: the game's statics start again
		typeof(MeteorGame).GetField("m_FirstPlay", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		Screen.orientation = orientation;
		Scene = new Scene(platform);
		m_Commands = new Commands(Scene);
	}
	
	public string Output { get { return m_Output.ToString(); } }
	
	/// Runs the commands; returns what they printed
	public string Run(params string[] lines)
	{
		int from = m_Output.GetStringBuilder().Length;
		foreach (string line in lines)
			m_Commands.Run(line);
		return m_Output.ToString().Substring(from);
	}
	
	public string ToGarage()
	{
		return Run("click Instructions", "target found", "wait 5");
	}
	
	/// Starts a game and waits for the first meteor and the first-play hint
	public string ToGame()
	{
		ToGarage();
		return Run("click StartButton", "wait 4", "look");
	}
	
	/// Taps where look shows the first collider of that name
	public string Tap(string name)
	{
		Match m = Regex.Match(Run("look"), "collider " + Regex.Escape(name) + " at (\\S+) (\\S+)");
		Assert.True(m.Success, name + " is not on screen");
		return Run("tap " + m.Groups[1].Value + " " + m.Groups[2].Value);
	}
}
