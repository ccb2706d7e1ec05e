/*
 * Runs an odd-or-even bonus game. Picking a side cycles a random number every 0.2 seconds until
 * WaitForStop sets isStop after 2 seconds, and CheckGeneratedNum then compares its parity with the
 * pick. A loss, or the twelfth win, ends the game through HideOddOrEvenPanel, which credits what
 * was won and hands control back to the slot machine.
 */
using UnityEngine;
using System.Collections;

public class OddOrEven : MonoBehaviour {
	
	public tk2dTextMesh displayNo,bonusText;
	int rndNo,clickedButton;
	bool isStop = false;
	
	int counter=0;
	int bonusMoney =0;

	void Start () {
	
	}

	void OnEnable(){
		counter = 0;
		bonusMoney = 0;
		bonusText.text = ""+bonusMoney;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape) && this.gameObject.activeSelf) {
			HideOddOrEvenPanel ();	
		}
	}

	public void OnOdd(){
		clickedButton = 1;
		isStop = false;
		// Started by name so CheckGeneratedNum can stop the number loop with StopCoroutine using
		// that name.
		StartCoroutine ("GenrateRandNumber");
		StartCoroutine ("WaitForStop");
	}
	
	public void OnEven(){
		clickedButton = 0;
		isStop = false;
		StartCoroutine ("GenrateRandNumber");
		StartCoroutine ("WaitForStop");
	}
	
	IEnumerator GenrateRandNumber(){
		yield return new WaitForSeconds (.2f);
		// Integer Range excludes the upper bound, so values run 0 to 98.
		rndNo = Random.Range (0, 99);
		displayNo.text = rndNo.ToString();
		if (!isStop) {
			StartCoroutine("GenrateRandNumber");
		}
		else 
		{
			yield return new WaitForSeconds (.5f);
			CheckGeneratedNum();
		}
	}
	
	IEnumerator WaitForStop(){
		yield return new WaitForSeconds (2f);
		isStop = true;
	}
	
	void CheckGeneratedNum(){
		StopCoroutine ("GenrateRandNumber");
		// clickedButton is 1 for odd and 0 for even, matching rndNo % 2.
		if ((rndNo % 2) == clickedButton) {
			print ("You win");
			counter ++;
			// After n wins the prize is n*1000 + 1000, so the third win shows 4000; a loss still
			// pays the amount reached so far.
			bonusMoney = counter*1000 + 1000;
			bonusText.text = ""+bonusMoney;
			
			if(counter>=12){
				HideOddOrEvenPanel();
			}
			
		}
		else
		{
			print ("Loose...  Game Over!!!!");
			HideOddOrEvenPanel();
		}
	}
	
	public void HideOddOrEvenPanel(){
		StopAllCoroutines();
		GLOBAL.totalCredit += bonusMoney;
		SlotMachine.instance.txttotalCredits.text = ""+GLOBAL.totalCredit;
		GuiManager.instance.StoreGameMoney();
		this.gameObject.SetActive (false);
		SlotMachine.instance.IsGameSceneactive = true;
		SlotMachine.instance.PrformSpinOverActions();
	}
}
