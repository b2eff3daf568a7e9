// Stand-in for the EasyFont text component: it holds its text colours; nothing is drawn.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
	public Color FontColorTop = Color.white;
	public Color FontColorBottom = Color.white;
	public Color OutlineColor = Color.white;
}
