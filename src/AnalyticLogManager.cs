/*
 * Sends game events to GameAnalytics as design events whose colon-separated IDs group them into a
 * hierarchy, such as ClassicMode:Score or Purchase:CoinWithMoney:Pack3BuyCount. Start sends one
 * SessionCount event each time the component starts, and the other methods are fire-and-forget
 * calls made from elsewhere at the matching moment. Most are static and need no instance, but
 * ShowCoinPanel and ShowSkinsPanel are instance methods. Count-style events pass 1 as the value,
 * while score, survival time and kill count pass the measured number.
 */
using UnityEngine;

public class AnalyticLogManager : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("SessionCount",1);
    }

    #region classic game analytic

    public static void ClassicSurviveTime(int surviveTime)
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ClassicMode:SurviveTime", surviveTime);
    }

    public static void ClassicScore(int score)
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ClassicMode:Score", score);
    }
    public static void ClassicKillCount(int killCount)
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ClassicMode:KillCount", killCount);
    }

    /// <summary>
    /// Sends value 1 per call, so summing the event gives a count of classic-mode starts.
    /// </summary>
    public static void ClassicModeStartCount()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ClassicMode:StartTime", 1);
    }

    public static void ClassicModeRewardedStartCount()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ClassicMode:RewardedStartTime", 1);
    }

    #endregion

    #region ıngame booster analytic
    /// <summary>
    /// Buy and use are separate IDs under the same prefix, so purchases and consumption are counted
    /// apart.
    /// </summary>
    public static void GrowBoosterBuy()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Purchase:InGameItem:GrowBoosterBuy", 1);
    }

    public static void GhostBoosterBuy ()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Purchase:InGameItem:GhostBoosterBuy", 1);
    }

    public static void GrowBoosterUse()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Purchase:InGameItem:GrowBoosterUse", 1);
    }

    public static void GhostBoosterUse()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Purchase:InGameItem:GhostBoosterUse", 1);
    }

    #endregion


    #region Rewards
    public static void VideoRequestTotal()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Rewards:VideoRequestTotal", 1);
     
    }
    /// <summary>
    /// Each video reward sends its own event and then VideoRequestTotal, so the total equals the
    /// sum of the per-reward counts plus any direct VideoRequestTotal calls.
    /// </summary>
    public static void VideoForCoin()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Rewards:VideoForCoin", 1);
        VideoRequestTotal();
    }
    public static void VideoForXPbooster()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Rewards:VideoForXPbooster", 1);
        VideoRequestTotal();
    }
    public static void VideoForDoubleMassStart()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Rewards:VideoForDoubleMassStart", 1);
        VideoRequestTotal();
    }
    #endregion

    #region Coin Panel Analytic

    public void ShowCoinPanel()
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("PanelShowCount:ShowCoinPanelFromIcon", 1);
    }

    /// <summary>
    /// Maps pack numbers 1 to 6 to their click-count events; any other number sends nothing.
    /// </summary>
    public static void InnAppClicked(int packNumber)
    {
        if (packNumber == 1)
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Purchase:CoinWithMoney:Pack1ClickCount", 1);
        }
        else if (packNumber == 2)
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Purchase:CoinWithMoney:Pack2ClickCount", 1);
        }
        else if (packNumber == 3)
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Purchase:CoinWithMoney:Pack3ClickCount", 1);
        }
        else if (packNumber == 4)
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Purchase:CoinWithMoney:Pack4ClickCount", 1);
        }
        else if (packNumber == 5)
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Purchase:CoinWithMoney:Pack5ClickCount", 1);
        }
        else if (packNumber == 6)
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Purchase:CoinWithMoney:Pack6ClickCount", 1);
        }

    }

    /// <summary>
    /// Matches by substring, testing pack1 first and pack6 last, so a product ID like
    /// coins_pack2_small counts as Pack2. An ID containing none of the six sends nothing, and
    /// clickedID must not be null since Contains is called on it.
    /// </summary>
    public static void InnAppBuy(string clickedID)
    {
        if (clickedID.Contains("pack1"))
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Purchase:CoinWithMoney:Pack1BuyCount", 1);
        }
        else if (clickedID.Contains("pack2"))
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Purchase:CoinWithMoney:Pack2BuyCount", 1);
        }
        else if (clickedID.Contains("pack3"))
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Purchase:CoinWithMoney:Pack3BuyCount", 1);
        }
        else if (clickedID.Contains("pack4"))
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Purchase:CoinWithMoney:Pack4BuyCount", 1);
        }
        else if (clickedID.Contains("pack5"))
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Purchase:CoinWithMoney:Pack5BuyCount", 1);
        }
        else if (clickedID.Contains("pack6"))
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Purchase:CoinWithMoney:Pack6BuyCount", 1);
        }
    }

    #endregion



    #region Skins Analytic

    /// <summary>
    /// Counts every open, and uses the firstSkinPanelOpen PlayerPrefs flag so the first-open event
    /// is sent only once for the stored preferences: the first call sees 0 and sets 1, and later
    /// calls skip it.
    /// </summary>
    public void ShowSkinsPanel()
    {

        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("PanelShowCount:ShowSkinPanelFromIcon", 1);

        if (PlayerPrefs.GetInt("firstSkinPanelOpen",0) == 0)
        {
            PlayerPrefs.SetInt("firstSkinPanelOpen", 1);
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("PanelShowCount:FirstShowSkinPanelCount", 1);
        }
       
    }

    #endregion

    /// <summary>
    /// Sends a total event with no value, then a per-skin event whose last segment is the ID, e.g.
    /// id 7 gives Purchase:InGameItem:UnlockedPremiumSkinsIDs:7.
    /// </summary>
    public static void UnlockPremiumSkin(int id)
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Purchase:InGameItem:TotalUnlockedPremiumSkinCount");

        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Purchase:InGameItem:UnlockedPremiumSkinsIDs:"+ id);

    }

    public static void UnlockVeteranSkin(int id)
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Purchase:InGameItem:TotalUnlockedVeteranSkinCount");
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Purchase:InGameItem:UnlockedVeteranSkinsIDs:" + id);
    }


    /// <summary>
    /// The level number becomes the last ID segment, e.g. 5 gives ReachedLevels:5, so each level
    /// shows as its own event.
    /// </summary>
    public static void UserLevels(int levelNumber)
    {
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("ReachedLevels:" + levelNumber);
    }


}
