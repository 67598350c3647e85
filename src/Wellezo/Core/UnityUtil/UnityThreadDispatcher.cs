/*
 * Runs actions on the Unity main thread through a hidden, persistent game object whose
 * MonoBehaviour drains a queue of actions in Update. Timers and per-frame heartbeats are
 * coroutines started on that same object. Calls from the thread marked as the Unity thread run at
 * once, and other threads enqueue under a lock and wait for the next frame. The constructor marks
 * the thread that calls it, so the dispatcher must be built on the main thread.
 */
using System;
using UnityEngine;
using Wellezo.Core.Util;

namespace Wellezo.Core.UnityUtil
{
	public class UnityThreadDispatcher : IDisposable, IThreadDispatcher
	{
		UnityThreadDispatcherScript script;
		GameObject gameObject;
		
		public UnityThreadDispatcher()
		{
			gameObject = new GameObject("Unity Thread Dispatcher");
			
			// DontDestroyOnLoad is applied only in play mode.
			if (Application.isPlaying)
				GameObject.DontDestroyOnLoad(gameObject);

			gameObject.hideFlags = HideFlags.HideAndDontSave;
			script = gameObject.AddComponent<UnityThreadDispatcherScript>();
			
			// The field is ThreadStatic, so only the constructing thread sees true and runs Invoke
			// actions inline.
			UnityThreadDispatcherScript.IsUnityThread = true;
		}
		
		public void Invoke(Action action)
		{
			script.Invoke(action);
		}
		
		public ITimer StartTimer(float delaySeconds, Action action)
		{
			return script.StartTimer(delaySeconds, action);
		}
		
		public IHeartBeat GenerateHeartBeat()
		{
			return new UnityHeartBeat(script);
		}
		
		public void Dispose()
		{
			GameObject.DestroyImmediate(gameObject);
		}
	}

	public class UnityTimer : ITimer
	{
		private UnityThreadDispatcherScript script;
		private System.Collections.IEnumerator coroutine;
		private Action action;
		
		public UnityTimer(float delaySeconds, Action action, UnityThreadDispatcherScript script)
		{
			this.script = script;
			this.action = action;
			coroutine = script.TimerCoroutine(delaySeconds, action);
			// Starting the coroutine goes through Invoke, so a timer created off the main thread
			// starts at the next Update.
			script.Invoke( () => { script.StartCoroutine(coroutine); } );
		}
		
		public void Cancel()
		{
			script.Invoke( () => { script.StopCoroutine(coroutine); } );
		}
		
		public void RestartWithTime(float newTime)
		{
			// The lambda runs on the Unity thread, so the nested Cancel runs inline and stops the
			// old coroutine before the field is replaced.
			script.Invoke( () => 
			{
				Cancel();
				coroutine = script.TimerCoroutine(newTime, action);
				script.StartCoroutine(coroutine);
			});
		}
	}

	public class UnityThreadDispatcherScript : MonoBehaviour
	{
		[ThreadStatic] public static bool IsUnityThread = false;
		
		readonly object lockObj = new object();
		System.Collections.Generic.Queue<Action> writeQueue = new System.Collections.Generic.Queue<Action>();
		System.Collections.Generic.Queue<Action> readQueue = new System.Collections.Generic.Queue<Action>();
		
		public void Invoke(Action action)
		{
			// Unity's methods need to be run in the game scheduler. 
			// If we're currently on a thread that's executing the game's actions, do that now,
			// otherwise schedule it for running on the scheduler thread by adding to a queue
			
			if (IsUnityThread)
				action();
			else
			{
				lock (lockObj)
					writeQueue.Enqueue(action);
			}
		}
		
		public ITimer StartTimer(float delaySeconds, Action action)
		{
			return new UnityTimer(delaySeconds, action, this);
		}
		
		public System.Collections.IEnumerator TimerCoroutine(float delay, Action action)
		{
			yield return new WaitForSeconds(delay);
			action();
		}
		
	    /// <summary>
	    /// Swapping the queues under the lock lets actions run outside it. Anything enqueued
	    /// meanwhile lands in the fresh write queue and runs next frame. An empty write queue
	    /// returns early.
	    /// </summary>
	    void Update() 
		{
			lock (lockObj)
			{
				if (writeQueue.Count == 0)
					return;
				
				var tmp = readQueue;
				readQueue = writeQueue;
				writeQueue = tmp;
			}
			
			while (readQueue.Count > 0)
			{
				readQueue.Dequeue()();
			}
		}
	}
	
	public class UnityHeartBeat : IDisposable, IHeartBeat
	{
		private UnityThreadDispatcherScript script;
		private System.Collections.IEnumerator coroutine;
		
		public UnityHeartBeat(UnityThreadDispatcherScript script)
		{
			this.script = script;
			coroutine = TimerCoroutine();
			script.Invoke(() => 
			{
				script.StartCoroutine(coroutine);
			});
		}
		
		public event Action HeartBeat;
		
		public void Dispose()
		{
			// From another thread the stop runs next frame, after the field below is cleared, so
			// it stops the coroutine kept here.
			var stopping = coroutine;
			script.Invoke(() => 
			{
				script.StopCoroutine(stopping);
			});
			
			coroutine = null;
		}
		
		private System.Collections.IEnumerator TimerCoroutine()
		{
			while (true)
			{
				// Copying the handler first means an unsubscribe between the null check and the
				// call cannot cause a null invocation.
				var temp = HeartBeat;
				if (temp != null)
					temp();
				// Handlers fire once per frame, at the end of the frame.
				yield return new WaitForEndOfFrame();
			}
		}
	}
}
