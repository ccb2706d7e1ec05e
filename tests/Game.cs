using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the host does: each test from its own PlayerPrefs file, a fresh start and
/// fresh statics, as after an application restart.
/// </summary>
static class Game
{
	// Rows 0 to 2 (as SlotMachine reads them) of the five reels, with no winning line and none of
	// the types 0, 4, 7, 9, 10 and 11 that the tests lay.
	public static readonly int[][] NoWin = { new[] { 1, 5, 1, 5, 1 }, new[] { 2, 6, 2, 6, 2 }, new[] { 3, 8, 3, 8, 3 } };

	public static void Start(params string[] prefs)
	{
		string file = Path.GetTempFileName();
		File.WriteAllLines(file, prefs);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
		Restart();
	}

	public static void Restart()
	{
		GLOBAL.CurrentWin = 0;
		GLOBAL.selectedLine = GLOBAL.selectedbetIndex = GLOBAL.selectedbet = GLOBAL.selectedTheme = 0;
		GLOBAL.freeSpin = GLOBAL.autoSpin = GLOBAL.chipsInFreeSpin = 0;
		GLOBAL.isFreeSpinRunning = false;
		UnityEngine.Random.InitState(7);
		Host.Start();
	}

	public static string Run(params string[] commands)
	{
		return string.Join("\n", commands.Select(Host.Run));
	}

	public static GameObject Find(string name)
	{
		return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public static bool Showing(string name) { return Find(name) != null; }

	public static string Text(string name) { return Find(name).GetComponent<tk2dTextMesh>().text; }

	public static long Credits { get { return long.Parse(Text("txttotalCredits")); } }

	public static string Tappable { get { return Run("show").Split('\n').Last() + " "; } }

	/// <summary>Replaces a row of NoWin.</summary>
	public static int[][] WithRow(int row, params int[] types)
	{
		int[][] rows = NoWin.Select(r => r.ToArray()).ToArray();
		rows[row] = types;
		return rows;
	}

	/// <summary>
	/// Plays on for the given time; whenever the reels come to rest after a spin, lays the next of
	/// these layouts (the last one repeats) into them before the machine reads them.
	/// </summary>
	public static void PlayWith(float seconds, params int[][][] layouts)
	{
		int next = 0;
		bool spinning = false;
		for (int frame = 0; frame < seconds * 60; frame++)
		{
			Engine.Frame();
			Reel[] reels = SlotMachine.instance.allReel.Select(r => r.GetComponent<Reel>()).ToArray();
			bool moving = reels.Any(r => r.isStop || r.objectList.Any(o => o.GetComponent<ReelObject>().isSpin));
			if (spinning && !moving)
			{
				int[][] rows = layouts[Math.Min(next++, layouts.Length - 1)];
				for (int row = 0; row < 3; row++)
					for (int reel = 0; reel < 5; reel++)
						reels[reel].objectList[row].GetComponent<ReelObject>().objectType = rows[row][reel];
			}
			spinning = moving;
		}
	}

	/// <summary>Taps Spin and lays these rows into the reels when they stop.</summary>
	public static void SpinWith(int[][] rows, float seconds = 8)
	{
		Run("tap SpinBtn");
		PlayWith(seconds, rows);
	}
}
