/*
 * Exposes saved player data as static properties, each reading a PlayerPrefs key with a default
 * when it is absent and writing it back on set. Every setter except bestScore calls
 * PlayerPrefs.Save at once. The coin setter also refreshes the coin text through GameManager, so
 * it needs that instance to exist.
 */
using UnityEngine;

public class Items
{
    /// <summary>
    /// Has no Save call, so the new value relies on a later Save elsewhere or Unity saving
    /// PlayerPrefs on quit.
    /// </summary>
    public static int bestScore
    {
        get
        {
            return PlayerPrefs.GetInt("bestScore", 0);
        }
        set
        {
            PlayerPrefs.SetInt("bestScore", value);
        }
    }

    public static bool IsNoAds
    {
        get
        {
            // Any nonzero stored value reads as true; the setter only writes 1 or 0.
            if (PlayerPrefs.GetInt("isnoads", 0) == 0)
                return false;
            else
                return true;
        }
        set
        {
            PlayerPrefs.SetInt("isnoads", (value ? 1 : 0));
            PlayerPrefs.Save();
        }
    }

    public static int currentInterXp
    {
        get
        {
            return PlayerPrefs.GetInt("currentInterXp", 0);
        }
        set
        {
            PlayerPrefs.SetInt("currentInterXp", value);
            PlayerPrefs.Save();
        }
    }

    public static int currentXpLevel
    {
        get
        {
            return PlayerPrefs.GetInt("currentXpLevel", 1);
        }
        set
        {
            PlayerPrefs.SetInt("currentXpLevel", value);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// texture skin
    /// </summary>
    public static string unlockedExperienceSkins
    {
        get
        {
            // Default differs from unlockedPrimativeSkins' "_0_", so code reading these strings
            // must follow each key's own layout.
            return PlayerPrefs.GetString("unlockedExperienceSkins", "0_");
        }
        set
        {
            PlayerPrefs.SetString("unlockedExperienceSkins", value);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// texture skin
    /// </summary>
    public static int lastSelectedSkinID
    {
        get
        {
            // Reads -1 when nothing has been saved yet.
            return PlayerPrefs.GetInt("lastSelectedSkin",-1);
        }
        set
        {
            PlayerPrefs.SetInt("lastSelectedSkin", value);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// celll render skin 
    /// </summary>

    public static int lastSelectedSkinTypeIndex
    {
        get
        {
            return PlayerPrefs.GetInt("lastSelectedSkinTypeIndex", 0);
        }
        set
        {
            PlayerPrefs.SetInt("lastSelectedSkinTypeIndex", value);
            PlayerPrefs.Save();
        }
    }

    public static int coinCountPlayerHas
    {
        get
        {
            // A new install starts with 50 coins.
            return PlayerPrefs.GetInt("coinCountPlayerHas", 50);
        }
        set
        {
            PlayerPrefs.SetInt("coinCountPlayerHas", value);
            PlayerPrefs.Save();
            // Runs on every set, so writing coins before GameManager and its guiManager exist
            // throws.
            GameManager.instance.guiManager.coinCountTxt.text = value.ToString();
        }
    }

    /// <summary>
    /// for buy with coin from skin panel skins save key only primitive rendered
    /// </summary>
    public static string unlockedPrimativeSkins
    {
        get
        {
            return PlayerPrefs.GetString("unlockedPrimativeSkins", "_0_");
        }
        set
        {
            PlayerPrefs.SetString("unlockedPrimativeSkins", value);
            PlayerPrefs.Save();
        }
    }

    public static int ghostBoosterYouHave
    {
        get
        {
            // Both booster counts start at 3 on a new install.
            return PlayerPrefs.GetInt("ghostBoosterYouHave", 3);
        }
        set
        {
            PlayerPrefs.SetInt("ghostBoosterYouHave", value);
            PlayerPrefs.Save();
        }
    }

    public static int doubleGrowBoosterYouHave
    {
        get
        {
            return PlayerPrefs.GetInt("doubleGrowBoosterYouHave", 3);
        }
        set
        {
            PlayerPrefs.SetInt("doubleGrowBoosterYouHave", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Plain static field, not stored in PlayerPrefs, so it starts at 1 on each run.
    /// </summary>
    public static int IDs = 1;

}
