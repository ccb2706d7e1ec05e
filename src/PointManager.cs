// this script gets point's for spins that we have done ...


using UnityEngine;

// i am strgih using their value so i don't need to make any objects of this class
public class PointManager : MonoBehaviour {

	/// <summary>
	/// The rows follow the order of CONSTANT.OBJECT_TYPE and column k pays for k+1 matching
	/// objects, so one or two pay nothing.
	/// </summary>
	public static int[][] objectPoints = {
		// CONSTANT.OBJECT_TYPE 
		new int[]{0,0,5,15,30},   // COIN
		new int[]{0,0,5,15,30},   // MUSHROOM
		new int[]{0,0,5,15,30},   // TORCH
		new int[]{0,0,5,15,30},   // LEAF
		new int[]{0,0,15,30,70},   // SWORD
		new int[]{0,0,15,30,70},   // FRUIT
		new int[]{0,0,15,30,70},   // FLOWER
		new int[]{0,0,50,100,200},  // BELL
		new int[]{0,0,50,100,200},    // ANGEL
		new int[]{0,0,50,100,200},   // KANGRA_PAINTING
		new int[]{0,0,500,2500,6000},  // DIAMOND
		new int[]{0,0,10,10,10},   // SEVEN
		new int[]{0,0,10,10,10}    // BIKSTHO
	};
	
	public static int getPointsForObjets(int totalObjects, CONSTANT.OBJECT_TYPE objectType){
		// totalObjects has to be from 1 to 5, or the index is out of range.
		return objectPoints [(int)objectType] [totalObjects - 1];	
	}
	
	
}
