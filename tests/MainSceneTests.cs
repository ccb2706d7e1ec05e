/*
 * Checks the promo icon on the theme selection scene, the message popup and the older sound
 * manager. Each test runs the game through Game's commands and reads objects, texts and the
 * console. Icon taps are counted from the "OpenURL " lines that Application.OpenURL writes to
 * standard output. The server's answer is replaced by a local file, whose file URL is set on
 * Server.instance before the first frame runs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MainSceneTests
{
	static readonly string[] EnabledLinks = { "https://promo.example/games/icon1", "https://promo.example/games/icon3", "https://promo.example/games/icon5" };

	[Fact]
	public void TappingTheIconOpensAnEnabledIconsLinkAndShowsAnother()
	{
		Game.Start();
		Game.Run("wait 1");
		// Console.Out is swapped so that every OpenURL line lands in output; the finally puts it
		// back even when an assertion fails, so later tests write to the real console again.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			for (int i = 0; i < 30; i++)
			{
				Game.Run("tap Icon");
				Assert.True(Game.Showing("Icon"));
			}
		}
		finally
		{
			Console.SetOut(console);
		}
		string[] opened = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal(30, opened.Length);
		// Every opened link must belong to an enabled icon, and over 30 taps all three enabled
		// links must turn up at least once.
		Assert.All(opened, line => Assert.Contains(line.Substring("OpenURL ".Length), EnabledLinks));
		Assert.Equal(EnabledLinks.Length, opened.Distinct().Count());
	}

	// All icons off, or no answer from the server: no icon shows.
	[Theory]
	[InlineData("{\"parameters\": {\"Is_icon1_on\": false, \"Is_icon2_on\": false, \"Is_icon3_on\": false, \"Is_icon4_on\": false, \"Is_icon5_on\": false, \"Is_icon6_on\": false}}")]
	[InlineData(null)]
	public void NoIconShowsWithoutAnEnabledOne(string answer)
	{
		Game.Start();
		string file = Path.GetTempFileName();
		// A deleted temp file gives a file URL whose read fails with an IOException, so WWW
		// reports an error and the game gets no answer at all.
		if (answer == null) File.Delete(file); else File.WriteAllText(file, answer);
		Server.instance.url = new Uri(file).AbsoluteUri;
		Game.Run("wait 1");
		Assert.False(Game.Showing("Icon"));
		Assert.DoesNotContain(" Icon ", Game.Tappable);
	}

	[Fact]
	public void MessagePopupPausesTheMachineUntilEscape()
	{
		Game.Start();
		Game.Run("tap Theme1", "wait 1");
		MessagePopupScript.Instance.DisplayPopupWithMessage("Daily bonus collected");
		Assert.Equal("Daily bonus collected", Game.Text("MessageBox"));
		Assert.False(SlotMachine.instance.IsGameSceneactive);
		Game.Run("escape");
		Assert.False(Game.Showing("MessageBox"));
		Assert.True(SlotMachine.instance.IsGameSceneactive);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MessagePopupInThemeSelectionNeitherPausesNorHidesOnEscape()
	{
		Game.Start();
		// With SlotMachine.instance cleared the popup behaves as over theme selection, where
		// escape leaves it and its text in place.
		SlotMachine.instance = null;
		Game.Run("wait 1");
		MessagePopupScript.Instance.DisplayPopupWithMessage("Welcome");
		Game.Run("escape");
		Assert.Equal("Welcome", Game.Text("MessageBox"));
	}

	[Fact]
	public void IconSitsAtTheTopRightAndAutoSpinBesideSpin()
	{
		Game.Start();
		Game.Run("wait 1");
		Vector3 icon = Game.Find("Icon").transform.position;
		// The expected spot is 0.75 in from the right and top edges of a view 5 high and 5 × 1280
		// / 720 ≈ 8.889 wide, which puts x at about 8.139 and y at 4.25.
		Assert.Equal(5f * 1280 / 720 - 0.75f, icon.x, 4);
		Assert.Equal(5f - 0.75f, icon.y, 4);
		Game.Run("tap Theme1", "wait 1");
		Vector3 autoSpin = Game.Find("AutoSpin").transform.position;
		Assert.Equal(5.5f - 0.8f - 0.5f, autoSpin.x, 4);
		Assert.Equal(-4.3f, autoSpin.y, 4);
	}

	[Fact]
	public void OlderSoundManagerKeepsItsSettingAndPlaysOnlyWhileOn()
	{
		Game.Start();
		GameObject soundObject = new GameObject("SoundManagerOld");
		AudioSource source = soundObject.AddComponent<AudioSource>();
		SoundManagerOld sound = soundObject.AddComponent<SoundManagerOld>();
		sound.mainMenuMusic = new AudioClip();
		sound.buttonEffect = new AudioClip();
		sound.levelCompleteEffect = new AudioClip();
		sound.PlayMainMenuMusic();
		Assert.True(source.isPlaying && source.loop);
		Assert.Same(sound.mainMenuMusic, source.clip);
		sound.PlayButtonEffect(null);
		Assert.Same(sound.buttonEffect, source.lastOneShot);
		sound.setSoundPlay(false);
		Assert.False(source.isPlaying);
		// With sound switched off, the level-complete sound plays nothing, so the last one-shot is
		// still the button effect.
		sound.PlayLevelCompleteSound();
		Assert.Same(sound.buttonEffect, source.lastOneShot);

		// Quit and Restart stand for closing and reopening the app; a new SoundManagerOld then
		// starts with sound off, so the setting outlived the restart.
		Engine.Quit();
		Game.Restart();
		Assert.False(new GameObject("SoundManagerOld").AddComponent<SoundManagerOld>().isSoundOn);
	}
}
