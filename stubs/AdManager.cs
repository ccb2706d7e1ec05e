// Stand-in for the ad service: it shows no ad.
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public static AdManager instance;

	void Awake()
	{
		instance = this;
	}

	public void showAdsSpin()
	{
		Debug.Log("AdManager stand-in: no ad shown");
	}
}
