/*
 * Holds the slot screen's line and bet selection in GLOBAL fields, shows it, and drives the
 * auto-spin menu. A bet comes from CONSTANT.betList: getFirstIndex picks the row from the player's
 * level band and theme, and GLOBAL.selectedbetIndex picks the column. The bet buttons step the
 * column, wrapping at either end, but only onto values inside the getMinBetValue–getMaxBetValue
 * range for the level. Every change ends in DisplayBet, and the auto-spin buttons store a spin
 * count and start a spin, with options unlocked by level.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuController : MonoBehaviour {
	
	public tk2dTextMesh lineText, betText, totalBetText;
	
	/// <summary>
	/// Set by whichever instance wakes last; other scripts reach it through Instance.
	/// </summary>
	static MenuController insance;
	
	public static MenuController Instance {
		get { 
			return insance; 
		}
	}
	
	void Awake()
	{
		insance = this;
	}
	
	public GameObject AutoSpinMenu;
	public List<GameObject> menuButtons;
	public GameObject StopBtn;
	public List<GameObject> autoSpinOptions;
	
	
	void Start () {
		GLOBAL.selectedbet = CONSTANT.betList [getFirstIndex()] [GLOBAL.selectedbetIndex];
		// Every scene start resets to the full 20 lines, while the bet index carries over from
		// GLOBAL.
		GLOBAL.selectedLine = 20;
		DisplayBet ();
		SoundManager.instance.PlayGamePlaySound();
		
	}
	
	#region onClickEvents
	/// <summary>
	/// Lines cycle 1 through 20: increasing from 20 wraps to 1, and decreasing from 1 wraps to 20.
	/// </summary>
	public void OnLineIncrease(){
		SoundManager.instance.PlayButtonClickSound();
		if (GLOBAL.selectedLine < 20) {
			GLOBAL.selectedLine ++;
		}
		else 
			GLOBAL.selectedLine = 1;
		DisplayBet ();
	}
	
	public void OnLineDecrease(){
		SoundManager.instance.PlayButtonClickSound();
		if (GLOBAL.selectedLine > 1) {
			GLOBAL.selectedLine --;
		}
		else 
			GLOBAL.selectedLine = 20;
		DisplayBet ();
	}
	
	public void OnBetIncrease(){
		SoundManager.instance.PlayButtonClickSound();
		// The column bound is the length of this level's row.
		if (GLOBAL.selectedbetIndex < CONSTANT.betList[getFirstIndex()].Length - 1) {
			// The next bet is taken only if it lies inside the level's min–max range; otherwise
			// the index stays and the button changes nothing.
			if(CONSTANT.betList[getFirstIndex()][GLOBAL.selectedbetIndex + 1] >= getMinBetValue() && CONSTANT.betList[getFirstIndex()][GLOBAL.selectedbetIndex + 1] <= getMaxBetValue())
				GLOBAL.selectedbetIndex ++;
			
		}
		else { 
			if(CONSTANT.betList[getFirstIndex()][0] >= getMinBetValue() && CONSTANT.betList[getFirstIndex()][0] <= getMaxBetValue())
				GLOBAL.selectedbetIndex = 0;
		}
		GLOBAL.selectedbet = CONSTANT.betList[getFirstIndex()][GLOBAL.selectedbetIndex];
		DisplayBet ();
	}
	
	public void OnBetDecrease(){
		SoundManager.instance.PlayButtonClickSound();
		if (GLOBAL.selectedbetIndex > 0) {
			if(CONSTANT.betList[getFirstIndex()][GLOBAL.selectedbetIndex - 1] >= getMinBetValue() && CONSTANT.betList[getFirstIndex()][GLOBAL.selectedbetIndex - 1] <= getMaxBetValue())
				GLOBAL.selectedbetIndex --;
		}
		else {
			// At index 0 the decrease wraps to the row's last entry, again only if that value is
			// within range.
			if(CONSTANT.betList[getFirstIndex()][CONSTANT.betList[getFirstIndex()].Length - 1] >= getMinBetValue() && CONSTANT.betList[getFirstIndex()][CONSTANT.betList[getFirstIndex()].Length - 1] <= getMaxBetValue())
				GLOBAL.selectedbetIndex =  CONSTANT.betList[getFirstIndex()].Length - 1;
		}
		GLOBAL.selectedbet = CONSTANT.betList[getFirstIndex()][GLOBAL.selectedbetIndex];
		DisplayBet ();
	}
	
	void DisplayBet(){
		lineText.text = "" + GLOBAL.selectedLine;
		betText.text = "" + GLOBAL.selectedbet;
		// Total bet is bet times lines, e.g. 250 on 20 lines shows 5000.
		totalBetText.text = "" + (GLOBAL.selectedbet * GLOBAL.selectedLine);
	}
	#endregion
	
	#region AutoSpinControll
	
	public void OnAutoSpin( )
	{
		SoundManager.instance.PlayButtonClickSound();
		if (AutoSpinMenu.activeSelf) {
			AutoSpinMenu.SetActive (false);
		} else {
			AutoSpinMenu.SetActive (true);
			setButtonsAccordingly();
		}
	}
	#endregion
	
	
	public void onAutoSpin5(){
		GLOBAL.autoSpin = 5;
		startAutoSpin ();
	}
	
	public void onAutoSpin10(){
		GLOBAL.autoSpin = 10;
		startAutoSpin ();
	}
	
	public void onAutoSpin20(){
		GLOBAL.autoSpin = 20;
		startAutoSpin ();
	}
	
	public void onAutoSpin30(){
		GLOBAL.autoSpin = 30;
		startAutoSpin ();
	}
	
	public void onAutoSpin50(){
		GLOBAL.autoSpin = 50;
		startAutoSpin ();
	}
	
	/// <summary>
	/// The calling button has already set GLOBAL.autoSpin before the first spin starts here.
	/// </summary>
	void startAutoSpin(){
		AutoSpinMenu.SetActive (false);
		StopBtn.SetActive (true);
		SlotMachine.instance.SpinSlotMachine ();
	}
	
	void setButtonsAccordingly(){
		int index = 0;
		int levelNumber = GLOBAL.getLevelNumber();
		// Maps the level to how many auto-spin options are usable: index n enables the first n+1
		// entries, e.g. level 50 gives index 2 and three enabled options. autoSpinOptions needs at
		// least five entries.
		if (levelNumber <= 14) {
			index = 0;
		}
		else if (levelNumber <= 29) {
			index = 1;
		}
		else if(levelNumber <= 44) {
			index = 1;
		}
		else if(levelNumber <= 59) {
			index = 2;
		}
		else if(levelNumber <= 74) {
			index = 3;
		}
		else  {
			index = 4;
		}
		
		for (int i =0 ; i<5; i++) {
			if(i <= index){
				autoSpinOptions[i].GetComponent<Collider>().enabled = true;
				// Enabled options are drawn opaque; disabled ones get 0.6 alpha and a disabled
				// collider, so clicks can't reach them.
				autoSpinOptions[i].GetComponent<SpriteRenderer>().color = new Color(255,255,255,1);
			}
			else {
				autoSpinOptions[i].GetComponent<Collider>().enabled = false;
				autoSpinOptions[i].GetComponent<SpriteRenderer>().color = new Color(255,255,255,0.6f);
			}
		}
	}
	
	int getMaxBetValue(){
		int maxValue = 0;
		int levelNumber = GLOBAL.getLevelNumber();
		// Levels come in bands of 15 up to 89; a level outside 0–89 leaves the limit at 0.
		if (levelNumber >= 0 && levelNumber <= 14) {
			maxValue = 1000;
		}
		else if (levelNumber >= 15 && levelNumber <= 29) {
			maxValue = 2000;
		}
		else if (levelNumber >= 30 && levelNumber <= 44) {
			maxValue = 3000;
		}
		else if (levelNumber >= 45 && levelNumber <= 59) {
			maxValue = 4000;
		}
		else if (levelNumber >= 60 && levelNumber <= 74) {
			maxValue = 6000;
		}
		else if (levelNumber >= 75 && levelNumber <= 89) {
			maxValue = 8000;
		}
		
		// Themes 1 and 2 cap the limit, e.g. theme 2 at level 65 gets 4000 instead of 6000.
		if (GLOBAL.selectedTheme == 1 && maxValue > 2000) 
			maxValue = 2000;
		if (GLOBAL.selectedTheme == 2 && maxValue > 4000)
			maxValue = 4000;
		
		return maxValue;
	}
	
	int getMinBetValue(){
		int minValue = 0;
		int levelNumber = GLOBAL.getLevelNumber();
		if (levelNumber >= 0 && levelNumber <= 14) {
			minValue = 100;
		}
		else if (levelNumber >= 15 && levelNumber <= 29) {
			minValue = 250;
		}
		else if (levelNumber >= 30 && levelNumber <= 44) {
			minValue = 800;
		}
		else if (levelNumber >= 45 && levelNumber <= 59) {
			minValue = 1500;
		}
		else if (levelNumber >= 60 && levelNumber <= 74) {
			minValue = 2500;
		}
		else if (levelNumber >= 75 && levelNumber <= 89) {
			minValue = 3500;
		}
		
		// Same caps for the minimum: theme 2 at level 65 gets 1500 rather than 2500.
		if (GLOBAL.selectedTheme == 1 && minValue > 250)
			minValue = 250;
		if (GLOBAL.selectedTheme == 2 && minValue > 1500)
			minValue = 1500;
		
		return minValue;
	}
	
	public int getFirstIndex(){
		int levelNumber = GLOBAL.getLevelNumber();
		int index = 0;
		if (levelNumber >= 0 && levelNumber <= 14) {
			index = 0;
		}
		else if (levelNumber >= 15 && levelNumber <= 29) {
			index = 1;
		}
		else if (levelNumber >= 30 && levelNumber <= 44) {
			index = 2;
		}
		else if (levelNumber >= 45 && levelNumber <= 59) {
			index = 3;
		}
		else if (levelNumber >= 60 && levelNumber <= 74) {
			index = 4;
		}
		else if (levelNumber >= 75 && levelNumber <= 89) {
			index = 5;
		}
		
		// The row is capped at 1 for theme 1 and at 3 for theme 2, matching the caps on the min
		// and max bet limits.
		if (GLOBAL.selectedTheme == 1 && index > 1) 
			index = 1;
		if (GLOBAL.selectedTheme == 2 && index > 3) 
			index = 3;
		
		return index;
	}
	
	public void setProperBetIndex(){
		// Keeps the stored column and rereads it from the row for the current level, so a level
		// change can move the bet to a new value.
		GLOBAL.selectedbet = CONSTANT.betList [getFirstIndex ()] [GLOBAL.selectedbetIndex];
		DisplayBet ();
	}
}
