using UnityEngine;
using System.Collections;

public class GuiManager : MonoBehaviour {

	public static GuiManager instance;
	public GameObject totalWinPopup;
	public tk2dTextMesh totalWinText;

	// A new player's opening balance.
	const int OPENING_CREDIT = 100000;

	void Awake () {
		instance = this;
		GLOBAL.totalCredit = PlayerPrefs.HasKey ("GameMoneyForSlot") ? PlayerPrefs.GetInt ("GameMoneyForSlot") : OPENING_CREDIT;
	}

	public void StoreGameMoney () {
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Shows a bonus round's win, then closes the popup and finishes the spin that opened the round.
	/// </summary>
	public void DisplayTotalWinPopup (int winMoney) {
		totalWinText.text = "Total Win\n" + winMoney;
		totalWinPopup.SetActive (true);
		StartCoroutine (HideTotalWinPopup ());
	}

	IEnumerator HideTotalWinPopup () {
		yield return new WaitForSeconds (2f);
		totalWinPopup.SetActive (false);
		SlotMachine.instance.IsGameSceneactive = true;
		SlotMachine.instance.PrformSpinOverActions ();
	}

	public void OnBack () {
		Loader.instance.LoadLevel ("MainScene");
	}
}
