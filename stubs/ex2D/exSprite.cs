// Stand-in for the ex2D sprite components: they hold their colour; nothing is drawn.
using UnityEngine;

public class exSprite : MonoBehaviour
{
	public Color color = Color.white;
}

public class exSpriteBorder : MonoBehaviour
{
	public Color color = Color.white;
}
