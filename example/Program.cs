// The start: plays the engine's part for the game's scripts. It builds one small scene in code, as
// the engine would load it from the scene file, runs three seconds of frames through the stand-in's
// frame loop and prints each value of the scene that changes.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using Wellezo.Core.UnityUtil;

static class Program
{
	/// <summary>
	/// Each frame advances Time by this fixed step, so the 30 frames below cover 3 seconds and
	/// frame n stands for n × 0.1 s.
	/// </summary>
	const float FrameTime = 0.1f;
	/// <summary>
	/// Shared with Print: it is 0 during setup, so anything printed before the loop is stamped
	/// 0.0s, and inside the loop it holds the frame being run.
	/// </summary>
	static int frame;

	static void Print(string what)
	{
		// Right-aligns the time in four characters with one decimal, so frame 7 prints " 0.7s".
		Console.WriteLine("{0,4:F1}s  {1}", frame * FrameTime, what);
	}

	/// <summary>
	/// AddComponent runs each behaviour's Awake at once, but Start runs only on the first RunFrame,
	/// so a component that reads another in Awake must be added after it.
	/// </summary>
	static void Main()
	{
		// A camera driven by its sequencer; the pose comes from an anchor below it.
		var camera = new GameObject("Main Camera");
		var lens = camera.AddComponent<Camera>();
		camera.AddComponent<CameraSequencer>();
		camera.AddComponent<DefaultFoV>().FieldOfView = 45f;
		var hideCamera = camera.AddComponent<HideCamera>();
		var onActivate = camera.AddComponent<CallbackOnActivate>();
		onActivate.Script = hideCamera;
		onActivate.MethodToCall = "Hide";
		var anchor = new GameObject("Camera Anchor");
		// Parenting puts the anchor among the camera transform's children, where
		// CameraSequencer.Start collects its behaviours; positions here are plain stored values,
		// not relative to the parent.
		anchor.transform.parent = camera.transform;
		anchor.transform.position = new Vector3(0f, 2f, -10f);
		anchor.transform.rotation = new Quaternion(0f, 0.7071f, 0f, 0.7071f);
		anchor.AddComponent<DefaultPosition>();
		anchor.AddComponent<DefaultRotation>();

		// The GUI camera, zoomed in and back out over one second.
		var guiCamera = new GameObject("GUI Camera");
		// Added before GUICamera because GUICamera.Awake, run inside AddComponent, reads this
		// Camera's orthographicSize (5 by default) as its size at zoom 1.
		var guiLens = guiCamera.AddComponent<Camera>();
		guiCamera.AddComponent<GUICamera>();
		var zoom = guiCamera.AddComponent<GUICameraZoom>();
		// Evaluate interpolates linearly, so 0.25 s in the curve reads 1.5, and SetCameraZoom(1.5)
		// gives a size of 5 / 1.5 = 3.33.
		zoom.ZoomCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.5f, 2f), new Keyframe(1f, 1f));

		var label = new GameObject("Loading Label");
		var labelText = label.AddComponent<SpriteText>();
		label.AddComponent<LoadingDots>();

		var prizeDivider = new GameObject("Prize Divider").AddComponent<PrizeDivider>();
		prizeDivider.DividerLeft = new GameObject("Divider Left").AddComponent<PackedSprite>();
		prizeDivider.DividerLeft.SetSize(0f, 4f);
		prizeDivider.DividerRight = new GameObject("Divider Right").AddComponent<PackedSprite>();
		prizeDivider.Width = 300f;

		var button = new GameObject("Play Button");
		var buttonControl = button.AddComponent<DummyTextButton>();
		var monitor = button.AddComponent<ButtonHitStateMonitor>();
		monitor.ShowOnUp = new GameObject("Button Up");
		monitor.ShowOnDown = new GameObject("Button Down");
		// Only the up object starts active, so the button visual watch first reads "up".
		monitor.ShowOnDown.SetActive(false);

		var audio = new GameObject("Audio Manager");
		// With no target, AudioManager.PlaySound uses the AudioSource on its own object, so the
		// source sits here.
		var audioSource = audio.AddComponent<AudioSource>();
		// PlaySound finds clips by name, so this name must match the "Cheer" sent at frame 15.
		audio.AddComponent<AudioManager>().Clips.Add(new AudioClip { name = "Cheer" });
		var flag = new GameObject("Flag");
		var flagAnimation = flag.AddComponent<Animation>();
		var confetti = new GameObject("Confetti");
		var confettiParticles = confetti.AddComponent<ParticleSystem>();
		var skit = new GameObject("Skit");
		skit.AddComponent<AnimationTriggers>().TriggeredObjects = new List<GameObject> { flag, confetti };

		var scheduler = AndroidCallbackScheduler.Create();
		var dispatcher = new UnityThreadDispatcher();
		Task.Run(() => scheduler.QueueTask(() => Print("scheduler: task from another thread ran on the main thread"))).Wait();
		Task.Run(() => dispatcher.Invoke(() => Print("dispatcher: action from another thread ran on the main thread"))).Wait();
		dispatcher.StartTimer(1f, () => Print("dispatcher: 1 s timer fired"));

		var replayKit = UnityReplayKit.Instance;
		Action<string> failed = error => Print("recording: failed, " + error);
		replayKit.StartRecording(false, () =>
		{
			Print("recording: started");
			replayKit.StopRecording(() =>
			{
				Print("recording: stopped, preview available " + replayKit.IsPreviewAvailable());
				replayKit.EditAndShare(() => Print("recording: preview shown"), failed, () =>
				{
					Print("recording: preview closed by the user");
					replayKit.DiscardRecording(() => Print("recording: discarded, preview available " + replayKit.IsPreviewAvailable()), failed);
				});
			}, failed);
		}, failed);

		string callbackId = PluginCallbackBridge.RegisterCallback(result =>
			Print("plugin callback " + result.CallbackId + ": data " + result.Data + ", error " + (result.Error ?? "none")));
		// Queued, not delivered: it runs at the start of the first RunFrame, and only if an active
		// object named PluginCallbackBridge exists by then; otherwise it is dropped without a
		// warning.
		Engine.UnitySendMessage("PluginCallbackBridge", "InvokeCallback", "{\"callbackId\":\"" + callbackId + "\",\"data\":\"42 coins\",\"error\":null}");

		// Changes are found by comparing these strings, so the formatting decides what counts as a
		// change; with F2, a size change below 0.005 never prints.
		var watches = new Dictionary<string, Func<string>>
		{
			{ "camera position", () => camera.transform.position.ToString() },
			{ "camera rotation", () => camera.transform.rotation.ToString() },
			{ "camera field of view", () => lens.fieldOfView.ToString() },
			{ "camera culling mask", () => lens.cullingMask.ToString() },
			{ "GUI camera size", () => guiLens.orthographicSize.ToString("F2") },
			{ "loading label", () => "\"" + labelText.Text + "\"" },
			{ "divider widths", () => prizeDivider.DividerLeft.width + " | " + prizeDivider.DividerRight.width },
			{ "button visual", () => monitor.ShowOnDown.activeSelf ? "down" : monitor.ShowOnUp.activeSelf ? "up" : "hidden" },
			{ "audio", () => audioSource.isPlaying ? "playing " + audioSource.clip.name : "silent" },
			{ "flag animation", () => flagAnimation.isPlaying ? "playing" : "still" },
			{ "confetti", () => (confettiParticles.isPlaying ? "playing" : "still") + (confetti.activeSelf ? ", shown" : ", hidden") },
		};
		// The baseline is taken before frame 1, so setup itself prints no changes.
		var shown = new Dictionary<string, string>();
		foreach (var watch in watches)
			shown[watch.Key] = watch.Value();

		for (frame = 1; frame <= 30; frame++)
		{
			// What the player's input and the animation events do at given times.
			if (frame == 2)
				zoom.StartZoom();
			// Runtime already exists, because DummyTextButton.Awake ran inside AddComponent.
			if (frame == 5)
				buttonControl.Runtime.CurrentState = BaseRuntimeControl.State.Down;
			if (frame == 7)
				buttonControl.Runtime.CurrentState = BaseRuntimeControl.State.Up;
			// ClosePreview sends HIDDEN_PREVIEW only if an earlier TryDisplayPreviewView
			// succeeded; because it is queued before RunFrame, it is delivered within this same
			// frame.
			if (frame == 10)
				ReplayKitAPI.ClosePreview();
			if (frame == 15)
			{
				// SendMessage reaches skit's behaviours at once, by method name; if no method of
				// that name takes the argument, a parameterless one is tried, and with no receiver
				// only a warning is logged.
				skit.SendMessage("PlaySound", "Cheer");
				skit.SendMessage("PlayAnimation", 0);
				skit.SendMessage("PlayParticles", 1);
			}
			if (frame == 18)
				skit.SendMessage("HideObject", 1);
			if (frame == 20)
				skit.SendMessage("ShowObject", 1);
			if (frame == 25)
				hideCamera.Show();

			// Delivers queued native messages first, then runs Start, Update, coroutines and
			// LateUpdate, so the watches read the frame's settled values.
			Engine.RunFrame(FrameTime);

			foreach (var watch in watches)
			{
				string value = watch.Value();
				if (value != shown[watch.Key])
					Print(watch.Key + ": " + shown[watch.Key] + " -> " + value);
				shown[watch.Key] = value;
			}
		}
		dispatcher.Dispose();
	}
}
