/*
 * Builds GameObjects, attaches the game's engine-bound components, then drives Engine.RunFrame
 * with a time step and checks camera, audio, sprite, label and event state. Most components act
 * during frame updates, so results are read only after a RunFrame call. The static OnOtherThread
 * helper is also used by the utility tests, and lets a test check that work queued from another
 * thread waits for the next frame. Because the engine's scene and clock are shared, parallel test
 * runs are turned off for the assembly.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Wellezo.Core.UnityUtil;
using Xunit;

// The engine's scene and clock are shared, so tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BehaviourTests
{
	/// <summary>
	/// Starts the action on a new thread and blocks on Join until it ends, so whatever the action
	/// queued is queued when this returns, but nothing has yet run on the calling thread.
	/// </summary>
	internal static void OnOtherThread(Action action)
	{
		var thread = new Thread(() => action());
		thread.Start();
		thread.Join();
	}

	[Fact]
	public void SchedulerRunsQueuedTaskOnNextFrame()
	{
		var scheduler = AndroidCallbackScheduler.Create();
		int ranOn = 0;
		// The task is queued from another thread, so ranOn stays 0 until a frame runs, then holds
		// the id of the thread that called RunFrame.
		OnOtherThread(() => scheduler.QueueTask(() => ranOn = Environment.CurrentManagedThreadId));
		Assert.Equal(0, ranOn);
		Engine.RunFrame(0.1f);
		Assert.Equal(Environment.CurrentManagedThreadId, ranOn);
	}

	[Fact]
	public void AnimationEventsPlayAndToggleTriggeredObjects()
	{
		var audio = new GameObject("Audio");
		var source = audio.AddComponent<AudioSource>();
		audio.AddComponent<AudioManager>().Clips.Add(new AudioClip { name = "Horn" });
		var animated = new GameObject();
		var animation = animated.AddComponent<Animation>();
		var particles = new GameObject().AddComponent<ParticleSystem>();
		var skit = new GameObject();
		// The index arguments of the trigger messages select from this list: 0 is the animated
		// object, 1 the particle system.
		skit.AddComponent<AnimationTriggers>().TriggeredObjects = new List<GameObject> { animated, particles.gameObject };

		// An unknown clip name leaves the source silent and does not throw.
		skit.SendMessage("PlaySound", "Unknown");
		Assert.False(source.isPlaying);
		skit.SendMessage("PlaySound", "Horn");
		skit.SendMessage("PlayAnimation", 0);
		skit.SendMessage("PlayParticles", 1);
		skit.SendMessage("HideObject", 0);
		Assert.Equal("Horn", source.clip.name);
		Assert.True(source.isPlaying && animation.isPlaying && particles.isPlaying);
		Assert.False(animated.activeSelf);
		skit.SendMessage("ShowObject", 0);
		Assert.True(animated.activeSelf);
		// Index 2 is past the two-item list, and the out-of-range exception comes through
		// SendMessage to the test.
		Assert.Throws<ArgumentOutOfRangeException>(() => skit.SendMessage("PlayAnimation", 2));
	}

	[Fact]
	public void ButtonVisualsFollowItsStateAfterLateUpdate()
	{
		var button = new GameObject();
		var control = button.AddComponent<DummyTextButton>();
		var monitor = button.AddComponent<ButtonHitStateMonitor>();
		monitor.ShowOnUp = new GameObject();
		monitor.ShowOnDown = new GameObject();
		var shown = new List<string>();
		// Each state is applied by running a frame: Down shows only ShowOnDown, Up only ShowOnUp,
		// and Hidden neither, giving the three strings checked below.
		foreach (var state in new[] { BaseRuntimeControl.State.Down, BaseRuntimeControl.State.Up, BaseRuntimeControl.State.Hidden })
		{
			control.Runtime.CurrentState = state;
			Engine.RunFrame(0.1f);
			shown.Add(monitor.ShowOnUp.activeSelf + "/" + monitor.ShowOnDown.activeSelf);
		}
		Assert.Equal(new[] { "False/True", "True/False", "False/False" }, shown);
	}

	[Fact]
	public void SequencerPutsBehaviourValuesOnCameraAndCallsBackOnce()
	{
		var rig = new GameObject();
		var camera = rig.AddComponent<Camera>();
		rig.AddComponent<CameraSequencer>();
		rig.AddComponent<DefaultFoV>().FieldOfView = 30f;
		var callback = rig.AddComponent<CallbackOnActivate>();
		callback.Script = rig.AddComponent<HideCamera>();
		callback.MethodToCall = "Hide";
		// This second CallbackOnActivate has no script or method set, and the frame still runs
		// with it in place.
		rig.AddComponent<CallbackOnActivate>();
		var anchor = new GameObject();
		anchor.transform.parent = rig.transform;
		anchor.transform.position = new Vector3(1f, 2f, 3f);
		anchor.transform.rotation = new Quaternion(0f, 1f, 0f, 0f);
		// The child anchor's DefaultPosition and DefaultRotation give the world pose that the rig
		// is checked against after the frame.
		anchor.AddComponent<DefaultPosition>();
		anchor.AddComponent<DefaultRotation>();

		Engine.RunFrame(0.1f);
		Assert.Equal(30f, camera.fieldOfView);
		Assert.Equal(anchor.transform.position, rig.transform.position);
		Assert.Equal(anchor.transform.rotation, rig.transform.rotation);
		// Mask 0 shows that HideCamera.Hide ran on activation; setting 3 and running another frame
		// shows the callback did not run a second time.
		Assert.Equal(0, camera.cullingMask);
		camera.cullingMask = 3;
		Engine.RunFrame(0.1f);
		Assert.Equal(3, camera.cullingMask);
	}

	[Fact]
	public void ConsumableScreenShowsOnlyAfterRaceTeamPurchase()
	{
		var screen = new ConsumableScreenConditional();
		Assert.False(screen.ShouldShow());
		// The purchase flag is static, so the finally block resets it and later tests see no
		// purchase.
		JustBoughtRaceTeamCondition.PurchaseRecorded = true;
		try
		{
			Assert.True(screen.ShouldShow());
		}
		finally
		{
			JustBoughtRaceTeamCondition.PurchaseRecorded = false;
		}
	}

	[Fact]
	public void GuiZoomFollowsCurveThenReturnsToOne()
	{
		var gui = new GameObject();
		var camera = gui.AddComponent<Camera>();
		camera.orthographicSize = 10f;
		gui.AddComponent<GUICamera>();
		var zoom = gui.AddComponent<GUICameraZoom>();
		// The curve goes from 1 to 2 over one second; at 0.5 s it gives 1.5, so the size is 10 /
		// 1.5, about 6.667, and once the full second has passed the size is back to 10.
		zoom.ZoomCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 2f));
		zoom.StartZoom();
		Engine.RunFrame(0.5f);
		Assert.Equal(10f / 1.5f, camera.orthographicSize, 3);
		Engine.RunFrame(0.5f);
		Assert.Equal(10f, camera.orthographicSize);

		zoom.StartZoom();
		Engine.RunFrame(0.5f);
		// Destroying the zoom part-way through the curve puts the base size of 10 back at once.
		UnityEngine.Object.Destroy(zoom);
		Assert.Equal(10f, camera.orthographicSize);
	}

	[Fact]
	public void HideCameraRendersNothingThenRestoresMaskFromAwake()
	{
		var gameObject = new GameObject();
		var camera = gameObject.AddComponent<Camera>();
		camera.cullingMask = 5;
		var hide = gameObject.AddComponent<HideCamera>();
		// The mask is changed after HideCamera was added, yet Show restores 5, the value it held
		// when the component was added.
		camera.cullingMask = 7;
		hide.Hide();
		Assert.Equal(0, camera.cullingMask);
		hide.Show();
		Assert.Equal(5, camera.cullingMask);
	}

	[Fact]
	public void LoadingDotsStepThroughFourLabelsEvery0_6Seconds()
	{
		var label = new GameObject();
		var text = label.AddComponent<SpriteText>();
		label.AddComponent<LoadingDots>();
		var shown = new List<string>();
		// With 0.25 s frames the label changes every 0.6 s through ".", "..", "...", "" and back:
		// times 0.25 to 2.5 give the ten labels checked below, with "." again at 2.5.
		for (int frame = 0; frame < 10; frame++)
		{
			Engine.RunFrame(0.25f);
			shown.Add(text.Text);
		}
		Assert.Equal(new[] { ".", ".", "..", "..", "...", "...", "...", "", "", "." }, shown);
	}

	[Fact]
	public void OsxEventsReachSubscribersAndNeedNone()
	{
		// Raising either event with no subscriber must not throw; with the listener on both events
		// each raise counts once, giving 2, and it is removed again before the check.
		OSXEvents.ApplicationDidBecomeKey();
		OSXEvents.ApplicationDidResignKey();
		int calls = 0;
		OSXEvents_Delegate listener = () => calls++;
		OSXEvents.ApplicationDidBecomeKeyEvent += listener;
		OSXEvents.ApplicationDidResignKeyEvent += listener;
		OSXEvents.ApplicationDidBecomeKey();
		OSXEvents.ApplicationDidResignKey();
		OSXEvents.ApplicationDidBecomeKeyEvent -= listener;
		OSXEvents.ApplicationDidResignKeyEvent -= listener;
		Assert.Equal(2, calls);
	}

	[Fact]
	public void PrizeDividerSplitsWidthAndMirrorsRightHalf()
	{
		var divider = new GameObject().AddComponent<PrizeDivider>();
		divider.DividerLeft = new GameObject().AddComponent<PackedSprite>();
		// SetSize takes width then height; the divider gives each side half of Width, 100, mirrors
		// the right side with a width of -100 and gives it the left height 4 in place of its own
		// 9.
		divider.DividerLeft.SetSize(0f, 4f);
		divider.DividerRight = new GameObject().AddComponent<PackedSprite>();
		divider.DividerRight.SetSize(0f, 9f);
		divider.Width = 200f;
		Engine.RunFrame(0.1f);
		Assert.Equal((100f, 4f), (divider.DividerLeft.width, divider.DividerLeft.height));
		Assert.Equal((-100f, 4f), (divider.DividerRight.width, divider.DividerRight.height));
	}

	[Fact]
	public void GameObjectUtilVisitsParentsFirstAndAppendsComponentsOfWholeTree()
	{
		var root = new GameObject("root");
		var a = new GameObject("a");
		a.transform.parent = root.transform;
		var b = new GameObject("b");
		b.transform.parent = a.transform;
		new GameObject("c").transform.parent = root.transform;
		var visited = new List<string>();
		// Parents come before their children, and children in the order they were attached: root,
		// then a, then b under a, then c.
		GameObjectUtil.RecurseGameObjects(root, o => visited.Add(o.name));
		Assert.Equal(new[] { "root", "a", "b", "c" }, visited);

		// The list passed by ref is appended to, not cleared, so the camera already in it stays
		// first, followed by root's and then b's.
		var cameras = new List<Camera> { new GameObject().AddComponent<Camera>() };
		var expected = new List<Camera>(cameras) { root.AddComponent<Camera>(), b.AddComponent<Camera>() };
		GameObjectUtil.GetComponentsInChildren(root.transform, ref cameras);
		Assert.Equal(expected, cameras);
	}

	[Fact]
	public void ScreenInfoReportsTheDevice()
	{
		Screen.width = 2048;
		Screen.height = 1536;
		Screen.dpi = 264f;
		// ScreenInfo reports the values the screen gives, set here to a 2048 by 1536 display at
		// 264 dpi.
		Assert.Equal((2048, 1536, 264f), (ScreenInfo.Width, ScreenInfo.Height, ScreenInfo.Dpi));
	}
}
