// Stand-in for the native side of the device plug-ins: their results reach the game on a later frame, as UnitySendMessage would deliver them.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class NativePluginAgent : MonoBehaviour
{
	static NativePluginAgent agent;
	static List<Action> pending = new List<Action>();

	// Runs the action in the agent's next Update (a hidden, persistent GameObject made on demand).
	public static void Post(Action action)
	{
		if (agent == null)
		{
			pending.Clear();
			GameObject go = new GameObject("NativePluginAgent");
			DontDestroyOnLoad(go);
			agent = go.AddComponent<NativePluginAgent>();
		}
		pending.Add(action);
	}

	// Calls the named method, with these arguments, on every live component that has it (the game's receiver).
	public static void Send(string method, params object[] args)
	{
		Post(() => Deliver(method, args));
	}

	public static int Deliver(string method, params object[] args)
	{
		int count = 0;
		foreach (UnityEngine.Object o in FindObjectsOfType(typeof(MonoBehaviour)))
		{
			MethodInfo m = FindMethod(o.GetType(), method, args.Length);
			if (m == null)
				continue;
			ParameterInfo[] ps = m.GetParameters();
			object[] callArgs = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				callArgs[i] = i < args.Length ? args[i] : ps[i].DefaultValue;
			count++;
			try
			{
				m.Invoke(o, callArgs);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.ToString());
			}
		}
		if (count == 0)
			Debug.LogWarning("Native plug-in: no receiver for " + method);
		return count;
	}

	static MethodInfo FindMethod(Type type, string name, int argCount)
	{
		for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
		{
			foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (m.Name != name)
					continue;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length >= argCount && (ps.Length == argCount || ps[argCount].IsOptional))
					return m;
			}
		}
		return null;
	}

	// An ad plug-in keeps its first listener object alive across scenes and destroys later copies.
	internal static void Retain(ref bool instanceFound, ref GameObject retained, GameObject go)
	{
		if (instanceFound && retained != null && retained != go)
		{
			Destroy(go);
			return;
		}
		instanceFound = true;
		retained = go;
		DontDestroyOnLoad(go);
	}

	// Forgets every plug-in stand-in's state (session, scores, dialogs, purchases) and pending results.
	public static void Reset()
	{
		pending.Clear();
		FacebookSNS.Reset();
		TwitterSNS.Reset();
		GoogleGPGS.Reset();
		SmartIAP.Reset();
		NativeToolbox.DialogKit.Reset();
		NativeToolbox.MessagingKit.Reset();
		AdmobAd.Reset();
		ChartboostAd.Reset();
		VungleAd.Reset();
	}

	void Update()
	{
		if (pending.Count == 0)
			return;
		List<Action> now = new List<Action>(pending);
		pending.Clear();
		foreach (Action a in now)
		{
			try
			{
				a();
			}
			catch (Exception e)
			{
				Debug.LogError(e.ToString());
			}
		}
	}
}
