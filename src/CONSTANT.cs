using UnityEngine;

public class CONSTANT {

	/// <summary>
	/// One row per band of 15 levels (MenuController.getFirstIndex); each row rises from that band's
	/// smallest bet to its largest.
	/// </summary>
	public static int[][] betList = {
		new int[]{100,200,400,600,800,1000},
		new int[]{250,500,750,1000,1500,2000},
		new int[]{800,1000,1500,2000,2500,3000},
		new int[]{1500,2000,2500,3000,3500,4000},
		new int[]{2500,3000,4000,4500,5000,6000},
		new int[]{3500,4000,5000,6000,7000,8000}
	};

	public enum OBJECT_TYPE {COIN, MUSHROOM, TORCH, LEAF, SWORD, FRUIT, FLOWER, BELL, ANGEL, KANGRA_PAINTING, DIAMOND, SEVEN, BIKSTHO};

	public static string CURRENT_DIAMOND_SCALE_STRING = "CurrentDiamondScale";
	public static string[] CURRENT_DIAMOND_STRING = {"CurrentDiamondTheme1", "CurrentDiamondTheme2", "CurrentDiamondTheme3"};

	// Coins paid for a full progress bar, per theme.
	public static int[] PROGRESS_PRICES = {5000, 20000, 50000};

	// The level that opens each theme.
	public static int[] THEME_PRICES = {1, 30, 60};
}
