// Stand-in for the native screen-recording plugin and its binding ReplayKitAPI, not the plugin itself:
// nothing is recorded. Like the device it keeps the recording's state, and answers each Try… call on
// a later frame by a native message to the object and method given to SetUnityCallback.
using UnityEngine;

public static class ReplayKitAPI
{
	/// <summary>
	/// Whether the device supports screen recording.
	/// </summary>
	public static bool Supported = true;

	static string objectName;
	static string methodName;
	static bool recording;
	static bool hasRecording;
	static bool previewShown;

	public static void SetUnityCallback(string gameObjectName, string method)
	{
		objectName = gameObjectName;
		methodName = method;
	}

	public static bool IsSupported()
	{
		return Supported;
	}

	public static bool IsAvailable()
	{
		return Supported;
	}

	public static bool IsRecording()
	{
		return recording;
	}

	public static bool IsPreviewAvailable()
	{
		return hasRecording;
	}

	public static void TryStartRecording(bool microphoneEnabled)
	{
		if (Reply(!recording, "STARTED_RECORDING", "ERROR_ALREADY_RECORDING"))
		{
			recording = true;
			hasRecording = false;
		}
	}

	public static void TryStopRecording()
	{
		if (Reply(recording, "STOPPED_RECORDING", "ERROR_NOT_RECORDING"))
		{
			recording = false;
			hasRecording = true;
		}
	}

	public static void TryDisplayPreviewView()
	{
		previewShown |= Reply(hasRecording, "DISPLAYED_PREVIEW", "ERROR_NO_RECORDING");
	}

	public static void TryDiscardRecording()
	{
		hasRecording &= !Reply(hasRecording, "DISCARDED_RECORDING", "ERROR_NO_RECORDING");
	}

	/// <summary>
	/// The user closes the preview view.
	/// </summary>
	public static void ClosePreview()
	{
		if (previewShown)
		{
			previewShown = false;
			Engine.UnitySendMessage(objectName, methodName, "HIDDEN_PREVIEW");
		}
	}

	static bool Reply(bool fits, string done, string error)
	{
		Engine.UnitySendMessage(objectName, methodName, fits ? done : error);
		return fits;
	}
}
