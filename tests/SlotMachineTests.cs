/*
 * Drives theme selection and the slot machine scene through Game's commands. It covers theme locks
 * by level, the line and bet buttons, spins and line pays, big-win popups, auto spin, the level
 * bar, and what PlayerPrefs keeps across a restart. Most tests start at 100000 credits on theme 1
 * with 20 lines at bet 100, so one spin costs 2000. Symbol rows are laid with Game.SpinWith or
 * PlayWith once the reels rest, before the machine reads them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SlotMachineTests
{
	[Fact]
	public void StartShowsThemesBonusTimerMusicAndIcon()
	{
		Game.Start();
		Game.Run("wait 1");
		// At level 1 only theme 1 is open; open themes are drawn at full alpha and locked ones at
		// half.
		Assert.Equal(1f, Game.Find("Theme1").GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(0.5f, Game.Find("Theme2").GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(0.5f, Game.Find("Theme3").GetComponent<SpriteRenderer>().color.a);
		// The bonus timer counts down from four hours, so after one second it reads 3:59 and some
		// seconds.
		Assert.StartsWith("Bonus Available Till :\n3:59:", Game.Text("txtBonusTimerMsg"));
		Assert.True(SoundManager.instance.mainBG.isPlaying);
		Assert.True(Game.Showing("Icon"));
	}

	[Fact]
	public void LockedThemeShowsItsLevelAndOpenThemeLoadsTheGame()
	{
		Game.Start();
		Game.Run("tap Theme3");
		// Theme 3 needs level 60; a tap on it while locked shows the message and keeps level 0
		// loaded.
		Assert.Equal("You Need To Reach At 60 Level To UnLock This Theme ", Game.Text("txtUnLockThememsg"));
		Assert.Equal(0, Application.loadedLevel);

		Game.Start("GameLevelForSlot=60");
		Game.Run("tap Theme3", "wait 1");
		Assert.Equal(1, Application.loadedLevel);
		// At level 60, theme 3 opens at bet 2500 and plays its own music, gameplaySound[2].
		Assert.Equal("2500", Game.Text("betText"));
		Assert.True(SoundManager.instance.gameplaySound[2].isPlaying);
	}

	[Fact]
	public void LinesWrapAndBetStepsWithinTheLevelBand()
	{
		Game.Start();
		Game.Run("tap Theme1", "tap LinePlus");
		// One tap from the starting 20 lines wraps round to 1.
		Assert.Equal("1", Game.Text("lineText"));
		Game.Run("tap LineMinus", "tap LineMinus", "tap BetPlus", "tap BetPlus");
		// Two more LineMinus taps go 1 → 20 → 19, and two BetPlus taps go 100 → 200 → 400, so the
		// total bet is 19 × 400 = 7600.
		Assert.Equal("19", Game.Text("lineText"));
		Assert.Equal("400", Game.Text("betText"));
		Assert.Equal("7600", Game.Text("totalBetText"));
		Game.Run("tap BetMinus", "tap BetMinus", "tap BetMinus");
		// Three BetMinus taps go 400 → 200 → 100 → 1000, wrapping to the band's last bet.
		Assert.Equal("1000", Game.Text("betText"));
	}

	// Theme 1 holds the bet in the band of levels 15 to 29 and theme 2 in that of 45 to 59.
	[Theory]
	[InlineData(1, 1, "100 200 400 600 800 1000")]
	[InlineData(44, 2, "800 1000 1500 2000 2500 3000")]
	[InlineData(80, 1, "250 500 750 1000 1500 2000")]
	[InlineData(80, 2, "1500 2000 2500 3000 3500 4000")]
	[InlineData(80, 3, "3500 4000 5000 6000 7000 8000")]
	public void BetCyclesThroughItsLevelBandCappedByTheme(int level, int theme, string bets)
	{
		Game.Start("GameLevelForSlot=" + level);
		Game.Run("tap Theme" + theme);
		string seen = Game.Text("betText");
		for (int i = 0; i < 5; i++)
		{
			Game.Run("tap BetPlus");
			seen += " " + Game.Text("betText");
		}
		Assert.Equal(bets, seen);
		// A sixth tap wraps back to the band's first bet.
		Game.Run("tap BetPlus");
		Assert.Equal(bets.Split(' ')[0], Game.Text("betText"));
	}

	[Fact]
	public void SpinChargesPaysTheLineWithTheWildAndShowsIt()
	{
		Game.Start();
		Game.Run("tap Theme1", "tap SpinBtn");
		// The charge is taken at the tap: 100000 − 20 × 100.
		Assert.Equal(98000, Game.Credits);
		Assert.DoesNotContain(" SpinBtn ", Game.Tappable);
		Game.Run("wait 1.2");
		Reel[] reels = SlotMachine.instance.allReel.Select(r => r.GetComponent<Reel>()).ToArray();
		// After 1.2 seconds the first reel has stopped and the other four still spin.
		Assert.Equal(new[] { false, true, true, true, true }, reels.Select(r => r.objectList.Any(o => o.GetComponent<ReelObject>().isSpin)));
		// The middle line: coin, coin, wild, coin pays four coins, 15 x the bet.
		Game.PlayWith(4.3f, Game.WithRow(1, 0, 0, 9, 0, 5));
		Assert.True(Game.Showing("Line1"));
		Assert.Equal(98000, Game.Credits);
		// The win counts up from 0 toward 1500 while credit stays unchanged; it is paid only once
		// the count ends.
		Assert.InRange(float.Parse(Game.Text("txtTotalWin")), 1, 1499);
		Game.Run("wait 3");
		Assert.Equal("1500", Game.Text("txtTotalWin"));
		Assert.Equal(99500, Game.Credits);
		Assert.Contains(" SpinBtn ", Game.Tappable);
	}

	[Fact]
	public void WonLinesAreShownInTurn()
	{
		Game.Start();
		Game.Run("tap Theme1");
		int[][] rows = Game.WithRow(1, 0, 0, 0, 3, 5);
		rows[0] = new[] { 4, 4, 4, 1, 6 };
		Game.SpinWith(rows, 6);
		// Row 0 and row 1 both win, yet exactly one line shows at a time, and they swap after a
		// second.
		Assert.True(Game.Showing("Line1") != Game.Showing("Line2"));
		bool first = Game.Showing("Line1");
		Game.Run("wait 1");
		Assert.Equal(!first, Game.Showing("Line1"));
		Assert.Equal(first, Game.Showing("Line2"));
	}

	// Only left-to-right runs of three or more, from rows 0 to 2, pay.
	[Theory]
	[InlineData(1, new[] { 0, 0, 0, 9, 9 }, 30 * 100)]
	[InlineData(2, new[] { 0, 0, 1, 0, 0 }, 0)]
	public void LineWinFollowsTheRun(int row, int[] types, int win)
	{
		Game.Start();
		Game.Run("tap Theme1");
		Game.SpinWith(Game.WithRow(row, types));
		Assert.Equal(98000 + win, Game.Credits);
		Assert.Equal(win > 0, Game.Showing("Line" + (row == 1 ? 1 : 3)));
	}

	[Fact]
	public void FourthRowNeverPays()
	{
		Game.Start();
		Game.Run("tap Theme1", "tap SpinBtn");
		// objectList[3] lies outside the rows 0 to 2 that are read, so coins laid there after the
		// reels rest pay nothing.
		Game.PlayWith(4.5f, Game.NoWin);
		foreach (GameObject reel in SlotMachine.instance.allReel.Select(r => r.gameObject))
			reel.GetComponent<Reel>().objectList[3].GetComponent<ReelObject>().objectType = 0;
		Game.Run("wait 4");
		Assert.Equal(98000, Game.Credits);
	}

	// Popups 2 to 5 for wins over 200, 100, 50 and 30 times the bet; none at 30 or less.
	[Theory]
	[InlineData(0, "")]
	[InlineData(4, "Popup4Text")]
	[InlineData(7, "Popup3Text")]
	public void BigWinPopupFollowsTheMultipleOfTheBet(int type, string popup)
	{
		Game.Start();
		Game.Run("tap Theme1");
		Game.SpinWith(Game.WithRow(1, type, type, type, type, type), 5.5f);
		string shown = Game.Run("show");
		foreach (string name in new[] { "Popup2Text", "Popup3Text", "Popup4Text", "Popup5Text" })
			Assert.Equal(name == popup, shown.Contains(name + ":"));
	}

	[Fact]
	public void TwoHundredFoldAndMoreShowsTheLargestPopup()
	{
		Game.Start();
		Game.Run("tap Theme1");
		int[][] rows = Game.WithRow(1, 7, 7, 7, 7, 7);
		// Three type-1 symbols on row 0, added to five type 7 on the middle line, push the total
		// past 200 times the bet.
		rows[0] = new[] { 1, 1, 1, 4, 4 };
		Game.SpinWith(rows, 5.5f);
		Assert.True(Game.Showing("Popup2Text"));
	}

	[Fact]
	public void ShortCreditOpensTheCoinShopAndChargesNothing()
	{
		// 1500 credit is below the 2000 charge, so the coin shop opens, nothing is charged and no
		// reel spins.
		Game.Start("GameMoneyForSlot=1500");
		Game.Run("tap Theme1", "tap SpinBtn");
		Assert.True(Game.Showing("InAppManager"));
		Assert.Equal(1500, Game.Credits);
		Assert.Equal(0, SlotMachine.instance.allReel[0].GetComponent<Reel>().objectList.Count(o => o.GetComponent<ReelObject>().isSpin));
	}

	[Fact]
	public void AutoSpinRunsTheChosenSeriesWithinTheLevelsOptions()
	{
		Game.Start();
		Game.Run("tap Theme1", "tap AutoSpin");
		// At level 1 auto spin offers a series of 5 but not one of 10.
		Assert.Contains(" Auto5 ", Game.Tappable);
		Assert.DoesNotContain(" Auto10 ", Game.Tappable);
		Game.Run("tap Auto5");
		Assert.True(Game.Showing("StopBtn"));
		Game.PlayWith(60, Game.NoWin);
		// The five spins cost 5 × 2000, and with NoWin none of them pays.
		Assert.Equal(100000 - 5 * 2000, Game.Credits);
		Assert.Contains(" SpinBtn ", Game.Tappable);
		Assert.False(Game.Showing("StopBtn"));

		// Credit running short ends the series.
		GLOBAL.totalCredit = 5000;
		Game.Run("tap AutoSpin", "tap Auto5");
		Game.PlayWith(30, Game.NoWin);
		Assert.True(Game.Showing("InAppManager"));
		Assert.False(Game.Showing("StopBtn"));
		Assert.Equal(0, GLOBAL.autoSpin);
	}

	[Fact]
	public void StopEndsTheAutoSpinSeries()
	{
		Game.Start("GameLevelForSlot=75");
		Game.Run("tap Theme3", "tap AutoSpin");
		Assert.Contains(" Auto50 ", Game.Tappable);
		Game.Run("tap Auto50", "wait 1", "tap StopBtn");
		Game.PlayWith(20, Game.NoWin);
		// At level 75, theme 3 opens at bet 3500, and only the spin already running is charged, 20
		// × 3500, after Stop.
		Assert.Equal(100000 - 20 * 3500, Game.Credits);
		Assert.Contains(" SpinBtn ", Game.Tappable);
	}

	[Fact]
	public void FullProgressBarRaisesTheLevelPaysAndMovesTheBet()
	{
		// The bar starts at 0.999 of full, so one spin at bet 100 fills it.
		Game.Start("GameLevelForSlot=14", "CurrentDiamondScale=0.999");
		Game.Run("tap Theme1");
		Assert.Equal("100", Game.Text("betText"));
		Game.SpinWith(Game.NoWin, 7);
		Assert.Equal("Level : 15", Game.Text("txtLevelNumber"));
		// Filling the bar raises the level from 14 to 15 and pays 5000 after the 2000 charge; the
		// new level band moves the bet to 250 and empties the bar.
		Assert.Equal(100000 - 2000 + 5000, GLOBAL.totalCredit);
		Assert.Equal("Congratulation !\n You won \n5000 coins \n now you are on level 15", Game.Text("ProgressText"));
		Assert.Equal("250", Game.Text("betText"));
		Assert.Equal(0, ProgressBar.instance.ProgressBg.transform.localScale.x);
		Game.Run("tap transperentBg");
		Assert.False(Game.Showing("ProgressText"));
	}

	[Fact]
	public void EachChargedSpinFillsTheBar()
	{
		Game.Start();
		Game.Run("tap Theme1", "tap BetPlus");
		Game.SpinWith(Game.NoWin, 6);
		// The bar grows by the bet over 25000, so bet 200 fills 0.008 of it.
		Assert.Equal(200f / (1000 * 25), ProgressBar.instance.ProgressBg.transform.localScale.x, 5);
	}

	[Fact]
	public void SoundSettingIsSavedAndEachScenePlaysItsMusic()
	{
		Game.Start();
		// At level 1, theme 2 is locked, so the main menu music keeps playing.
		Game.Run("tap Theme2", "wait 1");
		Assert.True(SoundManager.instance.mainBG.isPlaying);
		Game.Start("GameLevelForSlot=30");
		Game.Run("tap Theme2", "wait 2");
		// At level 30, theme 2 opens with its own music, gameplaySound[1], in place of the main
		// music.
		Assert.True(SoundManager.instance.gameplaySound[1].isPlaying);
		Assert.False(SoundManager.instance.mainBG.isPlaying);
		Game.Run("tap Sound", "wait 2");
		Assert.False(SoundManager.instance.gameplaySound[1].isPlaying);
		Game.Run("escape", "wait 1");
		// Sound switched off in the game stays off back at theme selection, so the main music does
		// not start there.
		Assert.False(SoundManager.instance.isSoundOn);
		Assert.False(SoundManager.instance.mainBG.isPlaying);
	}

	[Fact]
	public void EscapeInTheGameReturnsToThemeSelection()
	{
		Game.Start();
		Game.Run("tap Theme1", "escape");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains(" Theme1 ", Game.Tappable);
	}

	[Fact]
	public void InstructionsOpenWithTheirMusic()
	{
		Game.Start();
		Game.Run("tap Theme1", "tap Instruction");
		Assert.True(Game.Showing("instructionPanel"));
		Assert.True(SoundManager.instance.instructionBG.isPlaying);
	}

	[Fact]
	public void CreditsLevelSoundProgressAndBonusTimerSurviveARestart()
	{
		Game.Start("GameLevelForSlot=3");
		Game.Run("tap Theme1", "tap Sound");
		Game.SpinWith(Game.NoWin, 7);
		// sysString1 holds the bonus timer's start, and it must read the same after the restart.
		string timerStart = PlayerPrefs.GetString("sysString1");
		Engine.Quit();
		Game.Restart();
		Assert.Equal(timerStart, PlayerPrefs.GetString("sysString1"));
		Game.Run("tap Theme1");
		Assert.Equal(98000, Game.Credits);
		Assert.Equal("Level : 3", Game.Text("txtLevelNumber"));
		Assert.False(SoundManager.instance.isSoundOn);
		// The one spin at bet 100 left the bar at 100 / 25000, and the restart keeps it there.
		Assert.Equal(100f / (1000 * 25), ProgressBar.instance.ProgressBg.transform.localScale.x, 5);
	}
}
