/*
 * Drives the theme selection screen: it tints each theme by whether the player's level unlocks it,
 * opens the game scene for the chosen theme, and shows a countdown for a four-hour bonus window.
 * The window start is kept in PlayerPrefs as DateTime.ToBinary text. Awake records it on the first
 * run and copies it into the working key that the timer coroutine reads.
 */
using UnityEngine;
using System.Collections;
using tk2dRuntime.TileMap;
using System;
public class ThemeManager : MonoBehaviour {


	
	public GameObject[] Themes;
	public tk2dTextMesh txtUnLockThememsg;
	public tk2dTextMesh txtBonusTimerMsg;
	private string stringToDisplay;
	private float hour;
	private float min;
	private float sec;
	private string Reset;
	private string remainingtime;
	private DateTime oldDate;
	void Awake () {
	
		txtBonusTimerMsg.text = " ";
		if( PlayerPrefs.GetInt("StartTimer") !=1)
		{
			PlayerPrefs.SetString("sysString1", System.DateTime.Now.ToBinary().ToString());
			PlayerPrefs.SetInt("StartTimer",1);

		}
		PlayerPrefs.SetString("sysString", PlayerPrefs.GetString("sysString1"));
	
	}
	
	void  OnEnable(){
		Debug.Log("d"+PlayerPrefs.GetString("sysString1"));
		txtUnLockThememsg.gameObject.SetActive(false);
		int unlockedTheme= GetUnlockedTheme();
		// Only the first three entries of Themes are tinted, and locked ones get half alpha.
		for(int i=0;i<3;i++)
		{
			if(i<unlockedTheme)
			{
				Themes[i].GetComponent<SpriteRenderer>().color=new Color(255,255,255);
				
			}
			else
			{
				Themes[i].GetComponent<SpriteRenderer>().color=new Color(255,255,255,0.5f);
			}
		}
		if( PlayerPrefs.GetInt("IsBonusGiven", 0)==1)
		{
			stringToDisplay = "Next Bonus After :\n";
		}
		else
		{
			stringToDisplay = "Bonus Available Till :\n";
		}
		StartCoroutine("takeStringForBonusTimer");
	}
	
	int GetUnlockedTheme()
	{
		// A level below 30 unlocks one theme, below 60 two, and otherwise three. For example,
		// level 45 gives 2, so OnTheme3 shows the unlock message.
		if(GLOBAL.getLevelNumber()<30)
		{
			return 1;
		}
		if(GLOBAL.getLevelNumber()<60)
		{
			return 2;
		}

				return 3;

	}
	public void OnTheme1()
	{
		txtUnLockThememsg.gameObject.SetActive(false);
		GLOBAL.selectedTheme=1;
		DisplayGameScene();
	}
	public void OnTheme2()
	{
		txtUnLockThememsg.gameObject.SetActive(false);
		if( GetUnlockedTheme()<2)
		{
		unlockTheme(2);
		}
		else
		{
			GLOBAL.selectedTheme=2;
			DisplayGameScene();
		}
	}
	public void OnTheme3()
	{
		txtUnLockThememsg.gameObject.SetActive(false);
		if(GetUnlockedTheme()<3)
		{
		unlockTheme(3);
		}
		else
		{
			GLOBAL.selectedTheme=3;
			DisplayGameScene();
		}
	}
	
	void unlockTheme(int themeNo)
	{
	txtUnLockThememsg.gameObject.SetActive(true);
	 // THEME_PRICES is indexed from 0, so theme 2 reads THEME_PRICES[1].
	 txtUnLockThememsg.text = "You Need To Reach At " + CONSTANT.THEME_PRICES[themeNo-1] +" Level To UnLock This Theme " ;
		
	}
	void DisplayGameScene()
	{
		Loader.instance.LoadLevel("GameScene");
	}
	
	IEnumerator takeStringForBonusTimer()
	{
		long temp = Convert.ToInt64(PlayerPrefs.GetString("sysString"));
		
		// Get the time that was stored as this is the time we last ran the game.
		oldDate = DateTime.FromBinary(temp);
		// The window ends four hours after the stored start. Once 1 ms or less remains, the
		// current time becomes the new start, so the next pass counts a fresh four hours.
		DateTime newTime = oldDate.AddHours(4);
		// Find the difference between then and now
		
		TimeSpan remainingTime = newTime.Subtract(System.DateTime.Now);
		if (remainingTime.TotalMilliseconds <= 1)
		{
			PlayerPrefs.SetString("sysString1", System.DateTime.Now.ToBinary().ToString());
			PlayerPrefs.SetString("sysString", PlayerPrefs.GetString("sysString1"));

		}
		
		// The components are not zero-padded, for example 3:5:9.
		txtBonusTimerMsg.text =stringToDisplay+ remainingTime.Hours + ":" + remainingTime.Minutes + ":" + remainingTime.Seconds;
		yield return new WaitForSeconds(1);
		// Restarting by name every second keeps the display ticking. hour, min and sec are set
		// only after the wait, so they lag the shown text by a second.
		StartCoroutine("takeStringForBonusTimer");
		hour = remainingTime.Hours;
		min = remainingTime.Minutes;
		sec = remainingTime.Seconds;
	}
	
	/// <summary>
	/// Runs on both pause and resume because pauseStatus is not read. It saves PlayerPrefs only
	/// while the last recorded hour is below 4.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		remainingtime=hour.ToString()+":"+min.ToString()+":"+sec.ToString();
		Debug.Log("remaining time" + remainingtime);
			if(hour < 4)
			{
			PlayerPrefs.Save();
			Reset = remainingtime;
			}
		
	}



}
