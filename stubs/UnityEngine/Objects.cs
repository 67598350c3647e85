// Stand-in for the Unity engine (UnityEngine), not the engine itself: its scene objects, kept in
// memory. Game objects hold components; AddComponent wakes a MonoBehaviour at once, SendMessage calls
// a method of that name, public or private, on the object's MonoBehaviours, and Destroy calls
// OnDestroy. Engine.RunFrame plays the rest of the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public enum HideFlags
	{
		None = 0,
		HideAndDontSave = 61
	}

	public class Object
	{
		public virtual string name { get; set; }

		public HideFlags hideFlags { get; set; }

		/// <summary>
		/// Destroys at once here; the engine waits for the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			DestroyImmediate(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			var gameObject = obj as GameObject;
			if (gameObject != null)
			{
				foreach (Transform child in gameObject.transform)
					DestroyImmediate(child.gameObject);
				gameObject.transform.parent = null;
				foreach (var component in gameObject.components.ToList())
					DestroyImmediate(component);
				GameObject.all.Remove(gameObject);
			}
			var destroyed = obj as Component;
			if (destroyed != null && destroyed.gameObject.components.Remove(destroyed))
			{
				var behaviour = destroyed as MonoBehaviour;
				if (behaviour != null)
					behaviour.Call("OnDestroy");
			}
		}

		/// <summary>
		/// No scene is ever unloaded here, so every object already survives.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			all.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get; private set; }

		public static GameObject Find(string name)
		{
			return all.FirstOrDefault(o => o.activeSelf && o.name == name);
		}

		public T AddComponent<T>() where T : Component
		{
			var component = (T)Activator.CreateInstance(typeof(T), true);
			component.gameObject = this;
			components.Add(component);
			var behaviour = component as MonoBehaviour;
			if (behaviour != null)
				behaviour.Call("Awake");
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public void SendMessage(string methodName)
		{
			Send(methodName, new object[0]);
		}

		public void SendMessage(string methodName, object value)
		{
			Send(methodName, new[] { value });
		}

		void Send(string methodName, object[] args)
		{
			bool received = false;
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				received |= behaviour.Call(methodName, args) || (args.Length > 0 && behaviour.Call(methodName));
			if (!received)
				Debug.LogWarning("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName)
		{
			gameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			gameObject.SendMessage(methodName, value);
		}
	}

	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 position { get; set; }

		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToList().GetEnumerator();
		}
	}

	public sealed class Coroutine
	{
		internal readonly IEnumerator routine;
		internal object wait;
		internal int frame;
		internal float resumeAt;

		internal Coroutine(IEnumerator routine)
		{
			this.routine = routine;
		}

		/// <summary>
		/// Runs the routine to its next yield; false when it has ended.
		/// </summary>
		internal bool Step()
		{
			if (!routine.MoveNext())
				return false;
			wait = routine.Current;
			frame = Engine.frameCount;
			var seconds = wait as WaitForSeconds;
			resumeAt = Time.time + (seconds != null ? seconds.seconds : 0f);
			return true;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine(routine);
			if (coroutine.Step())
				coroutines.Add(coroutine);
			return coroutine;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			coroutines.RemoveAll(c => c.routine == routine);
		}

		internal bool Runs
		{
			get { return gameObject.activeSelf && gameObject.components.Contains(this); }
		}

		/// <summary>
		/// Calls this behaviour's method of that name and argument count, as the engine calls its
		/// messages: public or private, declared here or in a base class. False where there is none.
		/// </summary>
		internal bool Call(string methodName, params object[] args)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (var type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				var method = type.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
				if (method == null)
					continue;
				try
				{
					method.Invoke(this, args);
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
				return true;
			}
			return false;
		}
	}
}
