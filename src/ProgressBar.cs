/*
 * Uses the x scale of ProgressBg as a level-progress fill from 0 to 1. The fill is saved in
 * PlayerPrefs on every change and on disable, and restored in Start. WinningProgress adds a share
 * of the bet after a delay. Once the fill reaches 1, CheckForFilledProgressBar raises the level,
 * pays the theme's prize, resets the fill and shows a congratulation text.
 */
using UnityEngine;
using System.Collections;

public class ProgressBar : MonoBehaviour {
	
	public GameObject ProgressBg,progressAnimation;
	public GameObject ProgressText;
	public GameObject transperentBg;
	public static ProgressBar instance;
	float progress;
	
	void Start () {
		instance = this;
		progressAnimation.SetActive (false);
		setDiamondsAndProgressBar ();
	}
	
	void OnEnable(){
		ProgressText.SetActive (false);
	}

	void OnDisable(){
		PlayerPrefs.SetFloat(CONSTANT.CURRENT_DIAMOND_SCALE_STRING,ProgressBg.transform.localScale.x);
	}
	
	int getCurrentDiamond(){
		// Themes are numbered from 1, hence the -1 index; a missing key is seeded with 1, so the
		// result starts at 0.
		if (!PlayerPrefs.HasKey (CONSTANT.CURRENT_DIAMOND_STRING [GLOBAL.selectedTheme - 1])) {
			PlayerPrefs.SetInt (CONSTANT.CURRENT_DIAMOND_STRING [GLOBAL.selectedTheme - 1], 1);
		}
		return PlayerPrefs.GetInt (CONSTANT.CURRENT_DIAMOND_STRING [GLOBAL.selectedTheme - 1]) - 1;
	}
	
	void setDiamondsAndProgressBar(){
		ProgressBg.transform.localScale = new Vector3 (PlayerPrefs.GetFloat (CONSTANT.CURRENT_DIAMOND_SCALE_STRING,0), 1, 1);

	}
	
	public void WinningProgress(){
		progressAnimation.SetActive (false);
		// Turning it off first makes SetActive(true) a fresh activation even if it was still on.
		progressAnimation.SetActive (true);
		StartCoroutine ("IncreseProgress");
	}

	IEnumerator IncreseProgress(){
		yield return new WaitForSeconds(1.3f);
		float finalBet = CONSTANT.betList [MenuController.Instance.getFirstIndex()] [CONSTANT.betList [MenuController.Instance.getFirstIndex()].Length - 1];
		// Each win adds the bet divided by 25 times the row's largest bet: betting the row maximum
		// adds 0.04, so 25 such wins fill the bar.
		progress = GLOBAL.selectedbet/(finalBet * 25);
		ProgressBg.transform.localScale += new Vector3 (progress, 0, 0);
		if (ProgressBg.transform.localScale.x > 1) {
			ProgressBg.transform.localScale = new Vector3 (1, 1, 0);
		}
		PlayerPrefs.SetFloat(CONSTANT.CURRENT_DIAMOND_SCALE_STRING,ProgressBg.transform.localScale.x);
	}

	bool checkForProgress(){
		if (GLOBAL.selectedTheme == 1) {
			// Theme 1 counts levels 1–29, theme 2 levels 30–59 and theme 3 levels 60–89; any other
			// pairing returns false.
			if(GLOBAL.getLevelNumber() > 0 && GLOBAL.getLevelNumber() < 30){
				return true;
			}
		}
		else if (GLOBAL.selectedTheme == 2) {
			if(GLOBAL.getLevelNumber() >= 30 && GLOBAL.getLevelNumber() < 60){
				return true;
			}
		}
		else if (GLOBAL.selectedTheme == 3) {
			if(GLOBAL.getLevelNumber() >= 60 && GLOBAL.getLevelNumber() < 90){
				return true;
			}
		}
		return false;
	}

	public void HideText(){
		transperentBg.SetActive (false);
		ProgressText.SetActive (false);
	}

	public bool CheckForFilledProgressBar(){
		if (ProgressBg.transform.localScale.x >= 1) {
			int levelNumberLocal = GLOBAL.getLevelNumber();
			Debug.Log ("from player prefs gel level number "+levelNumberLocal);
			levelNumberLocal ++;
			GLOBAL.setLevelNumber(levelNumberLocal);
			GetFilledProgressMoney();
			SlotMachine.instance.displayLevelNumber();
			return true;
		}
		return false;
	}

	void GetFilledProgressMoney(){
		ProgressBg.transform.localScale = new Vector3 (0, 1, 0);
		int increaseMoney = CONSTANT.PROGRESS_PRICES [GLOBAL.selectedTheme - 1];
		GLOBAL.totalCredit += increaseMoney;
		ProgressText.GetComponent<tk2dTextMesh> ().text = "Congratulation !\n You won \n" + increaseMoney + " coins \n now you are on level " + GLOBAL.getLevelNumber();
		GLOBAL.stringToShare = "Now I am on level "+GLOBAL.getLevelNumber()+" in slots";
		ProgressText.SetActive (true);
		// The new level can map to a different bet row, so the bet is reread from it.
		MenuController.Instance.setProperBetIndex ();
		// A zero-delay Invoke defers activating the background rather than doing it inline.
		Invoke ("setTransperentBgActive", 0);
		Debug.Log ("Its here");
	}

	void setTransperentBgActive(){
		transperentBg.SetActive (true);
	}
}
