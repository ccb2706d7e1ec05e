/*
 * Positions its object once at startup, either against a screen corner or beside targetObject,
 * using its box collider's size as the object's size. Start reads that size from a BoxCollider2D
 * or BoxCollider and makes it a trigger. It then caches the object's screen-space depth and
 * dispatches on objectPosition. Corner placements map a screen corner back to world space at that
 * depth and shift inward by half the size. Side placements wait one second, then put the object
 * edge to edge with the target's collider.
 */
using UnityEngine;

public class PlaceObject : MonoBehaviour {

	/// <summary>
	/// Screen-space position from WorldToScreenPoint; only its z, the distance from the camera, is
	/// reused when mapping corners back to world space.
	/// </summary>
	Vector3 position;
	float screenWidth, screenHeight;
	float colliderXSize, colliderYSize;
	public GameObject targetObject;      // some times are required;
	Vector3 targetPosition;
	/// <summary>
	/// BELOW_SIDE has no branch in Start and ends in the "specify position" log like an unknown
	/// value.
	/// </summary>
	public enum OBJECT_POSITION {BOTTOM_LEFT = 1, BOTTOM_RIGHT, TOP_LEFT, TOP_RIGHT, RIGHT_SIDE, LEFT_SIDE, BELOW_SIDE, ABOVE_SIDE};
	public OBJECT_POSITION objectPosition = OBJECT_POSITION.BOTTOM_LEFT;
	
	void Start () {
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		
		#region getSize
		if (GetComponent<BoxCollider2D> () != null) {
			colliderXSize = GetComponent<BoxCollider2D> ().size.x;
			colliderYSize = GetComponent<BoxCollider2D> ().size.y;
			GetComponent<BoxCollider2D>().isTrigger = true;
		}
		else if (GetComponent<BoxCollider>() != null) {
			colliderXSize = GetComponent<BoxCollider>().size.x;
			colliderYSize = GetComponent<BoxCollider>().size.y;
			GetComponent<BoxCollider>().isTrigger = true;
		}
		else {
			// Without a collider there is no size to offset by, so nothing is placed.
			Debug.Log ("no collider attached in "+transform.name);
			return;
		}
		#endregion
		position = Camera.main.WorldToScreenPoint(transform.position);   // caching it's position

		if (objectPosition == OBJECT_POSITION.BOTTOM_LEFT) {
			placeAtBottomLeft();
		}
		else if (objectPosition == OBJECT_POSITION.BOTTOM_RIGHT) {
			placeAtBottomRight();
		}
		else if (objectPosition == OBJECT_POSITION.TOP_LEFT) {
			placeAtTopLeft();
		}
		else if (objectPosition == OBJECT_POSITION.TOP_RIGHT) {
			placeAtTopRight();
		}
		else if (objectPosition == OBJECT_POSITION.RIGHT_SIDE) {
			placeAtRightSide();
		}
		else if (objectPosition == OBJECT_POSITION.ABOVE_SIDE) {
			placeAtAboveSide();
		}
		else if (objectPosition == OBJECT_POSITION.LEFT_SIDE) {
			placeAtLeftSide();
		}
		else {
			Debug.Log ("specify position for "+transform.name);
		}
	}
	
