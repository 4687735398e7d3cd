/*
 * Checks the scenes Program builds by driving Player by hand: each test loads a scene, sends
 * messages, taps, keys or waits frames, then asserts on component state, statics or printed lines.
 * Console goes into a StringWriter, and Printed returns and clears what was written, so each check
 * sees only the output since its last call. Statics such as Time.timeScale, PlayerPrefs,
 * click.turnOn and ballsound.volumeUp outlive a test, so Load resets timeScale and tests set the
 * prefs and flags they rely on.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the program's own scenes as a player would and reads what it prints. The engine's state is
/// static, so these tests sit in one class and never run at once.
/// </summary>
public class GameTests
{
	StringWriter output = new StringWriter();

	public GameTests () {
		// xUnit makes a new instance for each test, so each test gets its own writer; Register
		// only rewrites the same dictionary entries, so calling it again changes nothing.
		Console.SetOut(output);
		Program.Register();
	}

	// Loads the scene and plays its first frame, then forgets what was printed.
	void Load (int level) {
		// Reset because one test pauses with timeScale 0 and the value is static.
		Time.timeScale = 1;
		Application.LoadLevel(level);
		// The first frame builds the scene at its end; the second runs Awake, Start, Update and
		// OnGUI on the new scripts.
		Player.Frame();
		Player.Frame();
		Printed();
	}

	static void Send (string name, string message) {
		Player.Send(GameObject.Find(name), message);
		Player.Frame();
	}

	static void Tap (float x, float y) {
		Player.tap = new Vector3(x, y, 0);
		Player.Frame();
	}

	static void Escape () {
		Player.key = KeyCode.Escape;
		Player.Frame();
	}

	// What was printed since the last call.
	string[] Printed () {
		string[] lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
		output.GetStringBuilder().Clear();
		return lines;
	}

	static T Part<T> (string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	[Fact]
	public void SplashFadesInThenOutThenLoadsTheMenu () {
		Load(0);
		// 3 s is 150 frames; the logo is nearly opaque by then, fades by at least 0.2 over 1.5 s
		// more, and the menu loads within a further second.
		Program.Wait(3);
		float risen = Part<Renderer>("logo").material.color.a;
		Assert.InRange(risen, 0.85f, 0.95f);
		Program.Wait(1.5f);
		Assert.InRange(Part<Renderer>("logo").material.color.a, 0.02f, risen - 0.2f);
		Assert.Equal(0, Application.loadedLevel);
		Program.Wait(1);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("scene 1 menu", Printed());
	}

	[Fact]
	public void StartButtonOpensTheLevelSelect () {
		Load(1);
		Send("start", "OnMouseDown");
		Assert.Equal(16, Application.loadedLevel);
	}

	[Fact]
	public void NewGameButtonSwapsTexturesAndEscapeSavesStatus () {
		Load(1);
		Send("newgame", "FingerOver");
		Assert.Equal("newgame-over", Part<GUITexture>("newgame").texture.name);
		Send("newgame", "FingerExit");
		Assert.Equal("newgame", Part<GUITexture>("newgame").texture.name);
		// Set beforehand so the check shows Escape writes 0, not that the key is merely unset,
		// which also reads 0.
		PlayerPrefs.SetInt("Status Start", 1);
		Escape();
		Assert.Equal(0, PlayerPrefs.GetInt("Status Start"));
	}

	[Fact]
	public void GuiTextureIsPlacedFromTheScreen () {
		Load(1);
		GUITexturePlacingFire placing = Part<GUITexturePlacingFire>("newgame");
		Rect inset = Part<GUITexture>("newgame").pixelInset;
		// The screen is 960 by 540: 960 / xfactor 4 = 240, 960 / 10 = 96 and 540 / 10 = 54.
		Assert.Equal(new[] { 320f, 180, 200, 50 }, new[] { inset.x, inset.y, inset.width, inset.height });
		Assert.Equal(new[] { 240f, 96, 54 }, new[] { placing.buttonxsize, placing.xdistance, placing.ydistance });
	}

	[Fact]
	public void TextShowsItsColourEveryFrame () {
		Load(1);
		Assert.Equal(new Color(1, 0.5f, 0, 1), Part<GUIText>("title").material.color);
		Part<guitextcolor>("title").color = Color.white;
		Player.Frame();
		Assert.Equal(Color.white, Part<GUIText>("title").material.color);
	}

	[Fact]
	public void LevelSelectOpensUnlockedLevelsAndKeepsLockedOnesShut () {
		// PlayerPrefs outlive a test, so the lock state is set explicitly.
		PlayerPrefs.SetInt("killredlevel", 0);
		Load(16);
		Assert.Equal("level1", Part<Renderer>("level1").material.mainTexture.name);
		Assert.Equal("lock", Part<Renderer>("level2").material.mainTexture.name);
		Send("level2", "OnMouseDown");
		Assert.Equal(16, Application.loadedLevel);
		Send("level1", "OnMouseDown");
		Assert.Equal(2, Application.loadedLevel);
		PlayerPrefs.SetInt("killredlevel", 1);
		// Reloaded so the select scene is built again under the new pref.
		Load(16);
		Send("level2", "OnMouseDown");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void BackToMenuButtonAndEscapeOpenTheLevelSelect () {
		Load(2);
		Tap(100, 50);
		Assert.Equal(2, Application.loadedLevel);
		Tap(200, 50);
		Assert.Equal(16, Application.loadedLevel);
		Load(2);
		Escape();
		Assert.Equal(16, Application.loadedLevel);
	}

	[Fact]
	public void NextLevelButtonOpensTheNextSceneUntilThereIsNone () {
		Load(2);
		Tap(400, 420);
		Assert.Equal(3, Application.loadedLevel);
		Tap(400, 420);
		Assert.Equal(3, Application.loadedLevel);
		// Register has no scene 4, so the load is refused with a message and scene 3 stays.
		Assert.Contains("no scene 4", Printed());
	}

	[Fact]
	public void BlockPlaysItsSoundAndVanishesUnlessTurnedOff () {
		Load(2);
		click.turnOn = false;
		Send("block", "OnMouseDown");
		Program.Wait(0.2f);
		Assert.NotNull(GameObject.Find("block"));
		Assert.DoesNotContain("sound block pop 1", Printed());
		click.turnOn = true;
		Send("block", "OnMouseDown");
		Assert.Contains("sound block pop 1", Printed());
		// 0.06 s is 3 frames: the block is still there after 3 and gone after 6, as a destroyed
		// object leaves at the end of a frame.
		Program.Wait(0.06f);
		Assert.NotNull(GameObject.Find("block"));
		Program.Wait(0.06f);
		Assert.Null(GameObject.Find("block"));
	}

	[Fact]
	public void BallRingsLouderFirstThenSteadyAndKeepsTheStepWhilePlaying () {
		Load(2);
		// Wait(1) lets each one-second clip end before the next hit.
		foreach (string volume in new[] { "0.7", "0.4", "0.2", "0.2" }) {
			Send("ball", "OnCollisionEnter");
			Assert.Contains("sound ball hit " + volume, Printed());
			Program.Wait(1);
		}
		Load(2);
		Send("ball", "OnCollisionEnter");
		// This second hit comes while the first sound still plays; after it ends the next hit must
		// repeat 0.4 instead of stepping on to 0.2.
		Send("ball", "OnCollisionEnter");
		Program.Wait(1);
		Send("ball", "OnCollisionEnter");
		Assert.Equal(2, Printed().Count(l => l == "sound ball hit 0.4"));
		ballsound.volumeUp = true;
		Send("ball", "OnCollisionEnter");
		Assert.Contains("sound ball hit 0.7", Printed());
	}

	/// <summary>
	/// Only clones under Container are searched, never the red and blue templates; the first with
	/// the tag gets its chack enabled and one frame runs it.
	/// </summary>
	static void Burst (string tag) {
		foreach (Transform piece in GameObject.Find("Container").transform)
			if (piece.gameObject.tag == tag) { piece.GetComponent<chack>().enabled = true; break; }
		Player.Frame();
	}

	[Fact]
	public void TouchingPiecesOfOneColourBurstAndScoreFollows () {
		Load(2);
		Burst("red");
		string[] printed = Printed();
		Assert.Equal(4, printed.Count(l => l == "new burst(Clone)"));
		Assert.Equal(3, printed.Count(l => l == "gone red(Clone)"));
		Assert.Equal(3, clickdetecting.destroyed);
		// scoresCalculation yields once, and a coroutine started in a frame resumes no earlier
		// than the next one, so score lags a frame.
		Assert.Equal(0, Part<clickdetecting>("camera").score);
		Player.Frame();
		Assert.Equal(3, Part<clickdetecting>("camera").score);
		Burst("blue");
		Assert.NotNull(GameObject.Find("blue(Clone)"));
		Assert.Equal(3, clickdetecting.destroyed);
	}

	[Fact]
	public void WhilePausedBurstsCountButScoreStays () {
		Load(2);
		// timeScale 0 makes deltaTime 0, so Time.time stops while frames still run.
		Time.timeScale = 0;
		Burst("red");
		Program.Wait(0.1f);
		Assert.Equal(3, clickdetecting.destroyed);
		Assert.Equal(0, Part<clickdetecting>("camera").score);
	}

	[Fact]
	public void CatsRunAfterADropOnceTheFirstSecondIsOver () {
		Load(2);
		GameObject.Find("cats").transform.position = new Vector3(0, -1, 0);
		// No run within 0.5 s (25 frames), one by 1.1 s (55 frames).
		Program.Wait(0.5f);
		Assert.DoesNotContain("anim cat1 run", Printed());
		Program.Wait(0.6f);
		Assert.Contains("anim cat1 run", Printed());
	}

	[Theory]
	[InlineData("pauseAnimation", null, "begging_for_food,eating_drinking,curiosity,begging_for_food")]
	[InlineData("winAnimation", "win", "jump_low,standing_on_two_legs,nervous,licking,jump_low")]
	[InlineData("lostAnimation", "lost", "begging_for_food,agressive,begging_for_food")]
	public void CatsLoopTheirClipsAndSoundForEachFlag (string flag, string sound, string clips) {
		Load(2);
		typeof(animateObject).GetField(flag).SetValue(Part<animateObject>("cats"), true);
		Program.Wait(1.1f);
		// Only the pause case expects no looping sound; the others loop theirs on a red clone's
		// AudioSource.
		Assert.Equal(sound != null, Printed().Contains("sound red(Clone) " + sound + " 1 loop"));
		Program.Wait(12);
		foreach (string cat in new[] { "cat1", "cat2", "cat3" })
			Assert.Contains(clips, string.Join(",", output.ToString().Split('\n').Where(l => l.StartsWith("anim " + cat + " ")).Select(l => l.Substring(10))));
	}

	[Fact]
	public void IdleCatsPlayClipsAndBlinkNowAndThen () {
		Load(2);
		Program.Wait(10);
		Assert.Contains(Printed(), l => l.StartsWith("anim cat1 "));
		Renderer eyes = Part<Renderer>("stickman");
		// Blinks come at random times, so up to 20000 frames (400 s) are played waiting for one;
		// the eyes must reopen within 6 frames.
		for (int i = 0; i < 20000 && eyes.material.mainTexture.name == "open"; i++) Player.Frame();
		Assert.Equal("closed", eyes.material.mainTexture.name);
		for (int i = 0; i < 6 && eyes.material.mainTexture.name == "closed"; i++) Player.Frame();
		Assert.Equal("open", eyes.material.mainTexture.name);
	}
}
