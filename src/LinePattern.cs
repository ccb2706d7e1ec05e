using UnityEngine;

/// <summary>
/// The 20 paylines: for each reel from left to right, the row (0 to 2) the line passes through.
/// </summary>
public class LinePattern {

	public static int[][] allLinePattern = {
		new int[]{1,1,1,1,1},
		new int[]{0,0,0,0,0},
		new int[]{2,2,2,2,2},
		new int[]{0,1,2,1,0},
		new int[]{2,1,0,1,2},
		new int[]{0,0,1,2,2},
		new int[]{2,2,1,0,0},
		new int[]{1,0,0,0,1},
		new int[]{1,2,2,2,1},
		new int[]{0,1,1,1,0},
		new int[]{2,1,1,1,2},
		new int[]{1,0,1,2,1},
		new int[]{1,2,1,0,1},
		new int[]{0,1,0,1,0},
		new int[]{2,1,2,1,2},
		new int[]{1,1,0,1,1},
		new int[]{1,1,2,1,1},
		new int[]{0,2,0,2,0},
		new int[]{2,0,2,0,2},
		new int[]{1,0,2,0,1}
	};
}
