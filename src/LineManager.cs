using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The 20 payline objects: the lines won on a spin are shown one after another until the next
/// spin hides them.
/// </summary>
public class LineManager : MonoBehaviour {

	public static LineManager instance;
	public GameObject[] lines;
	List<int> wonLines = new List<int>();

	void Awake () {
		instance = this;
	}

	public void DisableAllLines () {
		StopCoroutine ("ShowLinesInTurn");
		wonLines.Clear ();
		foreach (GameObject line in lines) {
			line.SetActive (false);
		}
	}

	public void EnableLine (int lineNo) {
		wonLines.Add (lineNo);
	}

	public void TurnBasedLineDisplay () {
		if (wonLines.Count > 0) {
			StartCoroutine ("ShowLinesInTurn");
		}
	}

	IEnumerator ShowLinesInTurn () {
		for (int i = 0; ; i = (i + 1) % wonLines.Count) {
			lines [wonLines [(i + wonLines.Count - 1) % wonLines.Count]].SetActive (false);
			lines [wonLines [i]].SetActive (true);
			yield return new WaitForSeconds (1f);
		}
	}
}
