// Stand-in for the Flurry analytics plug-in: events and errors go to the log.
using System.Collections.Generic;
using UnityEngine;

namespace Flurry
{
	// a namespace exists in a referenced library only through a type
	class NamespaceMarker {}
}

public class FlurryAnalytics
{
	static FlurryAnalytics instance;
	public static FlurryAnalytics Instance()
	{
		if (instance == null)
			instance = new FlurryAnalytics();
		return instance;
	}

	public void LogEvent(string eventName)
	{
		Debug.Log("Flurry event: " + eventName);
	}

	public void LogEvent(string eventName, Dictionary<string, string> parameters, bool timed = false)
	{
		List<string> pairs = new List<string>();
		if (parameters != null)
			foreach (KeyValuePair<string, string> p in parameters)
				pairs.Add(p.Key + "=" + p.Value);
		Debug.Log("Flurry event: " + eventName + " {" + string.Join(", ", pairs) + "}" + (timed ? " (timed)" : ""));
	}

	public void LogError(string errorId, string message, string errorClass)
	{
		Debug.Log("Flurry error: " + errorId + ": " + message + " (" + errorClass + ")");
	}
}
