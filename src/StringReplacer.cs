/*
 * Produces the text that fills a placeholder in localized strings, chosen by replacement type. The
 * text is the selected champion's name, the formatted count of coins or diamonds still needed, or
 * the points left to a champion's maximum. A type without a case logs an error and returns the
 * starting placeholder string.
 */
using UnityEngine;

public class StringReplacer : MonoBehaviour
{
    private static string str;

    public static string GetReplaceString(Const.ReplaceStringType replaceStringType)
    {
        // The static field is overwritten on every call, so the default case returns this starting
        // value.
        str = "UNKOWN";
        switch (replaceStringType)
        {
            case Const.ReplaceStringType.SelectedChampion:
                str = Const.ChampionNames[(int)GlobalVars.Instance.SelectedTBData.champion];
                break;

            case Const.ReplaceStringType.XXXCoinsAway:
                str = GetRemainingCurrencyStr();
                break;

            // Both currency cases share one helper, which picks coins or diamonds from the toy's
            // price, not from the case.
            case Const.ReplaceStringType.XXXDiamondsAway:
                str = GetRemainingCurrencyStr();
                break;

            case Const.ReplaceStringType.XXXPointsAway:
                Const.Champion currentChampion = MyToysController.Instance.SelectedChampion;
                int maxPR = GlobalVars.Instance.GetChampionMaxPR(currentChampion);
                int championPR = GlobalVars.Instance.GetChampionPR(currentChampion);
                // Example: a maximum of 100 and a current value of 70 give 30; unlike the currency
                // helper, this result is not clamped at zero.
                int remainingPoints = maxPR - championPR;
                str = remainingPoints.ToString();
                break;

            case Const.ReplaceStringType.XXXDiamondsMissing:
                str = GlobalVars.Instance.GetFormattedNumber(GlobalVars.Instance.MissingDiamondsCount);
                break;
            case Const.ReplaceStringType.XXXDiamondsMissingForToy:
                str = GlobalVars.Instance.GetFormattedNumber(GlobalVars.Instance.MissingDiamondsForToyCount);
                break;

            case Const.ReplaceStringType.XXXCoinsMissingForToy:
                str = GlobalVars.Instance.GetFormattedNumber(GlobalVars.Instance.MissingCoinsForToyCount);
                break;

            default:
                Debug.LogError("need to implement case for replaceStringType:" + replaceStringType);
                break;
        }

        return str;
    }

    private static string GetRemainingCurrencyStr()
    {
        int remaining = 0;
        Const.Champion currentChampion = MyToysController.Instance.SelectedChampion;
        // get remaining coins to afford
        int priceCoins = GlobalVars.Instance.GetTBDataByChampion(currentChampion).priceCoins;
        int priceDiamonds = GlobalVars.Instance.GetTBDataByChampion(currentChampion).priceDiamonds;
        int currentAmount=0;
        int price=0;
        // A coin price above zero selects coins; otherwise the diamond price and balance are used.
        if (priceCoins>0)
        {
            price = priceCoins;
            currentAmount = GlobalVars.Instance.GetCurrency(Const.CurrencyType.Coins);
        }
        else
        {
            price = priceDiamonds;
            currentAmount = GlobalVars.Instance.GetCurrency(Const.CurrencyType.Diamonds);
        }

        // Example: a price of 500 with 320 held leaves 180; with 600 held, the -100 is clamped to
        // 0, and an already purchased toy always shows 0.
        remaining = price - currentAmount;

        // disaster recovery, if less than 0
        if (remaining < 0)
        {
            remaining = 0;
        }

        // if is Purchased
        if (GlobalVars.Instance.GetTBIsPurchased(currentChampion))
        {
            remaining = 0;
        }

        return GlobalVars.Instance.GetFormattedNumber(remaining);
    }
}