	void placeAtTopLeft(){
		// Screen y grows upward, so screenHeight is the top edge; the object then moves right and
		// down by half its size to sit inside the corner.
		transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (0,screenHeight,position.z));
		transform.position =  new Vector3(transform.position.x + (colliderXSize / 2), transform.position.y - (colliderYSize / 2), transform.position.z);
	}
	
	void placeAtTopRight(){
		transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (screenWidth,screenHeight,position.z));
		transform.position = new Vector3 (transform.position.x - (colliderXSize / 2), transform.position.y- (colliderYSize / 2), transform.position.z);
	}

	void placeAtBottomLeft(){
		transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (0, 0, position.z));
		// Example: with a 2×1 collider the centre ends 1 unit right of and 0.5 up from the
		// bottom-left corner, so both edges touch the screen border.
		transform.position = new Vector3 (transform.position.x + (colliderXSize / 2), transform.position.y + (colliderYSize / 2), transform.position.z);
	}

	void placeAtBottomRight(){
		transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (screenWidth, 0, position.z));
		transform.position = new Vector3 (transform.position.x - (colliderXSize / 2), transform.position.y + (colliderYSize / 2), transform.position.z);
	}

	void placeAtRightSide(){
		if (targetObject != null) {
			// Invoked by name after one second, so the target's position is read then, after any
			// placement it gets in its own Start.
			Invoke ("placeAtRightSide_Late", 1);
		}
		else {
			Debug.Log ("specify target object for "+transform.name);
		}
	}
	
	void placeAtRightSide_Late() {
		// The sizes stay 0 if the target has no box collider, so this object's edge then meets the
		// target's centre.
		float targetSizeX = 0;
		float targetSizeY = 0;
		if (targetObject.GetComponent<BoxCollider2D>() != null) {
			targetSizeX = targetObject.GetComponent<BoxCollider2D>().size.x;
			targetSizeY = targetObject.GetComponent<BoxCollider2D>().size.y;
		}
		else if (targetObject.GetComponent<BoxCollider>() != null) {
			targetSizeX = targetObject.GetComponent<BoxCollider>().size.x;
			targetSizeY = targetObject.GetComponent<BoxCollider>().size.y;
		}
		else {
			Debug.Log ("target object of "+transform.name+"Dont have collider");
		}

		// Example: a target at x 3 with width 2 and an own width of 1 give x = 3 + 1 + 0.5 = 4.5;
		// y matches the target and z is set to 0 rather than kept.
		targetPosition = new Vector3 (targetObject.transform.position.x + (targetSizeX / 2) + (colliderXSize / 2) , targetObject.transform.position.y, 0);
		transform.position = targetPosition;
	}

	void placeAtLeftSide(){
		if (targetObject != null) {
			Invoke ("placeAtLeftSide_Late", 1);
		}
		else {
			Debug.Log ("specify target object for "+transform.name);
		}
	}
	
	void placeAtLeftSide_Late() {
		float targetSizeX = 0;
		float targetSizeY = 0;
		if (targetObject.GetComponent<BoxCollider2D>() != null) {
			targetSizeX = targetObject.GetComponent<BoxCollider2D>().size.x;
			targetSizeY = targetObject.GetComponent<BoxCollider2D>().size.y;
		}
		else if (targetObject.GetComponent<BoxCollider>() != null) {
			targetSizeX = targetObject.GetComponent<BoxCollider>().size.x;
			targetSizeY = targetObject.GetComponent<BoxCollider>().size.y;
		}
		else {
			Debug.Log ("target object of "+transform.name+"Dont have collider");
		}
		
		// Mirror of the right-side case: subtracting both half widths puts this object's right
		// edge on the target's left edge.
		targetPosition = new Vector3 (targetObject.transform.position.x - (targetSizeX / 2) - (colliderXSize / 2) , targetObject.transform.position.y, 0);
		transform.position = targetPosition;
	}
	
	void placeAtAboveSide(){
		if (targetObject != null) {
			Invoke ("placeAtAboveSide_Late", 1);
		}
		else {
			Debug.Log ("specify target object for "+transform.name);
		}
	}
	
	void placeAtAboveSide_Late() {
		float targetSizeX = 0;
		float targetSizeY = 0;
		if (targetObject.GetComponent<BoxCollider2D>() != null) {
			targetSizeX = targetObject.GetComponent<BoxCollider2D>().size.x;
			targetSizeY = targetObject.GetComponent<BoxCollider2D>().size.y;
		}
		else if (targetObject.GetComponent<BoxCollider>() != null) {
			targetSizeX = targetObject.GetComponent<BoxCollider>().size.x;
			targetSizeY = targetObject.GetComponent<BoxCollider>().size.y;
		}
		else {
			Debug.Log ("target object of "+transform.name+"Dont have collider");
		}
		
		// Vertical counterpart: x matches the target and y rises by half of each height, so this
		// object's bottom edge meets the target's top.
		targetPosition = new Vector3 (targetObject.transform.position.x , targetObject.transform.position.y + (targetSizeY / 2) + (colliderYSize / 2), 0);
		transform.position = targetPosition;
	}

}
