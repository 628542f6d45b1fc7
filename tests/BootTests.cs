/*
 * Checks that GlobalVars keeps its state across a Restart. A fresh instance credits the starting
 * currencies on its second frame. A new instance then reads back the balances, a round number past
 * the ladder's end, and a date written under another culture.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void FirstRunCreditsTheInitialCurrencyAndARestartReadsBackWhatWasSaved()
	{
		GlobalVars game = Add<GlobalVars>();
		// After one step the coins are still 0; the starting balances appear only after the second
		// step.
		Engine.Step(0.1f);
		Assert.Equal(0, game.GetCurrency(Const.CurrencyType.Coins));
		Engine.Step(0.1f);
		Assert.Equal((int)Const.InitialCoins, game.GetCurrency(Const.CurrencyType.Coins));
		Assert.Equal((int)Const.InitialDiamonds, game.GetCurrency(Const.CurrencyType.Diamonds));

		game.DebitBalance(Const.CurrencyType.Coins, 100);
		game.CreditBalance(Const.CurrencyType.Diamonds, 3);
		// the last round of a 20-round ladder won, as Game.OnGameOver raises it
		Add<OpponentLadder>(l => { l.opponentsList = new Const.OpponentType[20]; l.numOpponentsList = new int[20]; });
		game.RoundId = 20;
		Restart();
		game = Add<GlobalVars>();
		Engine.Run(0.5f);
		// Round 20 is one past index 19, the last of the 20-entry ladder, and the restarted
		// GlobalVars reads it back as 19.
		Assert.Equal(19, (int)game.RoundId);
		Assert.Equal(19, (int)game.ReachedRoundId);
		Assert.Equal(Const.InitialCoins - 100, game.GetCurrency(Const.CurrencyType.Coins));
		Assert.Equal(Const.InitialDiamonds + 3, game.GetCurrency(Const.CurrencyType.Diamonds));
	}

	[Fact]
	public void DatesSavedUnderOneDeviceLocaleReadBackUnderAnother()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		try
		{
			// de-DE writes dates day first, so saving under it and loading under en-US checks that
			// the saved date does not depend on the current culture.
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			GlobalVars game = Add<GlobalVars>();
			Engine.Run(0.5f);
			game.FBPostLastTime = new DateTime(2026, 12, 14, 10, 41, 24);
			Add<OpponentLadder>(l => { l.opponentsList = new Const.OpponentType[20]; l.numOpponentsList = new int[20]; });
			game.RoundId = 7;
			Restart();
			CultureInfo.CurrentCulture = new CultureInfo("en-US");
			game = Add<GlobalVars>();
			Engine.Run(0.5f);
			Assert.Equal(new DateTime(2026, 12, 14, 10, 41, 24), game.FBPostLastTime);
			Assert.Equal(7, (int)game.RoundId);
		}
		finally
		{
			// Puts back the thread's culture so that later tests do not run under en-US.
			CultureInfo.CurrentCulture = culture;
		}
	}
}
