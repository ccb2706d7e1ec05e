/*
 * Shows a single persistent message popup: the first instance survives scene loads and later
 * copies destroy themselves. In scene 1, showing it sets SlotMachine's IsGameSceneactive to false,
 * and hiding it, also via Escape, sets it back to true.
 */
using UnityEngine;

public class MessagePopupScript : MonoBehaviour {
	
	public tk2dTextMesh MessageBox;
	private static MessagePopupScript instance;
	
	public static MessagePopupScript Instance
	{
		get { return instance; }
	}
	
	void Awake()
	{
		if( instance!= null )
		{
			Destroy( this.gameObject );
			return;
		}

		instance = this;
		DontDestroyOnLoad (this.gameObject);
	}
	
	void Start () {
		// Starts hidden until DisplayPopupWithMessage activates it.
		this.gameObject.SetActive (false);
	}
	
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape) && this.gameObject.activeSelf && Application.loadedLevel == 1 ) {
			print ("MessagePopup Update");
			HidePopup ();
		}
	}
	
	public void DisplayPopupWithMessage (string msg){
		if (Application.loadedLevel == 1) {
			SlotMachine.instance.IsGameSceneactive = false;	
		}
		
		this.gameObject.SetActive (true);
		MessageBox.text = msg;
	}
	
	void HidePopup(){
		this.gameObject.SetActive (false);
		if (Application.loadedLevel == 1) {
			SlotMachine.instance.IsGameSceneactive = true;
		}
	}
}
