using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh with an empty save folder; Restart keeps the folder, as a restart of the app.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Restart();
	}

	protected void Restart()
	{
		Engine.Reset(saveFolder);
		NativePluginAgent.Reset();
		NotificationServices.CancelAllLocalNotifications();
	}

	/// <summary>A scene object with the component, woken once the caller's inspector values are set.</summary>
	protected static T Add<T>(Action<T> inspector = null, GameObject parent = null) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		T component = go.AddComponent<T>();
		if (inspector != null)
			inspector(component);
		go.SetActive(true);
		return component;
	}

	/// <summary>Writes a serialized field, public or not, as the inspector does.</summary>
	protected static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}

	public void Dispose()
	{
		Engine.Reset(null);
		if (Directory.Exists(saveFolder))
			Directory.Delete(saveFolder, true);
	}
}
