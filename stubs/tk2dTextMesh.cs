// Stand-in for 2D Toolkit's text mesh: the text and its colour, drawn by nobody.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = new Color(1, 1, 1, 1);
}
