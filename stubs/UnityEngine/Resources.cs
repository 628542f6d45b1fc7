// Stand-in for Unity's Resources, SystemInfo and QualitySettings (UnityEngine).
using System;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object[] FindObjectsOfTypeAll(Type type) { return Object.FindObjects(type, true); }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in Device"; } }
	}

	public static class QualitySettings
	{
		/// <summary>
		/// Does nothing, unlike Unity.
		/// </summary>
		public static void SetQualityLevel(int index) { }
	}
}
