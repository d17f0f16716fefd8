/*
 * Each test builds a fresh Play, drives it with text commands (click, wait, tap, tilt, target
 * found or lost) and checks either the printed look report or objects in the scene. Play.ToGarage
 * and ToGame skip ahead so that later tests can start in the garage or mid-game. Checks match
 * substrings of the look text, so a value is followed by its comma: "time scale 0," cannot match
 * the "time scale 0.2," line, although "time scale 0" would.
 */
using UnityEngine;
using Xunit;

/// One short test a job of the game, as the player plays it through the start's commands.
public class JobTests
{
	[Fact]
	public void StartsOnInstructionsPaused()
	{
		string look = new Play().Run("look");
		// A new launch is expected to open on the instructions with time and sound at 0. The
		// paused label must still stay hidden there.
		Assert.Contains("state Instructions, transformer Landed, time scale 0, volume 0", look);
		Assert.Contains("text Instructions:", look);
		Assert.DoesNotContain("PausedText", look);
	}
	
	[Fact]
	public void InstructionsDoneSwitchesOnAR()
	{
		Play play = new Play();
		string look = play.Run("click Instructions", "look");
		Assert.Contains("state Intro", look);
		Assert.DoesNotContain("text Instructions", look);
		// Leaving the instructions is what switches tracking on; the next test shows that a target
		// found earlier changes nothing.
		Assert.True(play.Scene.m_ARCamera.enabled);
	}
	
	[Fact]
	public void TargetFoundResumesAndLostPauses()
	{
		Play play = new Play();
		play.Run("target found", "wait 1");
		Assert.Equal(0, Time.timeScale);	// not looked for before the instructions are done
		// Time is expected to resume from 0.2 rather than jump to 1, and the root is expected at
		// the origin while the target is seen.
		Assert.Contains("time scale 0.2,", play.Run("click Instructions", "target found", "look"));
		Assert.Equal(Vector3.zero, play.Scene.m_Root.transform.position);
		// Half a second after the target is found, time should be back at full speed.
		Assert.Contains("time scale 1,", play.Run("wait 0.5", "look"));
		Assert.Contains("time scale 1,", play.Run("target lost", "wait 0.1", "look"));	// a brief drop is no loss
		// Here the loss lasts 0.6 s, long enough to pause. While paused, the root is expected to
		// sit at x 1000000.
		string look = play.Run("target found", "target lost", "wait 0.6", "look");
		Assert.Contains("time scale 0,", look);
		Assert.Contains("text PausedText: Paused", look);
		Assert.Equal(1000000, play.Scene.m_Root.transform.position.x);
	}
	
	[Fact]
	public void IntroOpensTheDoorThenTheGarage()
	{
		Play play = new Play();
		// Timings count from target found: Door0 is on by 2.3 s, Door1 and DoorParts by 3.4 s, the
		// garage state by 3.9 s, and the transformer has landed by 6.9 s.
		play.Run("click Instructions", "target found", "wait 2.3");
		Assert.True(Commands.Find("Door0").active);
		Assert.Contains("state Intro", play.Run("wait 1.1", "look"));
		Assert.True(Commands.Find("Door1").active);
		Assert.True(Commands.Find("DoorParts").active);
		Assert.Contains("state InGarage, transformer Intro", play.Run("wait 0.5", "look"));
		Assert.True(Commands.Find("StartButton").active);
		Assert.True(Commands.Find("StateInGarage").audio.isPlaying);
		Assert.Contains("transformer Landed", play.Run("wait 3", "look"));
		play.Run("wait 5");
		// The robot animation must still be playing long after the landing.
		Assert.True(play.Scene.m_Transformer.m_Robot.animation.isPlaying);	// idles on and on
	}
	
	[Fact]
	public void TransformerHoversLandsAndHints()
	{
		Play play = new Play();
		play.ToGarage();
		// ToGarage waits 5 s after target found, and 3 s more reaches 8 s, past the 6.9 s by which
		// the intro landing is done, so the transformer starts from Landed.
		play.Run("wait 3");
		Assert.Contains("transformer Lifting", play.Run("send Transformer ToggleHovering", "look"));
		Assert.Contains("transformer Hovering", play.Run("wait 1.1", "look"));
		Assert.True(play.Scene.m_Transformer.m_EffectsHover.GetComponent<ParticleEmitter>().emit);
		Assert.Equal("Hover", play.Scene.m_Transformer.audio.clip.name);
		Assert.Contains("transformer Landed", play.Run("send Transformer GoRobot", "wait 1.1", "look"));
		// The hint's exact delay is not pinned down: the loop polls in 0.02 s steps until the
		// label first appears.
		string look = play.Run("wait 9.9");
		while (!look.Contains("HelpLabel"))
			look = play.Run("wait 0.02", "look");
		Assert.Contains("text HelpLabel: Try pressing", look);
		look = play.Run("wait 0.05", "look");
		Assert.DoesNotContain("time scale 0,", look);	// slowing, not stopped
		Assert.DoesNotContain("time scale 1,", look);
		Assert.Contains("time scale 0,", play.Run("wait 0.5", "look"));
		// A tap anywhere is expected to dismiss the hint.
		Assert.DoesNotContain("HelpLabel", play.Run("tap 1 400", "look"));
	}
	
