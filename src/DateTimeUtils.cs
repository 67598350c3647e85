using UnityEngine;
using System;
using System.Reflection;
using System.Text.RegularExpressions;

public static class DateTimeUtils {
	public static string GetBuildDateTime() {
		return GetStringFromUnixTimeStamp (GetBuildUnixTimeStamp ());
	}

	public static int GetBuildUnixTimeStamp() {
		Assembly assembly = Assembly.GetCallingAssembly();
		AssemblyName assemblyName = assembly.GetName ();
		Version version = assemblyName.Version;
		// Build is days since 1 January 2000 and Revision is seconds since midnight halved, so
		// Build 1, Revision 100 gives 2 January 2000 00:03:20, in the build machine's local time.
		DateTime buildDateAndTime = new DateTime(2000, 1, 1).Add(new TimeSpan(TimeSpan.TicksPerDay * version.Build + // days since 1 January 2000
		                                                                      TimeSpan.TicksPerSecond * 2 * version.Revision)); // seconds since midnight, (multiply by 2 to get original)
		TimeSpan ts = buildDateAndTime.ToUniversalTime() - GetDateTime1970();
		return (int)ts.TotalSeconds;
	}

	public static int GetUnixTimeStampFromString(string dateTime) {
		try {
			// Expects the "mmm dd yyyy hh:mm:ss" form that GetStringFromUnixTimeStamp produces. A
			// failed parse or a missing part returns -1.
			string[] parts = Regex.Split (dateTime, @"\s+");
			int year = Int32.Parse (parts [2]);
			string months = "janfebmaraprmayjunjulaugsepoctnovdec";
			// Each month name takes three characters, so "mar" is at index 6, giving month 3. Text
			// that is not one of those names returns -1.
			int monthIndex = months.IndexOf (parts [0].ToLower ());
			if (parts [0].Length != 3 || monthIndex % 3 != 0)
				return -1;
			int month = monthIndex / 3 + 1;
			int day = Int32.Parse (parts [1]);

			string[] timeParts = parts [3].Split (':');
			int hour = Int32.Parse (timeParts [0]);
			int min = Int32.Parse (timeParts [1]);
			int sec = Int32.Parse (timeParts [2]);

			// Read as local time, mirroring the local output of GetStringFromUnixTimeStamp.
			DateTime localDateTime = new DateTime(year,month,day,hour,min,sec,DateTimeKind.Local);
			TimeSpan diff = localDateTime.ToUniversalTime() - GetDateTime1970();
			return (int)diff.TotalSeconds;
		} catch {
			return -1;
		}
	}

	public static string GetStringFromUnixTimeStamp(int ts) {
		//https://msdn.microsoft.com/en-us/library/system.datetimekind.aspx

		// unix timestamp to UTC DateTime
		DateTime dateTime = GetDateTime1970().AddSeconds( ts );
		
		//UTC DateTime to local
		dateTime = dateTime.ToLocalTime ();

		string months = "janfebmaraprmayjunjulaugsepoctnovdec";
		// Month 5 starts at index 12, giving "may".
		string month = months.Substring ((dateTime.Month - 1) * 3, 3);
		string day = dateTime.Day.ToString("D2");
		string year = dateTime.Year.ToString ("D4");
		string hour = dateTime.Hour.ToString ("D2");
		string min = dateTime.Minute.ToString ("D2");
		string sec = dateTime.Second.ToString ("D2");

		return month + " " + day + " " + year + " " + hour + ":" + min + ":" + sec;
	}

	public static int GetUnixTimeStampNow() {
		// http://stackoverflow.com/questions/249760/how-to-convert-unix-timestamp-to-datetime-and-vice-versa
		return (int)(DateTime.UtcNow -
			GetDateTime1970()).TotalSeconds;
	}

	static DateTime GetDateTime1970() {
		return new DateTime(1970,1,1,0,0,0,DateTimeKind.Utc);
	}
}
