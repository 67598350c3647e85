using UnityEngine;

/// <summary>
/// A text button; its Runtime holds the state that input sets.
/// </summary>
public class DummyTextButton : MonoBehaviour
{
	public BaseRuntimeControl Runtime { get; private set; }

	private void Awake()
	{
		this.Runtime = new BaseRuntimeControl();
	}
}
