/*
 * Wraps the native ReplayKitAPI calls behind a lazily created singleton that allows only one
 * asynchronous request to be pending at a time. Each request checks support, initializes on
 * demand, and fails at once if another request is still waiting. Otherwise it stores the callbacks
 * and the plugin reply that counts as success, then calls the native method. Initialize creates a
 * GameObject carrying ReplayKitMessageObject and registers its name and the method "Message" with
 * the plugin. Replies reach Message through that component, which ends the pending request and
 * calls the success or failure callback.
 */
using System;
using UnityEngine;

// Singleton wrapper around the native plugin's functionality
public class UnityReplayKit {
  /// <summary>
  /// Set when a request is sent and cleared by Message on any reply except HIDDEN_PREVIEW or
  /// RECORDING_SAVED; while set, new requests are rejected.
  /// </summary>
  private bool WaitingForCallback;
  private Action OnSuccess;
  private Action<string> OnFailure;
  private Action OnUserDone;
  /// <summary>
  /// The plugin reply that means success for the pending request; it is also quoted in busy errors.
  /// </summary>
  private string ExpectedMessage;

  private GameObject MessageGameObject;
  private string MessageGameObjectName;
  private string MessageGameObjectMethod;

  private bool IsInitialized;

  /// <summary>
  /// The plugin callback is registered against the method name "Message", so renaming this method
  /// would stop replies from arriving.
  /// </summary>
  public class ReplayKitMessageObject : MonoBehaviour {
    private void Message(string message) {
      UnityReplayKit.Instance.Message(message);
    }
  }

  private static UnityReplayKit instance;

  /// <summary>
  /// Created on first access; the private constructor prevents other instances.
  /// </summary>
  public static UnityReplayKit Instance {
    get {
      if ( instance == null ) {
          instance = new UnityReplayKit();
      }
      return instance;
    }
  }

  private UnityReplayKit() {}

  /// <summary>
  /// Calling this again destroys the old object and registers the new name. It also clears
  /// WaitingForCallback, so a request still pending is forgotten.
  /// </summary>
  public GameObject Initialize(string messageGameObjectName) {
    if (MessageGameObject != null) {
      GameObject.Destroy(MessageGameObject);
      MessageGameObject = null;
    }
    MessageGameObjectName = messageGameObjectName;
    MessageGameObjectMethod = "Message";
    MessageGameObject = new GameObject(MessageGameObjectName);
    MessageGameObject.AddComponent<ReplayKitMessageObject>();

    ReplayKitAPI.SetUnityCallback(MessageGameObjectName, MessageGameObjectMethod);
    IsInitialized = true;
    WaitingForCallback = false;
    return MessageGameObject;
  }

  public GameObject Initialize() {
    return Initialize("ReplayKitMessageObject");
  }

  public bool IsSupported() {
    return ReplayKitAPI.IsSupported();
  }

  public bool IsRecording() {
    return ReplayKitAPI.IsRecording();
  }

  public bool IsAvailable() {
    return ReplayKitAPI.IsAvailable();
  }

  public bool IsPreviewAvailable()
  {
	return ReplayKitAPI.IsPreviewAvailable();
  }

  /// <summary>
  /// Unsupported or busy failures call OnFailure right away; other outcomes arrive later through
  /// Message.
  /// </summary>
  public void StartRecording(bool microphoneEnabled, Action OnSuccess, Action<string> OnFailure) {
    if (!ReplayKitAPI.IsSupported()) {
      OnFailure("ERROR_REPLAYKIT_NOT_SUPPORTED");
      return;
    }

    if (!IsInitialized) {
      Initialize();
    }

    if (WaitingForCallback) {
      OnFailure("Waiting for other UnityReplayKit function to finish: " + ExpectedMessage);
      return;
    }
    WaitingForCallback = true;
    this.OnSuccess = OnSuccess;
    this.OnFailure = OnFailure;
    ExpectedMessage = "STARTED_RECORDING"; // The message sent from plugin

    // Start recording screen
    ReplayKitAPI.TryStartRecording(microphoneEnabled);
  }

