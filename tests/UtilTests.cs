/*
 * Covers PluginCallbackBridge, which passes JSON replies from native code to registered callbacks,
 * along with UnityPreferences, UnityThreadDispatcher with its timers and heartbeats, and
 * DateTimeUtils. Native replies are imitated by sending InvokeCallback to the bridge's GameObject
 * and then running a frame. Work handed to a dispatcher from another thread is only seen after
 * RunFrame, and each test that creates a dispatcher disposes it at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Wellezo.Core.UnityUtil;
using Xunit;

public class UtilTests
{
	/// <summary>
	/// Wraps the JSON fields in braces, delivers them as a native reply and runs a frame so the
	/// bridge handles it before the test goes on.
	/// </summary>
	static void Reply(string fields)
	{
		Engine.UnitySendMessage("PluginCallbackBridge", "InvokeCallback", "{" + fields + "}");
		Engine.RunFrame(0.1f);
	}

	[Fact]
	public void BridgeHandsNativeRepliesToCallbacks()
	{
		PluginCallbackResult result = null;
		int keptCalls = 0;
		// Registered without the second argument, a callback fires once and is then removed; with
		// true it stays until unregistered, so UnregisterCallback returns false for once, true for
		// kept, and a later reply to kept calls nothing.
		string once = PluginCallbackBridge.RegisterCallback(r => result = r);
		string kept = PluginCallbackBridge.RegisterCallback(r => keptCalls++, true);
		Reply("\"callbackId\":\"" + once + "\",\"data\":\"ok\",\"error\":\"late\"");
		Reply("\"callbackId\":\"" + kept + "\"");
		Reply("\"callbackId\":\"" + kept + "\"");
		Assert.Equal(("ok", "late"), (result.Data, result.Error));
		Assert.Equal(2, keptCalls);
		Assert.False(PluginCallbackBridge.UnregisterCallback(once));
		Assert.True(PluginCallbackBridge.UnregisterCallback(kept));
		Reply("\"callbackId\":\"" + kept + "\"");
		Assert.Equal(2, keptCalls);
	}

	[Fact]
	public void BridgeReplyWithoutCallbackIdThrows()
	{
		PluginCallbackBridge.RegisterCallback(r => { });
		var bridge = GameObject.Find("PluginCallbackBridge");
		// The bridge object exists after the first registration; a reply with no callbackId throws
		// KeyNotFoundException through SendMessage.
		Assert.Throws<KeyNotFoundException>(() => bridge.SendMessage("InvokeCallback", "{\"data\":\"x\"}"));
	}

	[Fact]
	public void PreferencesRoundTripByTypeAndTrackChanges()
	{
		var prefs = new UnityPreferences();
		prefs.SetInt("int", 7);
		prefs.SetFloat("float", 1.5f);
		prefs.SetString("string", "text");
		// 9000000000 is beyond int range; it reads back whole as a long and also as the string
		// "9000000000", while the non-numeric "text" read as a long gives the default 5.
		prefs.SetLong("long", 9000000000L);
		Assert.Equal((7, 1.5f, "text", 9000000000L), (prefs.GetInt("int"), prefs.GetFloat("float"), prefs.GetString("string"), prefs.GetLong("long")));
		Assert.Equal("9000000000", prefs.GetString("long"));
		Assert.Equal(5L, prefs.GetLong("string", 5L));
		// Each set or delete marks the preferences as changed, and Save clears the mark.
		Assert.True(prefs.IsChanged);
		prefs.Save();
		Assert.False(prefs.IsChanged);
		prefs.DeleteKey("int");
		Assert.True(prefs.IsChanged);
	}

	[Fact]
	public void DispatcherInvokesAtOnceHereAndNextFrameFromAnotherThread()
	{
		var dispatcher = new UnityThreadDispatcher();
		var ran = new List<string>();
		// On the thread that created the dispatcher, Invoke runs the action at once; from another
		// thread the action waits for the next frame.
		dispatcher.Invoke(() => ran.Add("here"));
		BehaviourTests.OnOtherThread(() => dispatcher.Invoke(() => ran.Add("other")));
		Assert.Equal(new[] { "here" }, ran);
		Engine.RunFrame(0.1f);
		Assert.Equal(new[] { "here", "other" }, ran);
		dispatcher.Dispose();
	}

	[Fact]
	public void TimersFireAfterDelayNotWhenCancelledLaterWhenRestarted()
	{
		var dispatcher = new UnityThreadDispatcher();
		var fired = new List<string>();
		// With frames of 0.25, 0.25 and 0.5 s: nothing is due at 0.25, the plain 0.4 s timer fires
		// at 0.5, the cancelled one never fires, and the one reset to 0.9 s fires at 1.0.
		dispatcher.StartTimer(0.4f, () => fired.Add("plain"));
		dispatcher.StartTimer(0.4f, () => fired.Add("cancelled")).Cancel();
		dispatcher.StartTimer(0.4f, () => fired.Add("restarted")).RestartWithTime(0.9f);
		Engine.RunFrame(0.25f);
		Assert.Empty(fired);
		Engine.RunFrame(0.25f);
		Assert.Equal(new[] { "plain" }, fired);
		Engine.RunFrame(0.5f);
		Assert.Equal(new[] { "plain", "restarted" }, fired);
		dispatcher.Dispose();
	}

	[Fact]
	public void HeartBeatBeatsOnceAFrameUntilDisposed()
	{
		var dispatcher = new UnityThreadDispatcher();
		// Both heartbeats fire once a frame, giving 2 each after two frames, and disposing one on
		// this thread and the other from another thread stops both before the third frame.
		var heartBeat = dispatcher.GenerateHeartBeat();
		var otherThreadsBeat = dispatcher.GenerateHeartBeat();
		int beats = 0, otherThreadsBeats = 0;
		heartBeat.HeartBeat += () => beats++;
		otherThreadsBeat.HeartBeat += () => otherThreadsBeats++;
		Engine.RunFrame(0.1f);
		Engine.RunFrame(0.1f);
		heartBeat.Dispose();
		BehaviourTests.OnOtherThread(otherThreadsBeat.Dispose);
		Engine.RunFrame(0.1f);
		Assert.Equal((2, 2), (beats, otherThreadsBeats));
		dispatcher.Dispose();
	}

	[Fact]
	public void TimestampsRoundTripAsTextAndBuildDateIsTheBuildDay()
	{
		// 1700000000 survives a round trip through text, and unparsable text gives -1.
		string text = DateTimeUtils.GetStringFromUnixTimeStamp(1700000000);
		Assert.Equal(1700000000, DateTimeUtils.GetUnixTimeStampFromString(text));
		Assert.Equal(-1, DateTimeUtils.GetUnixTimeStampFromString("not a date"));
		// Only the first 11 characters are compared, so the build time must match the assembly
		// file's last write time only that far.
		var built = new DateTimeOffset(File.GetLastWriteTimeUtc(typeof(DateTimeUtils).Assembly.Location));
		string buildDay = DateTimeUtils.GetStringFromUnixTimeStamp((int)built.ToUnixTimeSeconds()).Substring(0, 11);
		Assert.Equal(buildDay, DateTimeUtils.GetBuildDateTime().Substring(0, 11));
	}
}
