/*
 * Tracks the player's seeds and sack capacity, and saves both, plus a training level, to
 * PlayerPrefs; Init must run first. Add and Get change the count and then call ResetSeedTimer,
 * which sets Timers.NewSeedTimer and schedules the FullSack notification for the expected refill
 * time. While training is active (a positive TranningLevel that the current level has not passed),
 * AmountOfSeeds reports a full sack and Get succeeds without spending anything.
 */
using UnityEngine;
using System;

public static class SackOfSeeds
{
    static int amountOfSeeds = 0;
    static int sacksize = 5;
    /// <summary>
    /// Static initializers copy these GameControl values once, when the class is first initialized;
    /// later changes to those fields are not seen here.
    /// </summary>
    static int seedPromisse = GameControl.seedPromisse;
    static int seedInvite = GameControl.seedInvite;

    static int tranningLevel = 0;
    static string tranningLevelKey = "TranningLevel";
    /// <summary>
    /// Zero means no training, because IsInTranning requires a level above 0.
    /// </summary>
    public static int tranningLevelNo = 0;
    public static int tranningLevel20 = GameControl.tranningLevel20;
    public static string tranningLevel20Text = GameControl.endlessSeedsText1;
    public static int tranningLevel40 = GameControl.tranningLevel40;
    public static string tranningLevel40Text = GameControl.endlessSeedsText2;

    static string seedsKey = "SeedsAmount";
    static string sackKey = "SackSize";
    static int initialSeeds = GameControl.initialSeeds;
    static int initialSacksize = GameControl.initialSacksize;

    #region Init.
    public static void Init()
    {
        if (PlayerPrefs.HasKey(sackKey))
        {
            sacksize = PlayerPrefs.GetInt(sackKey);
        }
        else
        {
            sacksize = initialSacksize;
            PlayerPrefs.SetInt(sackKey, initialSacksize);
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.HasKey(seedsKey))
        {
            amountOfSeeds = PlayerPrefs.GetInt(seedsKey);
        }
        else
        {
            amountOfSeeds = initialSeeds;
            PlayerPrefs.SetInt(seedsKey, initialSeeds);
            PlayerPrefs.Save();
        }
        if (PlayerPrefs.HasKey(tranningLevelKey))
        {
            tranningLevel = PlayerPrefs.GetInt(tranningLevelKey);
        }
        else
        {
            tranningLevel = tranningLevelNo;
            PlayerPrefs.SetInt(tranningLevelKey, tranningLevel);
            PlayerPrefs.Save();
        }
    }
    #endregion

    #region Mechanics.
    public static void Add(int amount)
    {
        if (amount > 0)
        {
            // The result is clamped to capacity: 3 of 5 plus 4 gives 5. Non-positive amounts are
            // ignored and do not reset the timer.
            AmountOfSeeds = Mathf.Min(AmountOfSeeds + amount, SizeOfSack);
            ResetSeedTimer();
        }
    }

    public static void SetSackSize(int value)
    {
        if (value > 0)
        {
            SizeOfSack = value;
            // Changing the size refills the sack to the new size.
            FillSack();
            ResetSeedTimer();
        }
    }

    public static void SetTraining20()
    {
        TranningLevel = tranningLevel20;
    }

    public static void SetTraining40()
    {
        TranningLevel = tranningLevel40;
    }

    /// <summary>
    /// Only 0, 20 and 40 are recognized, and 20 and 40 map to the configured GameControl levels.
    /// Any other value leaves the training level unchanged.
    /// </summary>
    public static void SetTPLevel(int value)
    {
        switch (value)
        {
            case 0:
                TranningLevel = tranningLevelNo;
                break;
            case 20:
                TranningLevel = tranningLevel20;
                break;
            case 40:
                TranningLevel = tranningLevel40;
                break;
        }
    }

    /// <summary>
    /// Retrieves the specified amount of seeds from the sack.
    /// Returns false if not enough seeds exist in the sack to get.
    /// </summary>
    public static bool Get(int amount)
    {
        // During training this returns true without deducting or touching the timer.
        if (IsInTranning)
        {
            return true;
        }
        bool gotted = false;

        // A zero or over-balance request fails and leaves the count as it was, but the timer is
        // still reset.
        if (amount > 0 && amount <= AmountOfSeeds)
        {
            AmountOfSeeds = AmountOfSeeds - amount;
            gotted = true;
        }
        ResetSeedTimer();
        return gotted;
    }

