/*
 * Holds the player's name, highest money total and VIP state, stored in PlayerPrefs under keys
 * prefixed with the product name. Init loads them, subscribes to money changes and derives isVip
 * from a stored expiry in seconds. OnBeComeVip sets a new expiry and counts activations. Save
 * writes name, max money and the ever-VIP flag; the expiry is written only in OnBeComeVip.
 */
using System;
using UnityEngine;

public class PlayerInfo : SingerObject<PlayerInfo>
{
	string name;
	bool isVip;
	bool isVipEver;
	long disableTime;

	private string SAVE_KEY
	{
		get
		{
			return Application.productName + "_PlayerInfo_Name";
		}
	}

	private string MAX_MONEY_SAVE_KEY
	{
		get
		{
			return Application.productName + "_MAX_MONEY_SAVE_KEY";
		}
	}

	private string isVipEver_KEY
	{
		get
		{
			return Application.productName + "_isVipEver";
		}
	}

	/// <summary>
	/// Big-number string, read and formatted through SLongNumberCalculator and SLongUnitTransform.
	/// </summary>
	string maxMoney = "0";

	int VIPtimes;
	int freeDay = 3;// 新增用户第一次3天
	int subTime = 7;
	char minus = '-';
	public Action<bool> OnBecomeVipEvent;

	public bool IsVip
	{
		get
		{
			return isVip;
		}
	}

	public bool IsVipEver
	{
		get
		{
			// Latches to true once IsVip is seen true, but nothing is written to PlayerPrefs until
			// Save.
			if (!isVipEver)
			{
				if (IsVip)
				{
					isVipEver = true;
				}
				return IsVip;
			}
			return true;
		}
	}

	public void OnBeComeVip(bool flag)
	{
		isVip = flag;
		if (flag)
		{
			isVipEver = true;
			PlayerPrefs.SetInt(isVipEver_KEY, 1);
		}
		UtilsEvent.Excute(OnBecomeVipEvent, flag);

		if (flag)// VIP身份刷新
		{
			// VIPtimes counts activations across sessions.
			VIPtimes = PlayerPrefs.GetInt("VIPtimes");
			VIPtimes++;
			PlayerPrefs.SetInt("VIPtimes", VIPtimes);
			Sender_Statistics.instance.RecordCustomEvent("VIPtimes", PlayerPrefs.GetInt("VIPtimes"));

			// The expiry is measured from now, not added to time left. The first activation gives
			// freeDay + subTime days, so (3 + 7) * 86400 = 864000 seconds; later ones give 7 days.
			disableTime = 0;
			if (VIPtimes == 1)
			{
				disableTime = freeDay;
			}
			disableTime += subTime;
			disableTime = disableTime * 86400L;
			disableTime += UtilsTime.GetNowSecond();

			PlayerPrefs.SetString("disableTime", ""+disableTime);
		}
	}

	public string GetName()
	{
		// A non-empty Facebook user ID takes priority over the stored name.
		string name = Facebook_Main.instance.GetUserID();
		if (!String.IsNullOrEmpty(name))
		{
			return name;
		}
		if (string.IsNullOrEmpty(this.name))
		{
			this.SetRandomName();
		}
		return this.name;
	}

	public double GetMaxMoney()
	{
		return SingerObject<SLongUnitTransform>.inst.GetLog10(maxMoney);
	}

	public string GetMaxMoneyFormat()
	{
		return SingerObject<SLongUnitTransform>.inst.Transform(maxMoney);
	}

	public void Init()
	{
		isVipEver = UnityEngine.PlayerPrefs.GetInt(isVipEver_KEY) == 1;
		name = UnityEngine.PlayerPrefs.GetString(SAVE_KEY);
		maxMoney = UnityEngine.PlayerPrefs.GetString(MAX_MONEY_SAVE_KEY, "0");
		SingerObject<SLongMoneyManager>.inst.OnMoneyChange += delegate (SLongMoneyManager.MoneyType mt, string mv)
		{
			// Only Money1 values not starting with '-' are added, so maxMoney sums those values.
			if (mt == SLongMoneyManager.MoneyType.Money1 && mv[0] != minus)
			{
				maxMoney = SLongNumberCalculator.add(maxMoney, mv);
			}
		};
		
		string timEx  = PlayerPrefs.GetString("disableTime", String.Empty);
		disableTime = 0;
		// A missing or unparsable expiry leaves 0, so the player starts as non-VIP.
		long.TryParse(timEx, out disableTime);
		isVip = UtilsTime.GetNowSecond() < disableTime;
	}

	public void SetRandomName()
	{
		// The int max of Range is exclusive; the format pads to eight digits, so 1234 becomes
		// Player_00001234.
		int rd = UnityEngine.Random.Range(1000, 99999999);
		this.name = "Player_" + rd.ToString("00000000");
	}

	public void Save()
	{
		if (string.IsNullOrEmpty(this.name))
		{
			SetRandomName();
		}
        PlayerPrefs.SetString(SAVE_KEY, name);
		PlayerPrefs.SetString(MAX_MONEY_SAVE_KEY, maxMoney);
        PlayerPrefs.SetInt(isVipEver_KEY, isVipEver ? 1 : 0);
    }
}