  public void StopRecording(Action OnSuccess, Action<string> OnFailure) {
    if (!ReplayKitAPI.IsSupported()) {
      OnFailure("ERROR_REPLAYKIT_NOT_SUPPORTED");
      return;
    }

    if (!IsInitialized) {
      Initialize();
    }

    if (WaitingForCallback) {
      OnFailure("Waiting for other UnityReplayKit function to finish: " + ExpectedMessage);
      return;
    }
    WaitingForCallback = true;
    this.OnSuccess = OnSuccess;
    this.OnFailure = OnFailure;
    ExpectedMessage = "STOPPED_RECORDING"; // The message sent from plugin

    // Stop recording screen
    ReplayKitAPI.TryStopRecording();
  }

  // Displays the preview view which allows the user to edit and share the recording.
  public void EditAndShare(Action OnSuccess, Action<string> OnFailure, Action OnUserDone) {
    if (!ReplayKitAPI.IsSupported()) {
      OnFailure("ERROR_REPLAYKIT_NOT_SUPPORTED");
      return;
    }

    if (!IsInitialized) {
      Initialize();
    }

    if (WaitingForCallback) {
      OnFailure("Waiting for other UnityReplayKit function to finish: " + ExpectedMessage);
      return;
    }
    WaitingForCallback = true;
    this.OnSuccess = OnSuccess;
    this.OnFailure = OnFailure;
    // Stored apart from the other callbacks because HIDDEN_PREVIEW is handled even after
    // DISPLAYED_PREVIEW has completed the request.
    this.OnUserDone = OnUserDone;
    ExpectedMessage = "DISPLAYED_PREVIEW"; // The message sent from plugin

    ReplayKitAPI.TryDisplayPreviewView();
  }

  // Discards the recording so that it is no longer available using EditAndShare
  public void DiscardRecording(Action OnSuccess, Action<string> OnFailure) {
    if (!ReplayKitAPI.IsSupported()) {
      OnFailure("ERROR_REPLAYKIT_NOT_SUPPORTED");
      return;
    }

    if (!IsInitialized) {
      Initialize();
    }

    if (WaitingForCallback) {
      OnFailure("Waiting for other UnityReplayKit function to finish: " + ExpectedMessage);
      return;
    }
    WaitingForCallback = true;
    this.OnSuccess = OnSuccess;
    this.OnFailure = OnFailure;
    ExpectedMessage = "DISCARDED_RECORDING"; // The message sent from plugin

    ReplayKitAPI.TryDiscardRecording();
  }

  public void StopRecordingAndDiscard(Action OnSuccess, Action<string> OnFailure) {
    // The discard starts inside the stop's success callback, after Message has cleared the wait
    // flag, so it is not rejected as busy. If the stop fails, no discard is attempted.
    StopRecording(() => { DiscardRecording(OnSuccess, OnFailure); }, OnFailure);
  }

  private void Message(string message) {
    // Checked before the wait flag because a dismissed preview is not tied to a pending request.
    if (message.CompareTo("HIDDEN_PREVIEW") == 0) {
      OnUserDone.Invoke();
      return;
    }
    if (message.CompareTo("RECORDING_SAVED") == 0) {
      // Recording was saved
      return;
    }

    // A reply with nothing pending is reported through the last stored OnFailure.
    if (!WaitingForCallback) {
      OnFailure("Unexpected message: " + message);
      return;
    }
    
    // Cleared before the callbacks run so that a callback can start the next request.
    WaitingForCallback = false;

    if (message.CompareTo(ExpectedMessage) == 0) {
      OnSuccess();
    }
    else if (message.Contains("ERROR")) {
      OnFailure(message);
    }
    else {
      OnFailure("Unexpected message returned: \"" + message + "\" Expected: \"" + ExpectedMessage + "\"");
    }
  }
}