    /// <summary>
    /// Resets the seed timer based on how full the sack happens to be.
    /// </summary>
    public static void ResetSeedTimer()
    {
        bool timer = true;
        float endTime = 0.0f;
        // Empty sack: the next-seed timer is capped at zeroSeedTime, and a full refill is
        // estimated at zeroSeedTime per slot.
        if (AmountOfSeeds <= 0)
        {
            Timers.NewSeedTimer = Mathf.Min(Timers.NewSeedTimer, Timers.zeroSeedTime);
            endTime = Timers.zeroSeedTime * SizeOfSack;
        }
        else if (AmountOfSeeds < SizeOfSack)
        {
            // The per-seed delay grows linearly with the count, from zeroSeedTime toward
            // newSeedTime. For example, with zeroSeedTime 60, newSeedTime 300, size 5 and 2 seeds:
            // incr = 240/5*3 = 144, NewSeedTimer = 204, endTime = 60*(3-1)+204 = 324 seconds.
            float incr = Timers.newSeedTime - Timers.zeroSeedTime;
            incr /= SizeOfSack;
            incr = (AmountOfSeeds + 1) * incr;
            Timers.NewSeedTimer = Mathf.FloorToInt(incr) + Timers.zeroSeedTime;
            endTime = Timers.zeroSeedTime * (RemainingSpace()-1) + Timers.NewSeedTimer;
        }
        else if (sackIsFull)
        {
            timer = false;
            Timers.NewSeedTimer = Timers.newSeedTime;
        }
        // Any pending FullSack notification is cancelled first; a new one is scheduled endTime
        // seconds from now only when the sack is not full.
        GameControl.CancelNotification(GameControl.notificationType.FullSack);
        if (timer)
        {
            GameControl.Notify(GameControl.notificationType.FullSack, DateTime.Now.AddSeconds(endTime));
        }
    }
    #endregion

    #region Annotations.
    /// <summary>
    /// Current amount of seeds in the sack.
    /// </summary>
    public static int Current()
    {
        return AmountOfSeeds;
    }

    /// <summary>
    /// Size of the sack.
    /// </summary>
    public static int SackSize()
    {
        return SizeOfSack;
    }

    /// <summary>
    /// Remaining space in the sack.
    /// </summary>
    public static int RemainingSpace()
    {
        // During training this is 0, because AmountOfSeeds then equals the size.
        return SizeOfSack - AmountOfSeeds;
    }

    /// <summary>
    /// Fills the sack to its maximum capacity.
    /// </summary>
    public static void FillSack()
    {
        AmountOfSeeds = SizeOfSack;
    }
    #endregion

    #region Properties.
    /// <summary>
    /// Returns wether the sack is full or not.
    /// </summary>
    public static bool sackIsFull
    {
        get
        {
            return AmountOfSeeds == SizeOfSack;
        }
    }

    /// <summary>
    /// The amount of seeds currently in the sack.
    /// </summary>
    public static int AmountOfSeeds
    {
        get
        {
            // The getter reports a full sack during training, while the setter always writes the
            // real stored count.
            return IsInTranning ? SizeOfSack : amountOfSeeds;
        }
        set
        {
            amountOfSeeds = value;
            PlayerPrefs.SetInt(seedsKey, amountOfSeeds);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// The size of the sack.
    /// </summary>
    public static int SizeOfSack
    {
        get
        {
            return sacksize;
        }
        set
        {
            sacksize = value;
            PlayerPrefs.SetInt(sackKey, sacksize);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// The price for one seed.
    /// </summary>
    public static int SeedsPrice
    {
        get
        {
            return GameControl.PriceOfOneSeed;
        }
    }

    /// <summary>
    /// The promiss of seeds given by progressing an in-game level.
    /// </summary>
    public static int SeedsPromisse
    {
        get
        {
            // The promise equals the free space, so adding it fills the sack exactly.
            return RemainingSpace();
        }
    }

    public static int SeedsInvite
    {
        get
        {
            return seedInvite;
        }
    }

    public static int TranningLevel
    {
        get
        {
            return tranningLevel;
        }
        set
        {
            tranningLevel = value;
            PlayerPrefs.SetInt(tranningLevelKey, tranningLevel);
            PlayerPrefs.Save();
        }
    }

    public static bool TranningEnable
    {
        get
        {
            // Training stays available until the current level passes tranningLevel40.
            return GameControl.currentLevel <= tranningLevel40;
        }
    }

    public static bool IsInTranning
    {
        get
        {
            // With TranningLevel 20, level 15 gives true and level 21 gives false; TranningLevel 0
            // always gives false.
            return TranningLevel > 0 && GameControl.currentLevel <= TranningLevel;
        }
    }

    public static bool IsInTranning40
    {
        get
        {
            // Compares only the stored level, not the current level.
            return TranningLevel == tranningLevel40;
        }
    }
    #endregion
}
