/*
 * Fills one results-screen row: ManualUpdate sets its icon, localized label and the coin value
 * that GetStatValue computes for its statType. Count stats multiply attack counts by the reward,
 * bonus stats pay only when their condition holds, and the win/lose row may be raised by a
 * one-time top-up. The Total row sums every sibling UILabelStat under the same parent, credits
 * that sum and stores it as LastScore. It also reports the sum to social, rating and leaderboard
 * services. Game.Instance.StatsProcessed gates the one-time side effects, so only rows refreshed
 * before the Total row fire their analytics events and counters.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Storage;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using Random = UnityEngine.Random;

public class UILabelStat : MonoBehaviour
{
    #region Members
    /// <summary>
    /// Selects the branch in GetBaseRewardCoins and GetStatValue; Total makes this the summing row.
    /// </summary>
    public Const.ResultsStatType statType;
    /// <summary>
    /// Localization key for the label; the win/lose row ignores it and uses the fixed winner or
    /// loser keys.
    /// </summary>
    public string statName;

    public Texture iconTexture;
    /// <summary>
    /// Base rewards: the win/lose row reads index 1 on a win and index 0 on a loss, so it needs two
    /// entries; every other paying row reads index 0.
    /// </summary>
    public int[] rewardCoins;

    [SerializeField] UITexture spriteIcon;
    [SerializeField] public UILabel labelStat;
    [SerializeField] public UILabel labelPrice;
    
    
    #endregion
    #region Methods

    /// <summary>
    /// Static, so it is shared by all rows and results screens while the app runs. The first Total
    /// evaluation submits leaderboard scores whether or not the user is signed in; later ones
    /// submit only when signed in.
    /// </summary>
    public static bool bTryToLogin = true;
    /// <summary>
    /// Each target is optional, and a missing icon, label or price label is skipped. On the Total
    /// row, the value is computed through GetStatValue, so coins are credited each time this runs.
    /// </summary>
    public void ManualUpdate()
    {
        if (spriteIcon)
        {
            spriteIcon.mainTexture = iconTexture;
        }
        if (labelStat)
        {
            if (statType == Const.ResultsStatType.WinnerOrLooser)
            {
                if (Game.Instance.IsWinner)
                {
                    labelStat.text = LocalizationMgr.Instance.GetTextValue("Results.Stat.WinnerReward");
                }
                else
                {
                    labelStat.text = LocalizationMgr.Instance.GetTextValue("Results.Stat.LoserReward");
                }
            }
            else
            {
                labelStat.text = LocalizationMgr.Instance.GetTextValue(statName);
            }
            
        }
        if (labelPrice)
        {
            // Without GlobalVars the price shows "0" and GetStatValue is not called, so the Total
            // row's side effects are skipped as well.
            labelPrice.text = GlobalVars.Instance ? GlobalVars.Instance.GetFormattedNumber(GetStatValue()) : "0";
        }
    }

    private int GetBaseRewardCoins()
    {
        // Total is not listed and falls to the default, which logs and returns 0; the Total branch
        // of GetStatValue does not call this.
        switch (this.statType)
        {
            case Const.ResultsStatType.WinnerOrLooser:
                if (Game.Instance.IsWinner)
                {
                    return this.rewardCoins[1];
                }
                else
                {
                    return this.rewardCoins[0];    
                }
            
            case Const.ResultsStatType.ComboMove:
            case Const.ResultsStatType.PerfectMove:
            case Const.ResultsStatType.SpecialAttack:
            case Const.ResultsStatType.PerfectDefense:
            case Const.ResultsStatType.FirstHitBonus:
            case Const.ResultsStatType.TimeBonus:
                return this.rewardCoins[0];
                
            default:
                Debug.LogError("case not implemented " + this.statType);
                return 0;
            
        }
    }
    private int GetRewardCoins()
    {
        // Scales by the global multiplier (1 without GlobalVars) and truncates: a base of 50 × 1.5
        // gives 75, while 5 × 1.5 gives 7.5 and then 7.
        return (int)(this.GetBaseRewardCoins() * (GlobalVars.Instance ? GlobalVars.Instance.GetRewardCoinsMultiplier() : 1.0f));
    }
    
    private int GetStatValue()
    {
        switch (this.statType)
        {
            case Const.ResultsStatType.ComboMove:
                // Analytics fire only for an unprocessed result with at least one combo. The value
                // is count × reward, for example 4 combos × 75 = 300, and a zero count gives 0;
                // without GlobalVars the plain reward is returned.
                if (!Game.Instance.StatsProcessed && GlobalVars.Instance && GlobalVars.Instance.playerStats.numAttacks[0]>0)
                {
                    string flurryEventName = "GameResults-ComboMove";
                    Dictionary<string, string> flurryParams = new Dictionary<string, string>();
                    flurryParams.Add("ComboMoves", GlobalVars.Instance.playerStats.numAttacks[0].ToString());
                    string cup = GlobalVars.Instance ? GlobalVars.Instance.RoundId.ToString() : "-1";
                    string reachedCup = GlobalVars.Instance ? GlobalVars.Instance.ReachedRoundId.ToString() : "-1";
                    flurryParams.Add("RoundId", cup);
                    flurryParams.Add("ReachedRoundId", reachedCup);
                    FlurryAnalytics.Instance().LogEvent(flurryEventName, flurryParams); 
                }
                return GlobalVars.Instance ? GlobalVars.Instance.playerStats.numAttacks[0] * this.GetRewardCoins() : this.GetRewardCoins();
                
            case Const.ResultsStatType.PerfectMove:
                // Same pattern as combo moves, using numAttacks[1].
                if (!Game.Instance.StatsProcessed && GlobalVars.Instance && GlobalVars.Instance.playerStats.numAttacks[1]>0)
                {
                    string flurryEventName = "GameResults-PerfectMove";
                    Dictionary<string, string> flurryParams = new Dictionary<string, string>();
                    flurryParams.Add("PerfectMoves", GlobalVars.Instance.playerStats.numAttacks[1].ToString());
                    string cup = GlobalVars.Instance ? GlobalVars.Instance.RoundId.ToString() : "-1";
                    string reachedCup = GlobalVars.Instance ? GlobalVars.Instance.ReachedRoundId.ToString() : "-1";
                    flurryParams.Add("RoundId", cup);
                    flurryParams.Add("ReachedRoundId", reachedCup);
                    FlurryAnalytics.Instance().LogEvent(flurryEventName, flurryParams); 
                }
                return GlobalVars.Instance ? GlobalVars.Instance.playerStats.numAttacks[1] * this.GetRewardCoins() : this.GetRewardCoins();
                
            case Const.ResultsStatType.SpecialAttack:
                // Same pattern as combo moves, using numAttacks[2].
                if (!Game.Instance.StatsProcessed && GlobalVars.Instance && GlobalVars.Instance.playerStats.numAttacks[2]>0)
                {
                    string flurryEventName = "GameResults-SpecialAttacks";
                    Dictionary<string, string> flurryParams = new Dictionary<string, string>();
                    flurryParams.Add("SpecialAttacks", GlobalVars.Instance.playerStats.numAttacks[2].ToString());
                    string cup = GlobalVars.Instance ? GlobalVars.Instance.RoundId.ToString() : "-1";
                    string reachedCup = GlobalVars.Instance ? GlobalVars.Instance.ReachedRoundId.ToString() : "-1";
                    flurryParams.Add("RoundId", cup);
                    flurryParams.Add("ReachedRoundId", reachedCup);
                    FlurryAnalytics.Instance().LogEvent(flurryEventName, flurryParams); 
                }
                return GlobalVars.Instance ? GlobalVars.Instance.playerStats.numAttacks[2] * this.GetRewardCoins() : this.GetRewardCoins();
                
            case Const.ResultsStatType.PerfectDefense:
                // Pays only when the player's Life equals Const.FightersLife;
                // NumBonusPerfectDefense rises once per unprocessed result.
                if (Game.Instance.Player.Life == Const.FightersLife)
                {
                    if (!Game.Instance.StatsProcessed)
                    {
                        string flurryEventName = "GameResults-PerfectDefense";
                        string cup = GlobalVars.Instance ? GlobalVars.Instance.RoundId.ToString() : "-1";
                        string reachedCup = GlobalVars.Instance ? GlobalVars.Instance.ReachedRoundId.ToString() : "-1";
                        Dictionary<string, string> flurryParams = new Dictionary<string, string>();
                        flurryParams.Add("Player", Game.Instance.Player.champion.ToString());
                        flurryParams.Add("RoundId", cup);
                        flurryParams.Add("ReachedRoundId", reachedCup);
                        FlurryAnalytics.Instance().LogEvent(flurryEventName, flurryParams); 
                        GlobalVars.Instance.NumBonusPerfectDefense++;
                    }
                    return this.GetRewardCoins();
                }
                
                return 0;
                
            case Const.ResultsStatType.FirstHitBonus:
                // Pays the reward when the first-hit flag is set in the player's stats, and
                // NumBonusFirstHit rises once per unprocessed result.
                if (GlobalVars.Instance.playerStats.firstHitBonus)
                {
                    if (!Game.Instance.StatsProcessed)
                    {
                        string flurryEventName = "GameResults-FirstHitBonus";
                        string cup = GlobalVars.Instance ? GlobalVars.Instance.RoundId.ToString() : "-1";
                        string reachedCup = GlobalVars.Instance ? GlobalVars.Instance.ReachedRoundId.ToString() : "-1";
                        Dictionary<string, string> flurryParams = new Dictionary<string, string>();
                        flurryParams.Add("Player", Game.Instance.Player.champion.ToString());
                        flurryParams.Add("RoundId", cup);
                        flurryParams.Add("ReachedRoundId", reachedCup);
                        FlurryAnalytics.Instance().LogEvent(flurryEventName, flurryParams); 
                        GlobalVars.Instance.NumBonusFirstHit++;
                    }
                    return this.GetRewardCoins();
                }
                return 0;
            
            case Const.ResultsStatType.TimeBonus:
                if (Game.Instance.IsWinner)
                {
                    // A win with at least one second left pays seconds × reward, truncated after
                    // the product: 12.6 s × 75 = 945. The analytics event reports the seconds as
                    // 12.
                    if (Game.Instance.countdownTimer>=1)
                    {
                        if (!Game.Instance.StatsProcessed)
                        {
                            string flurryEventName = "GameResults-TimeBonus";
                            string cup = GlobalVars.Instance ? GlobalVars.Instance.RoundId.ToString() : "-1";
                            string reachedCup = GlobalVars.Instance ? GlobalVars.Instance.ReachedRoundId.ToString() : "-1";
                            Dictionary<string, string> flurryParams = new Dictionary<string, string>();
                            flurryParams.Add("remainingSecs", ((int) Game.Instance.countdownTimer).ToString());
                            flurryParams.Add("RoundId", cup);
                            flurryParams.Add("ReachedRoundId", reachedCup);
                            FlurryAnalytics.Instance().LogEvent(flurryEventName, flurryParams);
                            if (GlobalVars.Instance)
                            {
                                GlobalVars.Instance.NumBonusTime++;
                            }
                        }
                        return (int)(Game.Instance.countdownTimer * this.GetRewardCoins());
                        
                    }
                    return 0;
                    
                }
                
                return 0;
            
            case Const.ResultsStatType.WinnerOrLooser:
                // Streak bookkeeping in the static Const counters, done once per unprocessed
                // result. A win clears ConsecutiveLoses and raises MostConsecutiveWins; a loss
                // raises NumBonusLose and ConsecutiveLoses and clears MostConsecutiveWins, so
                // MostConsecutiveWins holds the current win streak.
                if (!Game.Instance.StatsProcessed)
                {
                    if (Game.Instance.IsWinner)
                    {
                        Const.ConsecutiveLoses = 0;
                        Const.MostConsecutiveWins++;
                        string flurryEventName = "GameResults-Winner";
                        string cup = GlobalVars.Instance ? GlobalVars.Instance.RoundId.ToString() : "-1";
                        string reachedCup = GlobalVars.Instance ? GlobalVars.Instance.ReachedRoundId.ToString() : "-1";
                        Dictionary<string, string> flurryParams = new Dictionary<string, string>();
                        flurryParams.Add("Player", Game.Instance.Player.champion.ToString());
                        flurryParams.Add("RoundId", cup);
                        flurryParams.Add("ReachedRoundId", reachedCup);
                        FlurryAnalytics.Instance().LogEvent(flurryEventName, flurryParams); 
                    }
                    else
                    {
                        GlobalVars.Instance.NumBonusLose++;
                        Const.MostConsecutiveWins = 0;
                        Const.ConsecutiveLoses++;
                        string flurryEventName = "GameResults-Loser";
                        string cup = GlobalVars.Instance ? GlobalVars.Instance.RoundId.ToString() : "-1";
                        string reachedCup = GlobalVars.Instance ? GlobalVars.Instance.ReachedRoundId.ToString() : "-1";
                        Dictionary<string, string> flurryParams = new Dictionary<string, string>();
                        flurryParams.Add("Player", Game.Instance.Player.champion.ToString());
                        flurryParams.Add("RoundId", cup);
                        flurryParams.Add("ReachedRoundId", reachedCup);
                        FlurryAnalytics.Instance().LogEvent(flurryEventName, flurryParams); 
                    }
                }

                // One-time top-up: applies on a win with ReachedRoundId 5, while
                // GlobalVars.AwardedCoinsToBuyMK is unset and the Samurai is not purchased.
                if (Game.Instance.IsWinner && (int) GlobalVars.Instance.ReachedRoundId == 5 && !GlobalVars.Instance.AwardedCoinsToBuyMK)
                {
                    if (!GlobalVars.Instance.GetTBIsPurchased(Const.Champion.Samurai))
                    {
                        // Static flag shared by all rows; the Total row copies it into
                        // GlobalVars.AwardedCoinsToBuyMK, which closes this branch on later
                        // results.
                        awardedCoinsToBuyMK = true;
                        UILabelStat[] uiLabelStats;
                        uiLabelStats = transform.parent.GetComponentsInChildren<UILabelStat>();
                    
                        int currentLevelResult = 0;
                        // The siblings are summed with StatsProcessed raised, so their events and
                        // counters run only in their own refresh.
                        bool statsProcessed = Game.Instance.StatsProcessed;
                        Game.Instance.StatsProcessed = true;
                        for (int i = 0; i < uiLabelStats.Length; i++)
                        {
                            // Skips Total, whose evaluation credits coins, and every win/lose row,
                            // this one included, because evaluating it would re-enter this branch.
                            if (uiLabelStats[i].statType == Const.ResultsStatType.Total ||
                                uiLabelStats[i].statType == Const.ResultsStatType.WinnerOrLooser)
                            {
                                continue;
                            }

                            currentLevelResult += uiLabelStats[i].GetStatValue();
                        }
                        // Restores the earlier flag, so the events in this row's own refresh still
                        // depend on the real state.
                        Game.Instance.StatsProcessed = statsProcessed;

                        // The top-up is the Samurai price, minus this result's other rows, minus
                        // current coins, plus 10000; for example, price 20000, rows 1500 and coins
                        // 3000 give 25500.
                        int rewardCoins = (int) ((GlobalVars.Instance.GetTBDataByChampion(Const.Champion.Samurai).priceCoins - currentLevelResult -
                                                  GlobalVars.Instance.GetCurrency(Const.CurrencyType.Coins)) +
                                                 10000);
                        // Used only when it is positive and larger than the normal reward;
                        // otherwise the normal reward is paid.
                        if (rewardCoins > 0 && rewardCoins > GetRewardCoins())
                        {
                            print("give coins: " + rewardCoins + " instead of " + GetRewardCoins());
                            return rewardCoins;
                        }

                    }
                }
                
                return this.GetRewardCoins();
                
            case Const.ResultsStatType.Total:
                // Set before summing, so the sibling evaluations below skip their events and
                // counters, and so do rows refreshed after this one.
                Game.Instance.StatsProcessed = true;

                UILabelStat[] uiLabelStats2;
                uiLabelStats2 = transform.parent.GetComponentsInChildren<UILabelStat>();
                
                int currentLevelResult2 = 0;
                // Sums every row except Total, including the win/lose row, so any top-up amount is
                // part of the credited sum.
                for (int i = 0; i < uiLabelStats2.Length; i++)
                {
                    if (uiLabelStats2[i].statType == Const.ResultsStatType.Total)
                    {
                        continue;
                    }
                    currentLevelResult2 += uiLabelStats2[i].GetStatValue();
                }
                GlobalVars.Instance.LastScore = currentLevelResult2;
                
                // The static top-up flag is stored in GlobalVars only when a Total evaluation
                // credits coins.
                if (awardedCoinsToBuyMK)
                {
                    GlobalVars.Instance.AwardedCoinsToBuyMK = true;
                }
                
                
                // The sum is credited again on every evaluation of this case.
                GlobalVars.Instance.CreditBalance(Const.CurrencyType.Coins, currentLevelResult2);

                if (FacebookMgr.Instance != null)
                {
                    FacebookMgr.Instance.CacheMyLastScore(currentLevelResult2);
                    bool isLoggedIn = FacebookMgr.Instance.GetFacebookLoginStatus();
                    if (Game.Instance.IsWinner && isLoggedIn && FacebookMgr.Instance.friendsToHelpList != null &&
                        FacebookMgr.Instance.friendsToHelpList.Count > 0)
                    {
                        // Posts only for a signed-in winner with a non-empty friends-to-help list,
                        // passing SelectedRound minus one.
                        FacebookMgr.Instance.PostScoreOnFacebook(GlobalVars.Instance.SelectedRound - 1,
                            currentLevelResult2);
                    }
                }
                if (FacebookMenuListener.Instance != null)
                {
                    FacebookMenuListener.Instance.OnEnterResultScreens(Game.Instance.IsWinner);
                }
                
                // Rating prompt: appears once the app-rate wait has run out, from round
                // FreeSpecialAttacksRoundId + 2 on, on a win with an even streak. Streaks of 2 or
                // 4 prompt; 3 does not.
                if (GlobalVars.Instance.GetAppRateWaitRounds() <= 0 &&
                    (int) GlobalVars.Instance.RoundId >= Const.FreeSpecialAttacksRoundId + 2)
                {
                    if (Game.Instance.IsWinner && (int) Const.MostConsecutiveWins % 2 == 0)
                    {
                        GlobalVars.Instance.ShowRateDialog();
                    }
                }

                // Submits this result's sum and the coin balance, which already includes that sum
                // after CreditBalance.
                if (bTryToLogin || GoogleGPGS.Instance().IsUserLoggedIn())
                {
                    
                
                    bTryToLogin = false;
                    GoogleGPGS.Instance().SubmitScore(GlobalVars.Instance.GPGSTopRewardsLBId, currentLevelResult2);
                    GoogleGPGS.Instance().SubmitScore(GlobalVars.Instance.GPGSMostCumulativeCurrencyLBId,GlobalVars.Instance.GetCurrency(Const.CurrencyType.Coins));
                    
                    if (Game.Instance.IsWinner)
                    {
                        if (Const.MostConsecutiveWins > 0)
                        {
                            GoogleGPGS.Instance().SubmitScore(GlobalVars.Instance.GPGSMostConsecutiveWinsLBId, Const.MostConsecutiveWins);
                        }
                        if (Game.Instance.countdownTimer >= 1.0f)
                        {
                            // The remaining time is sent in milliseconds, so 12.6 s becomes 12600.
                            GoogleGPGS.Instance().SubmitScore(GlobalVars.Instance.GPGSBestWinTimeLBId, (long)(Game.Instance.countdownTimer*1000));
                        }
                    }
                }
                
                return currentLevelResult2;
            
            default:
                // Unlisted types log an error and show -1.
                Debug.LogError("case not implemented: " + this.statType);
                return -1;
        }
    }    

    private static bool awardedCoinsToBuyMK = false;
    #endregion
}
