/*
 * Runs a pick-a-card bonus panel. While no card is chosen, a left-click release is raycast into
 * the 3D scene, and a hit on a "Card"-tagged collider starts FlipCard. FlipCard shrinks the card
 * to zero width, swaps in a random face sprite and grows it back, then shows the award and after
 * two seconds calls HidePickTheCardPanel. That method credits the award, restores the card back
 * and closes the panel, and OnEnable resets the state for the next showing.
 */
using UnityEngine;
using System.Collections;

public class CardTouchListener : MonoBehaviour {
	
	public Sprite[] allCards;
	public tk2dTextMesh bonusText;
	public Sprite CardSprite;
	/// <summary>
	/// Once true, clicks are ignored until OnEnable clears it, so only one card can be picked per
	/// showing.
	/// </summary>
	bool isSelected =false;
	int bonusMoney = 0;
	GameObject selectedCard;
	int rndNo;

	void OnEnable(){
		isSelected = false;
		bonusMoney = 0;
		bonusText.text =""+bonusMoney;
		selectedCard = null;
	}
	
	// Update is called once per frame
	void Update () {
		if (!isSelected) {
			detechTouch ();
		}
		if (Input.GetKeyDown (KeyCode.Escape) && this.gameObject.activeSelf) {
			HidePickTheCardPanel ();	
		}
	}
	
	void  detechTouch (){
		if (Input.GetMouseButtonUp (0)) {
			Ray ray =  Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray,out hit)) {
				if (hit.collider.tag.Equals("Card")) {
					SoundManager.instance.PlayFlipCardSound();
					rndNo = Random.Range(0,allCards.Length);
					StartCoroutine(FlipCard(hit.transform,new Vector3(0,1,1)));
					selectedCard = hit.collider.gameObject;
					isSelected = true;
				}
			}
		}
		
		if (Input.GetKeyDown (KeyCode.Escape) && this.gameObject.activeSelf) {
			HidePickTheCardPanel ();	
		}
	}
	
	IEnumerator FlipCard(Transform targetTransform,Vector3 toScale){
		float myTime = .3f;
		float  i = 0;
		float rate = 1/myTime;
		Vector3 fromScale = targetTransform.localScale;
		while (i < 1) {
			i += Time.deltaTime * rate;
			targetTransform.localScale = Vector3.Lerp(fromScale,toScale,i);
			yield return 0;
		}
		
		// A target width of zero marks the first half of the flip; the second half, back to full
		// scale, is the one that pays.
		if (toScale.x == 0) {
			targetTransform.GetComponent<SpriteRenderer>().sprite = allCards[rndNo];
			StartCoroutine(FlipCard(targetTransform,new Vector3(1,1,1)));
		}
		else {
			// Face index 0 pays 15 times the bet and any other index i pays (i+1) times; with a
			// bet of 100, index 3 gives 400.
			bonusMoney = rndNo != 0 ? (rndNo+1)* GLOBAL.selectedbet : 15 * GLOBAL.selectedbet;
			bonusText.text = ""+ bonusMoney;
			yield return new WaitForSeconds(2);
			HidePickTheCardPanel();
		}
	}
	
	public void HidePickTheCardPanel(){
		// Stopping coroutines first keeps a pending award step from running after the panel
		// closes; pressing Escape before a pick credits 0.
		StopAllCoroutines ();
		GLOBAL.totalCredit += bonusMoney;
		SlotMachine.instance.txttotalCredits.text = ""+GLOBAL.totalCredit;
		GuiManager.instance.StoreGameMoney();
		if (selectedCard != null) {
			selectedCard.GetComponent<SpriteRenderer>().sprite = CardSprite;
		}
		this.gameObject.SetActive (false);
		GuiManager.instance.DisplayTotalWinPopup (bonusMoney);
	}
}
