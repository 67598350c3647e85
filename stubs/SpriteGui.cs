// Stand-in for the sprite GUI package that LoadingDots and PrizeDivider use, not the package itself:
// a label keeps its text and a packed sprite its size; nothing is drawn.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string Text { get; set; }
}

public class PackedSprite : MonoBehaviour
{
	public float width { get; private set; }

	public float height { get; private set; }

	public void SetSize(float width, float height)
	{
		this.width = width;
		this.height = height;
	}
}
