using System;
using System.Collections.Generic;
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

	/// <summary>A child object, active unless told otherwise; its components wake together once all are added.</summary>
	protected static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		return Child(parent, name, true, components);
	}

	protected static GameObject Child(GameObject parent, string name, bool active, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		foreach (Type t in components)
			go.AddComponent(t);
		go.SetActive(active);
		return go;
	}

	/// <summary>The menu's Facebook part, its popups and buttons inactive children of it, woken once the caller's values are set.</summary>
	protected static FacebookMenuListener FacebookMenu(Action<FacebookMenuListener> inspector = null)
	{
		return Add<FacebookMenuListener>(m =>
		{
			foreach (FieldInfo f in typeof(FacebookMenuListener).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (f.FieldType == typeof(GameObject)) f.SetValue(m, Child(m.gameObject, f.Name, false));
			if (inspector != null)
				inspector(m);
		});
	}

	/// <summary>The boot objects (billing, a toy of each champion, the ladder, GlobalVars) with the save loaded.</summary>
	protected static GlobalVars Boot()
	{
		Add<Billing>();
		List<ToyBoxData> toys = new List<ToyBoxData>();
		for (int i = 0; i < GlobalVars.NumChampions; i++)
			toys.Add(Add<ToyBoxData>(t => t.champion = (Const.Champion)i));
		Add<OpponentLadder>(l => {
			l.opponentsList = new Const.OpponentType[Const.NUM_ROUNDS];
			l.numOpponentsList = new int[Const.NUM_ROUNDS];
			for (int i = 0; i < Const.NUM_ROUNDS; i++)
				l.numOpponentsList[i] = 1;
		});
		GlobalVars game = Add<GlobalVars>(g => { g.TBDataList = toys; g.splashTexture = new Texture2D(4, 4); });
		Engine.Step(0.1f);
		Engine.Step(0.1f);
		return game;
	}

	/// <summary>The menu's energy banner with its popup screens and the selected toy's name and tier.</summary>
	protected static EnergyBannerListener Banner()
	{
		GameObject banner = new GameObject("EnergyBanner");
		return Add<EnergyBannerListener>(b => {
			foreach (string field in new[] { "_getMoreEnergyScreen", "_getFreeEnergyScreen", "_notEnoughDiamondsScreen", "_notEnoughCoinsScreen", "_getMoreToysScreen", "_getMoreUpgradesScreen", "backButtonGO" })
				Set(b, field, Child(banner, field));
			Set(b, "_characterName", Child(banner, "Name", typeof(UILabel), typeof(UILabelCharacterName)).GetComponent<UILabelCharacterName>());
			Set(b, "_characterTier", Child(banner, "Tier", typeof(UILabel), typeof(UILabelCharacterTier)).GetComponent<UILabelCharacterTier>());
		}, banner);
	}

	public void Dispose()
	{
		Engine.Reset(null);
		if (Directory.Exists(saveFolder))
			Directory.Delete(saveFolder, true);
	}
}
