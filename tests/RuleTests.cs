/*
 * These tests reach past the commands and call the game's objects directly: pause requests, the
 * state machine, transformer states, meteor templates, the high score and help text. Each test
 * still starts from a new Play, and most use the commands to move time on between calls.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// The rules that the jobs rest on.
public class RuleTests
{
	[Fact]
	public void PauseRequests()
	{
		Play play = new Play();
		GameFlow flow = play.Scene.m_Flow;
		flow.RequestPause(play.Scene.m_Root, true, true);
		// A pause requested with the root as its key must not show the paused label while the
		// instructions are up.
		Assert.DoesNotContain("PausedText", play.Run("look"));	// kept off the instructions
		flow.RequestUnPause(play.Scene.m_Root);
		play.ToGarage();
		
		// A slowing request alone falls by 0.2 each fixed step, to 0
		flow.RequestPause(play.Scene.m_Garage, false, false, 0.5f);
		// After one 0.02 s wait the scale has fallen from 1 to 0.8, and five steps bring it to 0.
		// The request's 0.5 shows up as the volume.
		Assert.Contains("time scale 0.8,", play.Run("wait 0.02", "look"));
		Assert.Contains("time scale 0, volume 0.5", play.Run("wait 0.5", "look"));
		
		// With an immediate one as well, time stops at once; it resumes from 0.2 when both are gone
		flow.RequestUnPause(play.Scene.m_Garage);
		// Removing the only slowing request is expected to set time to 0.2 at once.
		Assert.Equal(0.2f, Time.timeScale);
		flow.RequestPause(play.Scene.m_Garage, false);
		play.Run("wait 0.02");
		// With a lost target and an immediate request both holding the pause, time and volume are
		// at 0.
		Assert.Contains("time scale 0, volume 0", play.Run("target lost", "wait 0.6", "look"));
		flow.RequestUnPause(play.Scene.m_Garage);
		// Removing the garage request is not enough to resume, because the lost target still holds
		// a pause; the label stays until the target is found.
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("text PausedText: Paused", play.Run("look"));
		Assert.Contains("time scale 0.2,", play.Run("target found", "look"));
	}
	
	[Fact]
	public void UnknownStateIsRefused()
	{
		Play play = new Play();
		MethodInfo setState = typeof(StateMachine).GetMethod("SetState", BindingFlags.Instance | BindingFlags.NonPublic);
		// SetState is private and is called by reflection. An unknown id such as 7 must log an
		// error and leave the state as it was.
		setState.Invoke(play.Scene.m_Flow, new object[] { 7 });
		Assert.Contains("Error: State with id 7 does not exist!", play.Output);
		Assert.Contains("state Instructions", play.Run("look"));
	}
	
	[Fact]
	public void TransformerMovesOnAnimationEnd()
	{
		Play play = new Play();
		play.ToGarage();
		Transformer transformer = play.Scene.m_Transformer;
		play.Run("send Transformer GoPlane", "wait 1.1");
		Assert.Equal(Transformer.State.Hovering, transformer.GetState());
		transformer.ChangeState((Transformer.State)99);	// out of range: landed
		Assert.Equal(Transformer.State.Landed, transformer.GetState());
		transformer.GoFlying();
		play.Run("wait 1.1");
		// Each animation step is expected to take about 1 s: Accelerating by 1.1 s after GoFlying,
		// then Flying by 2.2 s.
		Assert.Equal(Transformer.State.Accelerating, transformer.GetState());
		play.Run("wait 1.1");
		Assert.Equal(Transformer.State.Flying, transformer.GetState());
		transformer.DoBarrelRoll(true);
		// A barrel roll starts at once and gives way to Flying within 0.9 s.
		Assert.Equal(Transformer.State.BarrelRoll, transformer.GetState());
		play.Run("wait 0.9");
		Assert.Equal(Transformer.State.Flying, transformer.GetState());
		transformer.ChangeState(Transformer.State.Landing);
		play.Run("wait 1.1");
		Assert.Equal(Transformer.State.Landed, transformer.GetState());
	}
	
	[Fact]
	public void BigMeteorSurvivesMissiles()
	{
		Play play = new Play();
		// The template is swapped before ToGame, so every meteor spawned is a big one.
		play.Scene.m_Game.m_MeteorTemplate = play.Scene.m_Game.m_MeteorTemplateBig;
		play.ToGame();
		GameObject big = Commands.Find("BigMeteor(Clone)");
		play.Tap("BigMeteor(Clone)");
		// The hit is scored and the missile is gone, yet the big meteor is still alive.
		Assert.Contains("text Score: 1", play.Run("wait 1", "look"));
		Assert.Null(Commands.Find("Missile(Clone)"));
		Assert.True(big);
	}
	
	[Fact]
	public void BigMeteorHintAnsweredBySwipe()
	{
		Play play = new Play(RuntimePlatform.Android);
		// Moving the target position up makes the meteors miss, so the game lasts long enough for
		// the big-asteroid hint. The tilt sets the gyro before the game starts.
		play.Scene.m_Game.m_TargetPosition.position = new Vector3(0, 10, 0);	// meteors miss
		play.Run("tilt 0 -0.592 0 0.806");
		play.ToGame();
		play.Run("tap 700 50", "wait 12");
		Assert.Contains("text HelpLabel: This asteroid is too big", play.Run("look"));
		// A swipe of -80 is expected to answer the hint with a barrel roll and hide it.
		play.Run("swipe -80");
		Assert.Equal(Transformer.State.BarrelRoll, play.Scene.m_Transformer.GetState());
		Assert.DoesNotContain("HelpLabel", play.Run("look"));
	}
	
	[Fact]
	public void HighScoreOnlyRises()
	{
		Play play = new Play();
		play.ToGame();
		play.Tap("Meteor(Clone)");
		// The first game scores 1. The 16 s wait covers the death and the return to the garage,
		// and the second game scores 0 because nothing is tapped.
		play.Run("wait 16", "click StartButton", "wait 4", "tap 700 50", "wait 5");
		Assert.Contains("text ResultText: 0", play.Run("look"));
		// The high score keeps the first game's 1 after a lower result.
		Assert.Contains("text HighScoreText: 1", play.Run("look"));
	}
	
	[Fact]
	public void HelpTextShowsAfterItsDelayAndHidesOnItsAction()
	{
		Play play = new Play();
		play.ToGarage();
		// Show's second argument is a delay: the text is not yet shown at 0.9 s and is shown at
		// 1.1 s.
		play.Scene.m_HelpText.Show("Hello", 1);
		Assert.DoesNotContain("Hello", play.Run("wait 0.9", "look"));
		Assert.Contains("text HelpLabel: Hello", play.Run("wait 0.2", "look"));
		Assert.Contains("text HelpLabel: Hello", play.Run("tap 700 50", "wait 5", "look"));	// not auto-hidden
		// With the third argument set to true, the text hides by itself within 4.2 s of the call.
		play.Scene.m_HelpText.Show("Hello", 0.1f, true);
		play.Run("wait 4.2");
		Assert.DoesNotContain("Hello", play.Run("look"));
	}
}