	[Fact]
	public void TapOnStartButtonStartsTheGame()
	{
		Play play = new Play();
		play.ToGarage();
		play.Tap("StartButton");
		// Tapping the start button's collider starts the game at once and lifts the transformer.
		Assert.Contains("state EnterGame, transformer Lifting", play.Run("look"));
		play.Run("wait 1.5");
		// An alpha below 1 on the garage's first material shows that the garage is fading out.
		Assert.True(play.Scene.m_Garage.GetComponent<Renderer>().materials[0].color.a < 1);
		string look = play.Run("wait 3", "look");
		Assert.Contains("state Game, transformer Flying", look);
		Assert.Contains("text Score: 0", look);
		Assert.Contains("text HelpLabel: Tap on the asteroids", look);
		Assert.True(Commands.Find("StateGame").audio.isPlaying);
	}
	
	[Fact]
	public void TapOnMeteorShootsIt()
	{
		Play play = new Play();
		play.ToGame();
		// ToGame waits for the first-play hint, which slows time. Tapping the meteor is expected
		// to restart time from 0.2, so the tap's own output is searched together with the look
		// that follows it.
		Assert.Contains("time scale 0.2,", play.Tap("Meteor(Clone)") + play.Run("look"));
		Assert.NotNull(Commands.Find("Missile(Clone)"));
		Assert.Contains("text Score: 1", play.Run("wait 1", "look"));
		Assert.NotNull(Commands.Find("Explosion(Clone)"));
		// The tap at 700 50 is used throughout as a tap that hits no meteor; the missile is
		// expected to be gone soon after.
		play.Run("tap 700 50", "wait 0.1");
		Assert.Null(Commands.Find("Missile(Clone)"));
	}
	
	[Fact]
	public void MeteorKillsTheTransformer()
	{
		Play play = new Play();
		play.ToGame();
		play.Run("tap 700 50");
		string look = play.Run("wait 5", "look");
		Assert.Contains("state ExitGame, transformer Death", look);
		Assert.Contains("text ResultText: 0", look);
		Assert.Contains("text HighScoreText: 0", look);
		// Once the game ends, no meteor and no score label may remain in the look text.
		Assert.DoesNotContain("Meteor", look);
		Assert.DoesNotContain("Score:", look);
		// The result screen lasts about 5.5 s before the game returns to the garage.
		Assert.Contains("state InGarage, transformer Landed", play.Run("wait 5.5", "look"));
	}
	
	[Fact]
	public void MenuMutesAndLandsTheTransformer()
	{
		Play play = new Play();
		play.ToGarage();
		// GoPlane followed by 1.1 s leaves the transformer hovering, so the menu has something to
		// land.
		play.Run("wait 3", "send Transformer GoPlane", "wait 1.1");
		string look = play.Run("click MenuButton", "wait 0.1", "look");
		Assert.Contains("state Menu, transformer Landing, time scale 1, volume 0", look);
		Assert.Contains("text BackButton: Back", look);
		// Going back restores full volume and returns to the garage.
		Assert.Contains("state InGarage, transformer Landed, time scale 1, volume 1", play.Run("wait 1", "click BackButton", "wait 0.1", "look"));
	}
	
	[Fact]
	public void LogoAndLinkOpenTheirURLs()
	{
		Play play = new Play();
		play.ToGarage();
		// The trailing newline makes the first URL match only as a whole line, not as the start of
		// the second URL.
		Assert.Contains("Open URL: http://www.studio.example\n", play.Run("tap 10 10"));
		Assert.Contains("Open URL: http://www.studio.example/games", play.Run("click MenuButton", "click Link"));
	}
	
	[Fact]
	public void CameraFollowsTheGyro()
	{
		// This test runs on Android, where the camera is driven by the device's tilt.
		Play play = new Play(RuntimePlatform.Android);
		play.Run("tilt 0 0.6 0 0.8");
		Transform camera = play.Scene.m_Camera.transform;
		Assert.Equal("camParent", camera.parent.gameObject.name);
		// (0, 0, 0.7071, 0.7071) is a quarter turn about z, the extra turn expected for
		// LandscapeLeft; only x and z are compared, to four places.
		Quaternion expected = new Quaternion(0, 0.6f, 0, 0.8f) * new Quaternion(0, 0, 0.7071f, 0.7071f);
		Assert.Equal(expected.z, camera.localRotation.z, 4);
		Assert.Equal(expected.x, camera.localRotation.x, 4);
		Transform target = Commands.Find("ImageTarget").transform;
		Vector3 before = camera.position;
		target.position = new Vector3(2, 1, 0);
		play.Run("wait 0.1");
		Assert.Equal(before.y + 1, camera.position.y, 4);	// RemoteTransform: height only
		Assert.Equal(before.x, camera.position.x, 4);
		
		// Held the other way round, the gyro alone turns the camera
		play = new Play(RuntimePlatform.Android, ScreenOrientation.LandscapeRight);
		play.Run("tilt 0 0.6 0 0.8");
		// In LandscapeRight no quarter turn is added, so the camera's y component equals the
		// gyro's 0.6.
		Assert.Equal(0.6f, play.Scene.m_Camera.transform.localRotation.y, 4);
	}
	
	[Fact]
	public void RenderQueuesAndStartInactive()
	{
		Play play = new Play();
		// The robot is expected to draw at render queue 3020 and the meteor's graphic at 3000. The
		// menu UI and the result text cannot be found at launch.
		Assert.Equal(3020, play.Scene.m_Transformer.m_Robot.GetComponent<Renderer>().materials[0].renderQueue);
		Assert.Null(Commands.Find("MenuUI"));
		Assert.Null(Commands.Find("ResultText"));
		play.ToGame();
		GameObject graphic = Commands.Find("Meteor(Clone)").transform.GetChild(0).gameObject;
		Assert.Equal(3000, graphic.GetComponent<Renderer>().materials[0].renderQueue);
	}
}
