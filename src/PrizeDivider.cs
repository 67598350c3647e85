/// <summary>
/// Sizes two divider sprites from Width, giving the left half of it and the right the negated half,
/// at start and again during gizmo drawing whenever Width has changed.
/// </summary>
public class PrizeDivider : UnityEngine.MonoBehaviour
{
	public PackedSprite DividerLeft;
	public PackedSprite DividerRight;
	public float Width;

	/// <summary>
	/// Starting at -1 makes the first gizmo pass resize, unless Width is exactly -1.
	/// </summary>
	private float _prevWidth = -1f;

	private void Start()
	{
		UpdateSize();
	}

	private void Update()
	{
	}

	private void UpdateSize()
	{
		float halfWidth = Width / 2f;
		DividerLeft.SetSize(halfWidth, DividerLeft.height);
		DividerRight.SetSize(0f - halfWidth, DividerLeft.height);
	}

	private void OnDrawGizmos()
	{
		if (_prevWidth != Width)
		{
			_prevWidth = Width;
			UpdateSize();
		}
	}
}
