// The start: does Unity's part for the game's boot objects, steps frames and prints what the game computed.
using System;
using System.IO;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		string saveFolder = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "save");
		Engine.Reset(saveFolder);
		Console.WriteLine("save folder: " + saveFolder);

		Boot<Billing>();
		Boot<GlobalVars>();
		OpponentLadder ladder = Boot<OpponentLadder>(false);
		ladder.opponentsList = new Const.OpponentType[Const.NUM_ROUNDS];
		ladder.numOpponentsList = new int[Const.NUM_ROUNDS];
		for (int i = 0; i < Const.NUM_ROUNDS; i++)
			ladder.numOpponentsList[i] = 1;
		ladder.gameObject.SetActive(true);
		Boot<LocalizationMgr>();
		Boot<MusicMgr>();
		Boot<NotificationMgr>();
		Boot<FacebookSaveData>();
		Boot<FacebookMgr>();
		Boot<AdMgr>();
		Boot<PersistentSceneMgr>();

		Engine.Run(5f);

		GlobalVars game = GlobalVars.Instance;
		Console.WriteLine("coins: " + game.GetCurrency(Const.CurrencyType.Coins));
		Console.WriteLine("diamonds: " + game.GetCurrency(Const.CurrencyType.Diamonds));
		Console.WriteLine("energy bars: " + game.EnergyBarsCount + " of " + Const.EnergyMaxBars);
		Console.WriteLine("round: " + game.RoundId + " (reached " + game.ReachedRoundId + ")");
		Console.WriteLine("language: " + LocalizationMgr.Instance.LoadedLanguage);
		Application.Quit();
	}

	// a scene's root object with its component, woken now or once its inspector values are set
	static T Boot<T>(bool wake = true) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T component = go.AddComponent<T>();
		go.SetActive(wake);
		return component;
	}
}
