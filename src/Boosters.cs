/*
 * Keeps six booster counts in memory and mirrors each one to PlayerPrefs under the matching name
 * in boosterType. Init must run before any property is read: for each key it loads the stored
 * value, or on first run stores the default. Every property setter writes through to PlayerPrefs
 * and saves at once.
 */
using UnityEngine;

public static class Boosters
{
    /// <summary>
    /// Index i in boosters, boosterType and boosterInit refers to the same booster, in property
    /// order from Pick at 0 to OrderBox at 5, so all three arrays must keep the same length and
    /// order.
    /// </summary>
    static int[] boosters = new int[6];
    static string[] boosterType = new string[] { "Pick", "Rake", "Keys", "More3", "More5", "OrderBox"};
    /// <summary>
    /// Nothing assigns these defaults, so on first run every booster starts at zero.
    /// </summary>
    static int[] boosterInit = new int[6];

    #region Init.
    public static void Init()
    {
        for (int i = 0; i < boosterType.Length; i++)
        {
            if (PlayerPrefs.HasKey(boosterType[i]))
            {
                boosters[i] = PlayerPrefs.GetInt(boosterType[i]);
            }
            else
            {
                // The default is stored immediately, so later runs take the HasKey branch.
                boosters[i] = boosterInit[i];
                PlayerPrefs.SetInt(boosterType[i], boosterInit[i]);
                PlayerPrefs.Save();
            }
        }
    }
    #endregion

    public static int Pick
    {
        get
        {
            return boosters[0];
        }
        set
        {
            // The value is stored as given, with no range check, so a negative count is kept and
            // persisted as is.
            boosters[0] = value;
            PlayerPrefs.SetInt(boosterType[0], boosters[0]);
            PlayerPrefs.Save();
        }
    }

    public static int Rake
    {
        get
        {
            return boosters[1];
        }
        set
        {
            boosters[1] = value;
            PlayerPrefs.SetInt(boosterType[1], boosters[1]);
            PlayerPrefs.Save();
        }
    }

    public static int Keys
    {
        get
        {
            return boosters[2];
        }
        set
        {
            boosters[2] = value;
            PlayerPrefs.SetInt(boosterType[2], boosters[2]);
            PlayerPrefs.Save();
        }
    }

    public static int More3
    {
        get
        {
            return boosters[3];
        }
        set
        {
            boosters[3] = value;
            PlayerPrefs.SetInt(boosterType[3], boosters[3]);
            PlayerPrefs.Save();
        }
    }

    public static int More5
    {
        get
        {
            return boosters[4];
        }
        set
        {
            boosters[4] = value;
            PlayerPrefs.SetInt(boosterType[4], boosters[4]);
            PlayerPrefs.Save();
        }
    }

    public static int OrderBox
    {
        get
        {
            return boosters[5];
        }
        set
        {
            boosters[5] = value;
            PlayerPrefs.SetInt(boosterType[5], boosters[5]);
            PlayerPrefs.Save();
        }
    }
}
