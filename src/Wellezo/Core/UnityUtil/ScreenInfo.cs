/*
 * Reads Unity's screen width, height and DPI, returning zero instead of passing on any exception
 * the Screen API throws.
 */
using UnityEngine;

namespace Wellezo.Core.UnityUtil
{
	public static class ScreenInfo
	{
		public static int Width
		{
			get
			{
				try { return Screen.width; }
				catch { return 0; }
			}
		}

		public static int Height
		{
			get
			{
				try { return Screen.height; }
				catch { return 0; }
			}
		}
		
		public static float Dpi
		{
			get
			{
				try { return Screen.dpi; }
				catch { return 0f; }
			}
		}
	}
}
