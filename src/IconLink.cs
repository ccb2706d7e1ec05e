using UnityEngine;
using System;

/// <summary>
/// One promotional icon and the link it opens.
/// </summary>
[Serializable]
public class IconLink {
	public Sprite texture;
	public string link;
}
