/*
 * Keeps a currency balance and a one-time claim flag in static fields, mirrored to PlayerPrefs and
 * saved on every change. Init must run first: it loads the stored balance, or seeds it from
 * GameControl.initialGoldenLeaves. Add and Charge go through the Balance setter, so the stored
 * copy stays in step.
 */
using UnityEngine;

public static class Account {
	private static int balance = 0;
	private static string accountKey = "Account";
	private static int initialBalance = GameControl.initialGoldenLeaves;

	private static bool oneTimeClaim = false;
	private static string claimKey = "oneTimeClaim";

	public static void Init() {
		if (PlayerPrefs.HasKey (accountKey)) {
			Account.balance = PlayerPrefs.GetInt (accountKey);
		} else {
			Account.balance = initialBalance;
			PlayerPrefs.SetInt(accountKey, initialBalance);
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// When the key is absent, reading creates it with 0 and saves, so the first read also writes.
	/// </summary>
	public static bool OneTimeClaim {
		get {
			if (PlayerPrefs.HasKey (claimKey)) {
				oneTimeClaim = PlayerPrefs.GetInt (claimKey) > 0;
			} else {
				oneTimeClaim = false;
				PlayerPrefs.SetInt (claimKey, 0);
				PlayerPrefs.Save ();
			}
			return Account.oneTimeClaim;
		}
		set {
			Account.oneTimeClaim = value;
			PlayerPrefs.SetInt(claimKey, (Account.oneTimeClaim)? 1 : 0);
			PlayerPrefs.Save ();
		}
	}

	/// <summary>
	/// Amounts of zero or less are ignored. Passing claim true skips the purchase tracking event.
	/// </summary>
	public static void Add(int amount, bool claim = false) {
		if (amount > 0) {
			Account.Balance += amount;
			if(!claim) GameControl.trackGameGold (GameControl.EventType.BoughtGolden, amount);
		}
	}

	/// <summary>
	/// Returns false and changes nothing when the amount is not positive or exceeds the balance;
	/// for example, a balance of 5 and a charge of 6 gives false.
	/// </summary>
	public static bool Charge(int amount) {
		if ((amount > 0) && (amount <= Account.Balance)) {
			Account.Balance -= amount;
			GameControl.trackGameGold(GameControl.EventType.ExpendGolden, amount);
			return true;
		}else{
			return false;
		}
	}

	public static int Current() {
		return Account.Balance;
	}

	public static int Balance {
		get { return Account.balance; } 
		set {
			Account.balance = value;
			PlayerPrefs.SetInt(accountKey, Account.balance);
			PlayerPrefs.Save ();
		}
	}
	/// <summary>
	/// This also sets initialBalance to 0, so a later Init with a missing key starts from zero.
	/// </summary>
	public static void Zero()
	{
		initialBalance = 0;
		Account.balance = initialBalance;
		PlayerPrefs.SetInt(accountKey, initialBalance);
		PlayerPrefs.Save ();
	}
}
