// Stand-in for the Unity engine (UnityEngine), not the engine itself: the plain types and components
// that the game's scripts use. Cameras render nothing and audio, animations and particles only
// record that they play; preferences are kept in memory; the screen is a settable device.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString()
		{
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity
		{
			get { return new Quaternion(0f, 0f, 0f, 1f); }
		}

		public override string ToString()
		{
			return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
		}
	}

	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	public class AnimationCurve
	{
		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		public Keyframe[] keys { get; set; }

		public int length
		{
			get { return keys.Length; }
		}

		/// <summary>
		/// The value at time, linear between keys and held before the first and after the last.
		/// </summary>
		public float Evaluate(float time)
		{
			if (keys.Length == 0)
				return 0f;
			if (time <= keys[0].time)
				return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				if (time <= keys[i].time)
				{
					var from = keys[i - 1];
					return from.value + (keys[i].value - from.value) * (time - from.time) / (keys[i].time - from.time);
				}
			}
			return keys[keys.Length - 1].value;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}

	public class Camera : Component
	{
		public int cullingMask { get; set; } = -1;

		public float fieldOfView { get; set; } = 60f;

		public float orthographicSize { get; set; } = 5f;
	}

	public class Animation : Component
	{
		public bool isPlaying { get; private set; }

		public bool Play()
		{
			isPlaying = true;
			return true;
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip { get; set; }

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}
	}

	public static class Application
	{
		public static bool isPlaying
		{
			get { return true; }
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		/// <summary>
		/// A value of another type under the key reads as the default, as on the engine.
		/// </summary>
		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Get(key, defaultValue);
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Get(key, defaultValue);
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Get(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			values[key] = value;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			values.Remove(key);
		}

		public static void DeleteAll()
		{
			values.Clear();
		}

		/// <summary>
		/// The values are kept in memory only, so there is nothing to write.
		/// </summary>
		public static void Save()
		{
		}
	}

	/// <summary>
	/// The device's screen; set it up as the device would report it.
	/// </summary>
	public static class Screen
	{
		public static int width { get; set; } = 1280;

		public static int height { get; set; } = 720;

		public static float dpi { get; set; } = 160f;
	}
}
