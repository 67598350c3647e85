using System;
using UnityEngine;
using Wellezo.Core.Util;

namespace Wellezo.Core.UnityUtil
{
    public class UnityPreferences : PreferencesBase
    {
		/// <summary>
		/// Give an indication when we made a change.
		/// </summary>
		public bool IsChanged { get; private set;}

		/// <summary>
		/// Gets the int.
		/// </summary>
		/// <returns>The int.</returns>
		/// <param name="key">Key.</param>
		/// <param name="defaultVal">Default value.</param>
		public override int GetInt(string key, int defaultVal = 0)
		{
			return PlayerPrefs.GetInt(key, defaultVal);
		}

		/// <summary>
		/// Gets the long.
		/// </summary>
		/// <returns>The long.</returns>
		/// <param name="key">Key.</param>
		/// <param name="defaultVal">Default value.</param>
		public override long GetLong(string key, long defaultVal = 0)
		{	
			// PlayerPrefs has no long type, so longs are stored as decimal strings. For example,
			// 9000000000 is stored as "9000000000".
			try
			{
				return long.Parse(PlayerPrefs.GetString(key, defaultVal.ToString()));
			}
			catch (System.FormatException)
			{
				// Stored text that is not a number, such as a string written under the same key,
				// falls back to the default.
				return defaultVal;
			}
		}

		/// <summary>
		/// Gets the float.
		/// </summary>
		/// <returns>The float.</returns>
		/// <param name="key">Key.</param>
		/// <param name="defaultVal">Default value.</param>
		public override float GetFloat(string key, float defaultVal = 0f)
		{
			return PlayerPrefs.GetFloat(key, defaultVal);
		}
		
		/// <summary>
		/// Gets the string.
		/// </summary>
		/// <returns>The string.</returns>
		/// <param name="key">Key.</param>
		/// <param name="defaultVal">Default value.</param>
		public override string GetString(string key, string defaultVal = "")
		{
			return PlayerPrefs.GetString(key, defaultVal);
		}
		
		/// <summary>
		/// Sets the int.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="val">Value.</param>
		public override void SetInt(string key, int val)
		{
			PlayerPrefs.SetInt(key, val);
			IsChanged = true; 
		}

		/// <summary>
		/// Sets the float.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="val">Value.</param>
		public override void SetFloat(string key, float val)
		{
			PlayerPrefs.SetFloat(key, val);
			IsChanged = true; 
		}

		/// <summary>
		/// Sets the long.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="val">Value.</param>
		public override void SetLong(string key, long val)
		{		
			// Must stay in step with GetLong's parsing, which reads this string back.
			PlayerPrefs.SetString(key, val.ToString());
			IsChanged = true;
		}

		/// <summary>
		/// Sets the string.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="val">Value.</param>
		public override void SetString(string key, string val)
		{
			PlayerPrefs.SetString(key, val);
			IsChanged = true; 
		}

		/// <summary>
		/// Determines whether this instance has key.
		/// </summary>
		/// <returns><c>true</c> if this instance has key; otherwise, <c>false</c>.</returns>
		/// <param name="key">Key.</param>
		public override bool HasKey(string key)
		{
			return PlayerPrefs.HasKey(key);
		}
		
		/// <summary>
		/// Deletes the key.
		/// </summary>
		/// <param name="key">Key.</param>
		public override void DeleteKey(string key)
		{
			PlayerPrefs.DeleteKey(key);
			IsChanged = true;
		}
		
		/// <summary>
		/// Deletes all.
		/// </summary>
		public override void DeleteAll()
		{
			PlayerPrefs.DeleteAll();
			IsChanged = true;
		}
		
		/// <summary>
		/// Save this instance.
		/// </summary>
		public override void Save()
		{
			// Writes pending preferences to disk. Only after this is it correct to clear
			// IsChanged.
			PlayerPrefs.Save();
			IsChanged = false;
		}		
	}
}
