/*
 * Each frame, after Update calls, copies the runtime state of a DummyTextButton on the same object
 * onto two GameObjects.
 */
using UnityEngine;

public class ButtonHitStateMonitor : MonoBehaviour
{
	public GameObject ShowOnDown;

	public GameObject ShowOnUp;

	private DummyTextButton buttonToMonitor;

	private void Start()
	{
		this.buttonToMonitor = GetComponent<DummyTextButton>();
	}

	private void LateUpdate()
	{
		// Does nothing while the button component or its Runtime is null.
		if (this.buttonToMonitor != null && this.buttonToMonitor.Runtime != null)
		{
			this.SetStates(this.buttonToMonitor.Runtime.CurrentState);
		}
	}

	private void SetStates(BaseRuntimeControl.State state)
	{
		if (state == BaseRuntimeControl.State.Hidden)
		{
			this.ShowOnUp.SetActive(false);
			this.ShowOnDown.SetActive(false);
		}
		else if (state == BaseRuntimeControl.State.Up)
		{
			this.ShowOnUp.SetActive(true);
			this.ShowOnDown.SetActive(false);
		}
		else
		{
			// Every state other than Hidden and Up shows ShowOnDown.
			this.ShowOnUp.SetActive(false);
			this.ShowOnDown.SetActive(true);
		}
	}
}
