/*
 * Checks the bonus rounds that themes 1, 2 and 3 open (pick the card, higher or lower, odd or
 * even) and the free spins. Each round is opened by laying BonusWithCoins into the reels through
 * Game.SpinWith, then tapping through the round. A test therefore sees the round's pay first and
 * the middle line's coin win added some seconds after it. Credit sums start at 100000, less the
 * opening spin's charge of 20 lines times the bet that the level and theme give.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
	// Three type-11 symbols open the theme's round; the middle line pays three coins (5 x bet).
	static readonly int[][] BonusWithCoins = { new[] { 11, 5, 11, 5, 11 }, new[] { 0, 0, 0, 6, 2 }, Game.NoWin[2] };

	/// <summary>
	/// The level in prefs must unlock the theme, and it fixes the bet that the credit sums depend
	/// on; the 9 seconds let the reels stop and the round appear.
	/// </summary>
	static void OpenRound(string prefs, int theme)
	{
		Game.Start(prefs);
		Game.Run("tap Theme" + theme);
		Game.SpinWith(BonusWithCoins, 9);
	}

	static int PickACard()
	{
		Game.Run("tap Card3", "wait 1");
		// The card's sprite name carries its face number after the first four characters. Face 1
		// pays 15 times the bet and any other face pays its number times the bet, so face 7 at bet
		// 100 shows 700.
		int face = int.Parse(Game.Find("Card3").GetComponent<SpriteRenderer>().sprite.name.Substring(4));
		Assert.Equal((face == 1 ? 15 : face) * GLOBAL.selectedbet, int.Parse(Game.Text("BonusText")));
		return face;
	}

	[Fact]
	public void PickTheCardPaysItsFaceThenTheLineWinsAndSpinComesBack()
	{
		OpenRound("GameLevelForSlot=1", 1);
		Assert.True(Game.Showing("PickTheCard"));
		Assert.True(SoundManager.instance.bonusSceneBG[0].isPlaying);
		PickACard();
		int bonus = int.Parse(Game.Text("BonusText"));
		Game.Run("wait 2");
		Assert.False(Game.Showing("PickTheCard"));
		Assert.Equal("Total Win\n" + bonus, Game.Text("TotalWinText"));
		// 98000 is 100000 less 20 lines × 100; the card's pay is added first, and the coin line's
		// 5 × 100 = 500 follows later.
		Assert.Equal(98000 + bonus, Game.Credits);
		Game.Run("wait 5");
		Assert.Equal(98000 + bonus + 500, Game.Credits);
		Assert.Contains(" SpinBtn ", Game.Tappable);
	}

	[Fact]
	public void FirstCardFacePaysFifteenTimesTheBetAndTheOthersTheirNumber()
	{
		bool first = false, other = false;
		// Rounds repeat, at most 40 times, until both a first face and another face have been
		// drawn; the fixed seed from Game.Restart makes the draws repeat between runs.
		for (int round = 0; round < 40 && !(first && other); round++)
		{
			if (round == 0) OpenRound("GameLevelForSlot=1", 1);
			else Game.SpinWith(BonusWithCoins, 9);
			if (PickACard() == 1) first = true; else other = true;
			Game.Run("wait 8");
		}
		Assert.True(first && other);
	}

	static tk2dTextMesh MiddleNumber()
	{
		Transform panel = Game.Find("SpinIt").transform;
		// Among the SpinIt panel's children, the text meshes with one-letter names are the number
		// fields; sorted by x, the second is the middle one, the number to beat.
		return Enumerable.Range(0, panel.childCount).Select(panel.GetChild).Select(t => t.GetComponent<tk2dTextMesh>())
			.Where(t => t != null && t.name.Length == 1).OrderBy(t => t.transform.position.x).ElementAt(1);
	}

	// With the number to beat at 0, Higher always wins and Lower always misses.
	static void Guess(string button)
	{
		MiddleNumber().text = "0";
		Game.Run("tap " + button, "wait 3.5");
	}

	[Fact]
	public void HigherOrLowerPaysTheRungReachedWhenEscapeEndsIt()
	{
		OpenRound("GameLevelForSlot=30", 2);
		Game.Run("wait 1");
		Guess("Higher");
		// One right guess reaches rung 1, worth 1000; reached rungs are drawn at full alpha and
		// the others at 0.3.
		Assert.Equal("1000", Game.Text("BonusText"));
		Assert.Equal(1f, Game.Find("Rung1").GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(0.3f, Game.Find("Rung2").GetComponent<SpriteRenderer>().color.a);
		Game.Run("escape");
		Assert.False(Game.Showing("SpinIt"));
		Assert.Equal("Total Win\n1000", Game.Text("TotalWinText"));
		Assert.Equal(1, Application.loadedLevel);
		Game.Run("wait 5");
		// At level 30, theme 2 starts at bet 800: 16000 is charged for the spin, then the rung's
		// 1000 is paid, then the coin line's 5 × 800.
		Assert.Equal(100000 - 20 * 800 + 1000 + 5 * 800, Game.Credits);
		Assert.Contains(" SpinBtn ", Game.Tappable);
	}

	[Fact]
	public void HigherOrLowerMissPaysTheLastRungAndTheTwelfthWinTheTop()
	{
		OpenRound("GameLevelForSlot=30", 2);
		Game.Run("wait 1");
		Guess("Higher");
		Guess("Higher");
		Guess("Lower");
		Assert.True(Game.Showing("SpinIt"));
		Game.Run("wait 2");
		Assert.False(Game.Showing("SpinIt"));
		// Two rungs were reached before the miss, so 2000 is paid.
		Assert.Equal(100000 - 20 * 800 + 2000, GLOBAL.totalCredit);

		Game.Run("wait 6");
		Game.SpinWith(BonusWithCoins, 10);
		// A new round starts with rung 1 dimmed again.
		Assert.Equal(0.3f, Game.Find("Rung1").GetComponent<SpriteRenderer>().color.a);
		for (int i = 0; i < 11; i++) Guess("Higher");
		// Eleven right guesses read 40000; the twelfth ends the round at the top rung and pays
		// 50000.
		Assert.Equal("40000", Game.Text("BonusText"));
		Guess("Higher");
		Assert.False(Game.Showing("SpinIt"));
		Assert.Equal("Total Win\n50000", Game.Text("TotalWinText"));
	}

	[Fact]
	public void OddOrEvenPaysMoreForEachRightGuessUntilAMiss()
	{
		OpenRound("GameLevelForSlot=60", 3);
		Assert.True(Game.Showing("OddOrEven"));
		tk2dTextMesh number = Game.Find("displayNo").GetComponent<tk2dTextMesh>();
		// A draw that gives right guesses before the miss.
		UnityEngine.Random.InitState(1);
		int wins = 0;
		while (Game.Showing("OddOrEven"))
		{
			Game.Run("tap Odd", "wait 3");
			bool odd = int.Parse(number.text) % 2 == 1;
			Assert.Equal(odd, Game.Showing("OddOrEven"));
			// Each right guess raises the bonus by 1000 on top of 1000, so it reads 2000 after the
			// first and 3000 after the second.
			if (odd) Assert.Equal((++wins + 1) * 1000, int.Parse(Game.Text("BonusText")));
		}
		Assert.True(wins > 0);
		Game.Run("wait 3");
		int bonus = (wins + 1) * 1000;
		// At level 60, theme 3 starts at bet 2500: 20 × 2500 = 50000 is charged, then the bonus is
		// paid, then 5 × 2500 = 12500 for the coins.
		Assert.Equal(100000 - 50000 + bonus + 12500, Game.Credits);
		Assert.Contains(" SpinBtn ", Game.Tappable);
	}

	[Fact]
	public void FreeSpinsRunUnchargedAndTheirBankIsPaidOnceAtTheEnd()
	{
		Game.Start();
		Game.Run("tap Theme1", "tap SpinBtn");
		// Three type-10 symbols on row 0 start the free spins, and every later spin lays five
		// coins on the middle line.
		int[][] trigger = Game.WithRow(0, 10, 5, 10, 5, 10);
		int[][] coins = Game.WithRow(1, 0, 0, 0, 0, 0);
		Game.PlayWith(30, trigger, coins);
		Assert.StartsWith("Enjoy ", Game.Text("txtFreeSpin"));
		// Free spins charge nothing and their wins are held back, so credit stays at 98000 while
		// they run.
		Assert.Equal(98000, Game.Credits);
		Game.PlayWith(30, coins);
		Assert.Equal("Congratulation You Won \n15000 Chips In Free Spin", Game.Text("freeSpinMoneyWon"));
		// The banked 15000 is added once when the free spins end: 98000 + 15000 = 113000.
		Assert.Equal(113000, Game.Credits);
		Game.Run("tap Continue", "wait 5");
		Assert.False(Game.Showing("freeSpinMoneyWon"));
		// Continue only closes the message; it adds nothing more.
		Assert.Equal(113000, Game.Credits);
		Assert.Contains(" SpinBtn ", Game.Tappable);
	}
}
