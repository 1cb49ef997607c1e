/*
 * Runs the example host on command strings and checks the scene, texts and log lines each job
 * leaves. Play sends console output to a buffer and calls Run, so each call starts again at the
 * menu. Afterwards the scene stays as the last frame left it, and Get reads it by object name.
 * Time moves in 0.02 s frames, so most tests bracket a moment with one wait just short of it and
 * another just past it.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job, through the levels and commands of example/, then the rules they rest on.
public class JobTests {

	// Fade-in, Play, fade-out and the 3 s movie: a few frames into level 2.
	const string ToGame = "wait 1\nclick Play\nwait 4.1\n";

	static string Play(string commands){
		StringWriter output = new StringWriter();
		// Console.Out stays redirected after Play returns. Debug.Log and show both write through
		// it, so their lines land in the returned text.
		Console.SetOut(output);
		Program.Run(new StringReader(commands));
		return output.ToString();
	}

	static T Get<T>(string name) where T : Component {
		// Throws if the scene left by the last Play has no object of that name.
		return GameObject.Find(name).GetComponent<T>();
	}

	[Fact]
	public void MainMenuFadesInThenPlaysInfosAndQuits(){
		// Set beforehand so the check proves the menu itself unlocks and shows the cursor.
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;
		Play("wait 1");
		Assert.False(Get<RawImage>("FadeImg").enabled);
		Assert.True(Cursor.lockState == CursorLockMode.None && Cursor.visible);
		// 50 frames, then the click's frame, then 45 frames still leaves the menu with its image
		// nearly opaque. 50 frames after the click, the movie level is loaded.
		Play("wait 1\nclick Play\nwait 0.9");
		Assert.Equal(0, Engine.level);
		Assert.True(Get<RawImage>("FadeImg").color.a > 0.8f);
		Play("wait 1\nclick Play\nwait 1");
		Assert.Equal(1, Engine.level);
		Assert.Contains("Application quits", Play("click Quit\nwait 1"));
	}

	[Fact]
	public void InfoPageBackLoadsTheMenu(){
		// Each handled click runs one frame, and a level asked for in that frame loads at its end,
		// so Back reaches the info page with no wait in between.
		Assert.Contains("Level 3 loads", Play("click Info\nclick Back"));
		Assert.Equal(0, Engine.level);
	}

	[Fact]
	public void IntroMoviePlaysForItsDurationThenLoadsTheGame(){
		string output = Play("wait 1\nclick Play\nwait 3.9");
		// The play log must be followed directly by a line reading 3, the duration Build gave the
		// movie.
		Assert.Contains("IntroMovie plays\n3\n", output);
		Assert.Same(Get<MoviePlayer>("Screen").movTexture, Get<Renderer>("Screen").material.mainTexture);
		Assert.False(Cursor.visible);
		Assert.Equal(1, Engine.level);
		Play("wait 1\nclick Play\nwait 4.1");
		// Level 2 arrives between 3.9 and 4.1 s after the click, which is why ToGame waits 4.1.
		Assert.Equal(2, Engine.level);
	}

	[Fact]
	public void GameStartFadesInLocksTheCursorAndIntroducesTheGod(){
		string output = Play(ToGame + "wait 1");
		Assert.Contains("Snapshot START over 0.1 s", output);
		Assert.False(Get<RawImage>("FadeImg").enabled);
		Assert.True(Cursor.lockState == CursorLockMode.Locked && !Cursor.visible);
		Assert.Equal("1/1", Get<Text>("Ammo").text);
		// The god's intro sound comes between 240 and 250 frames after ToGame.
		Assert.DoesNotContain("GodIntro plays", Play(ToGame + "wait 4.8"));
		Assert.Contains("GodIntro plays", Play(ToGame + "wait 5"));
	}

	[Fact]
	public void AimingDownSightsEasesTheGunInAndOut(){
		Play(ToGame + "press Mouse1\nwait 1");
		Assert.Equal(1.34f, Get<Transform>("Gun").localPosition.z, 2);
		Play(ToGame + "press Mouse1\nwait 1\nrelease Mouse1\nwait 1");
		Assert.Equal(2.5f, Get<Transform>("Gun").localPosition.z, 2);
	}

	[Fact]
	public void ZoomEasesTheFieldOfViewTo30AndBack(){
		Play(ToGame + "press Mouse1\nwait 1");
		Assert.Equal(30f, Get<Camera>("Player").fieldOfView, 1);
		Play(ToGame + "press Mouse1\nwait 1\nrelease Mouse1\nwait 1");
		Assert.Equal(60f, Get<Camera>("Player").fieldOfView, 1);
	}

	[Fact]
	public void CrouchEasesDownAndBackUp(){
		Play(ToGame + "press LeftControl\nwait 1");
		Assert.Equal(0.5f, Get<Transform>("Player").localPosition.y, 2);
		Play(ToGame + "press LeftControl\nwait 1\nrelease LeftControl\nwait 1");
		Assert.Equal(1f, Get<Transform>("Player").localPosition.y, 2);
	}

	[Fact]
	public void ShootingTheGodEndsTheGameOnceAndLoadsTheMenu(){
		string output = Play(ToGame + "wait 1\npress Mouse0\nwait 0.1\npress Mouse0\nwait 2.8");
		// Splitting on the log line gives two parts only if the gun fired exactly once, though
		// Mouse0 was pressed twice.
		Assert.Equal(2, output.Split("GunShot plays").Length);
		Assert.Contains("GodDeath plays", output);
		Assert.Contains("Snapshot END over 5 s", output);
		Assert.Equal("0/1", Get<Text>("Ammo").text);
		Assert.True(Get<RawImage>("FadeImg").enabled && Get<RawImage>("FadeImg").color.a == 1f);
		Play(ToGame + "wait 1\npress Mouse0\nwait 3.1");
		Assert.Equal(0, Engine.level);
	}

	[Fact]
	public void MissingTheGodPunchCutsBackToTheMovie(){
		// Turning to (0,0,-1) aims at the wall, met 7 units out, so the shot misses the god.
		const string miss = ToGame + "wait 1\nlook 0 0 -1\npress Mouse0\n";
		string output = Play(miss + "wait 3.2");
		Assert.Contains("God was not hit", output);
		Assert.Contains("GodAttack plays", output);
		Assert.Contains("Snapshot END over 5 s", output);
		Assert.False(Get<RawImage>("FadeImg").enabled);
		Play(miss + "wait 7.5");
		// Alpha is not clamped, so by 7.5 s the fade has pushed it past 1000.
		Assert.True(Get<RawImage>("FadeImg").enabled && Get<RawImage>("FadeImg").color.a > 1000f);
		Play(miss + "wait 8.5");
		Assert.Equal(1, Engine.level);
	}

	[Fact]
	public void HoldingEscapeQuitsAndReleasingSoonerCancels(){
		// show runs after 1 s of holding, so the quit text reaches the output. The quit then comes
		// within 1.6 s more and ends Run.
		string output = Play(ToGame + "press Escape\nwait 1\nshow\nwait 1.6");
		Assert.Contains("text \"Quiting...\"", output);
		Assert.Contains("Application quits", output);
		Play(ToGame + "press Escape\nwait 2\nrelease Escape\nwait 3");
		// After a 2 s hold and a release, the text is cleared to a single space and the game goes
		// on.
		Assert.Equal(" ", Get<Text>("QuitText").text);
		Assert.False(Engine.quit);
	}

	[Fact]
	public void CrouchingInTheShrineFadesToWhiteThenLoadsTheMenu(){
		Play(ToGame + "enter Shrine\npress LeftControl\nwait 3.9");
		Assert.True(Get<RawImage>("FadeImgWhite").enabled && Get<RawImage>("FadeImgWhite").color.a > 3f);
		Play(ToGame + "enter Shrine\npress LeftControl\nwait 4.1");
		Assert.Equal(0, Engine.level);
	}

	[Fact]
	public void ShrineAudioCrossfadesAndTheGodAccepts(){
		string output = Play(ToGame + "enter Shrine\npress LeftControl\nwait 0.9");
		Assert.Contains("ShrineSound plays\nSnapshot Shrine over 1 s", output);
		Assert.Contains("Snapshot END over 15 s", output);
		Assert.DoesNotContain("GodAcceptance plays", output);
		output = Play(ToGame + "enter Shrine\npress LeftControl\nwait 1.1\nexit Shrine");
		Assert.Contains("GodAcceptance plays", output);
		// exit runs no frame, so the lines from its handlers are the last output.
		Assert.EndsWith("Snapshot Default over 1 s\nYOU'RE OUT\n", output);
		// Press, release and enter are all queued before any frame, so the first frame sees the
		// key go down and up together. No END line may follow.
		Assert.DoesNotContain("END", Play(ToGame + "press LeftControl\nrelease LeftControl\nenter Shrine\nwait 1.1"));
	}

	[Fact]
	public void EnteringTheGodsTriggerTransformsTheGod(){
		Assert.Contains("GOD TRANS", Play(ToGame + "enter GodTrigger"));
		Assert.True(Get<Animator>("God").GetBool("godTrans"));
	}

	[Fact]
	public void PlayClickedDuringTheFadeInActsOnlyAfterIt(){
		// 25 frames, then the click, then 65 frames keeps the menu. With 80 frames the movie
		// loads, close to the time a click at 1 s needs.
		Play("wait 0.5\nclick Play\nwait 1.3");
		Assert.Equal(0, Engine.level);
		Play("wait 0.5\nclick Play\nwait 1.6");
		Assert.Equal(1, Engine.level);
	}

	[Fact]
	public void ReleasingControlInsideTheShrineKeepsTheCrouchAndTheEnding(){
		Play(ToGame + "enter Shrine\npress LeftControl\nwait 1\nrelease LeftControl\nwait 1");
		Assert.Equal(0.5f, Get<Transform>("Player").localPosition.y, 2);
		// The ending still loads the menu 4.1 s after the crouch, as in the shrine fade test.
		Play(ToGame + "enter Shrine\npress LeftControl\nwait 1\nrelease LeftControl\nwait 3.1");
		Assert.Equal(0, Engine.level);
	}
}
