/// <summary>
/// The runtime state of a GUI control.
/// </summary>
public class BaseRuntimeControl
{
	public enum State
	{
		Hidden,
		Up,
		Down
	}

	/// <summary>
	/// Up at first; set by the input that presses, releases or hides the control.
	/// </summary>
	public State CurrentState { get; set; } = State.Up;
}
