/*
 * Drives the UnityReplayKit singleton through its recording operations, each taking success and
 * failure callbacks that are recorded as strings in log. Replies arrive as messages to a
 * ReplayKitMessageObject and are handled on a later frame, so each call is followed by RunFrame
 * before the next one. Only one operation may be pending at a time, and the constructor clears any
 * pending state because the singleton outlives each test instance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ReplayKitTests
{
	/// <summary>
	/// xUnit creates a new instance for each test, so log starts empty every time while kit is
	/// shared.
	/// </summary>
	readonly List<string> log = new List<string>();
	readonly UnityReplayKit kit = UnityReplayKit.Instance;

	public ReplayKitTests()
	{
		// Drops an operation that another test left pending.
		kit.Initialize();
	}

	Action Done(string what)
	{
		return () => log.Add(what);
	}

	void Failed(string error)
	{
		log.Add("failed: " + error);
	}

	[Fact]
	public void RecordingGoesThroughStartStopPreviewAndDiscard()
	{
		kit.StartRecording(false, Done("started"), Failed);
		Engine.RunFrame(0.1f);
		kit.StopRecording(Done("stopped"), Failed);
		Engine.RunFrame(0.1f);
		// The second callback reports that the preview was shown, the third that ClosePreview
		// closed it.
		kit.EditAndShare(Done("shown"), Failed, Done("closed"));
		Engine.RunFrame(0.1f);
		ReplayKitAPI.ClosePreview();
		Engine.RunFrame(0.1f);
		kit.DiscardRecording(Done("discarded"), Failed);
		Engine.RunFrame(0.1f);
		kit.StartRecording(false, Done("started"), Failed);
		Engine.RunFrame(0.1f);
		// This callback arrives only after a second frame, hence the extra RunFrame.
		kit.StopRecordingAndDiscard(Done("stopped and discarded"), Failed);
		Engine.RunFrame(0.1f);
		Engine.RunFrame(0.1f);
		Assert.Equal(new[] { "started", "stopped", "shown", "closed", "discarded", "started", "stopped and discarded" }, log);
		Assert.False(kit.IsRecording() || kit.IsPreviewAvailable());
	}

	[Fact]
	public void SecondCallWhilePendingFailsAtOnceAndKeepsTheFirst()
	{
		kit.StartRecording(false, Done("started"), Failed);
		// The start is still pending, so the stop fails at once, naming the reply it waits for,
		// and the start still completes on the next frame.
		kit.StopRecording(Done("stopped"), Failed);
		Assert.Equal(new[] { "failed: Waiting for other UnityReplayKit function to finish: STARTED_RECORDING" }, log);
		Engine.RunFrame(0.1f);
		kit.StopRecordingAndDiscard(Done("stopped and discarded"), Failed);
		Engine.RunFrame(0.1f);
		Engine.RunFrame(0.1f);
		// Index 0 holds the earlier failure, so the successes follow it.
		Assert.Equal(new[] { "started", "stopped and discarded" }, log.GetRange(1, 2));
	}

	[Fact]
	public void UnsupportedDeviceFailsWithoutCreatingReceiver()
	{
		UnityEngine.Object.Destroy(GameObject.Find("ReplayKitMessageObject"));
		// Destroying the receiver and clearing the private static instance field through
		// reflection makes Instance build a fresh kit while Supported is false.
		typeof(UnityReplayKit).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		ReplayKitAPI.Supported = false;
		try
		{
			UnityReplayKit.Instance.StartRecording(true, Done("started"), Failed);
		}
		finally
		{
			ReplayKitAPI.Supported = true;
		}
		Assert.Equal(new[] { "failed: ERROR_REPLAYKIT_NOT_SUPPORTED" }, log);
		Assert.Null(GameObject.Find("ReplayKitMessageObject"));
	}

	[Fact]
	public void ErrorAndUnexpectedRepliesReachOnFailure()
	{
		// Nothing is recording, so the stop fails with the native error code.
		kit.StopRecording(Done("stopped"), Failed);
		Engine.RunFrame(0.1f);
		// This injected reply is matched against the next stop and reported as a mismatch; that
		// stop's own ERROR_NOT_RECORDING reply then arrives with nothing pending and is reported
		// as unexpected.
		Engine.UnitySendMessage("ReplayKitMessageObject", "Message", "DISCARDED_RECORDING");
		kit.StopRecording(Done("stopped"), Failed);
		Engine.RunFrame(0.1f);
		Assert.Equal(new[]
		{
			"failed: ERROR_NOT_RECORDING",
			"failed: Unexpected message returned: \"DISCARDED_RECORDING\" Expected: \"STOPPED_RECORDING\"",
			"failed: Unexpected message: ERROR_NOT_RECORDING"
		}, log);
	}
}
