// Stand-in for the Unity engine (UnityEngine), not the engine itself: the frame loop that the host
// program drives, one RunFrame call a frame, and the messages that native plugins send into it.
// Nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal static int frameCount;
		static readonly Queue<Action> nativeMessages = new Queue<Action>();

		/// <summary>
		/// What native code calls to message a game object by name: the engine delivers it at the
		/// start of the next frame, to the object's method through SendMessage.
		/// </summary>
		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			lock (nativeMessages)
			{
				nativeMessages.Enqueue(() =>
				{
					var target = GameObject.Find(objectName);
					if (target != null)
						target.SendMessage(methodName, message);
				});
			}
		}

		/// <summary>
		/// Runs one frame of deltaTime seconds on the active objects: native messages, Start once
		/// before a behaviour's first Update, Update, coroutines, LateUpdate, then the coroutines that
		/// wait for the end of the frame.
		/// </summary>
		public static void RunFrame(float deltaTime)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Action[] messages;
			lock (nativeMessages)
			{
				messages = nativeMessages.ToArray();
				nativeMessages.Clear();
			}
			foreach (var message in messages)
				message();

			foreach (var behaviour in Behaviours().Where(b => !b.started))
			{
				if (behaviour.Runs)
				{
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			CallStarted("Update");
			ResumeCoroutines(false);
			CallStarted("LateUpdate");
			ResumeCoroutines(true);
		}

		static void CallStarted(string methodName)
		{
			foreach (var behaviour in Behaviours().Where(b => b.started))
			{
				if (behaviour.Runs)
					behaviour.Call(methodName);
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			return GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (var behaviour in Behaviours())
			{
				foreach (var coroutine in behaviour.coroutines.ToList())
				{
					bool due = coroutine.wait is WaitForEndOfFrame ? endOfFrame
						: !endOfFrame && (coroutine.wait is WaitForSeconds ? Time.time >= coroutine.resumeAt : coroutine.frame < frameCount);
					if (due && behaviour.Runs && behaviour.coroutines.Contains(coroutine) && !coroutine.Step())
						behaviour.coroutines.Remove(coroutine);
				}
			}
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }

		internal static float time;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}
}
