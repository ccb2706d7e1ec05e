// Stand-in for the coin shop (billing): the panel opens when credit is short; nothing can be bought.
using UnityEngine;

public class InAppManager : MonoBehaviour
{
	public static InAppManager Instance;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		gameObject.SetActive(false);
	}
}
