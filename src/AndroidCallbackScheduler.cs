using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AndroidCallbackScheduler : MonoBehaviour
{
	Queue<Action> taskQueue = new Queue<Action>();
	
	public static AndroidCallbackScheduler Create()
	{	
		GameObject gameObj = new GameObject("AndroidCallbackScheduler");
		AndroidCallbackScheduler scheduler = gameObj.AddComponent<AndroidCallbackScheduler>();
		
		// Surviving scene loads keeps queued callbacks from being lost.
		GameObject.DontDestroyOnLoad(gameObj);
		
		return scheduler;
	}
	
	public void Update()
	{
		// The lock is held while tasks run, so a task that calls QueueTask on this thread
		// re-enters and its addition is drained in this same frame.
		lock(taskQueue)
		{	// Check to see if have pending task to do in the "main" thread
			while(taskQueue.Count > 0)
			{	// Get a task off of the queue
				Action task = taskQueue.Dequeue();
				
				// Do the task
				task();
			}
		}
	}
	
	/// <summary>
	/// Queues the callback action.
	/// </summary>
	public void QueueTask(Action task)
	{
		lock(taskQueue)
		{	// Put the callback in the queue.  It will be processed back in the "main" thread in the Update function above
			taskQueue.Enqueue(task);
		}
	}
}
