/*
 * Decides whether a free ad upgrade is offered and to which level, returning -1 when it is not.
 */
using System;
using UnityEngine;

public class FreeUpgradeCondition
{
	public FreeUpgradeCondition()
	{
	}

	public static int CanUpgrade(int lvl, int maxLvl)
	{
		if (!SingerObject<LevelUnlockMananger>.inst.IsUnlock(LevelUnlockMananger.UnlockFunction.ShopUpgradeAds, maxLvl))
		{
			return -1;
		}

		// All must hold: a video is ready, no guide is running, lvl is at most maxLvl +
		// ads_Upgrade_MaxLv, and a random roll is below P_adsUpgrade.
		if (SingerObject<TempAdsManager>.inst.IsReadyVideo() && !CTProjectEntry.inst.IsGuiding && lvl <=maxLvl + CTProjectEntry.gameSetting.ads_Upgrade_MaxLv && UnityEngine.Random.Range(0f, 1f) < CTProjectEntry.gameSetting.P_adsUpgrade)
		{
			return GetUpgradeLvl(lvl, maxLvl);
		}
		return -1;
	}

	static int GetUpgradeLvl(int lvl, int maxLvl)
	{
		// Adds 1 to ads_UpgradeIncMaxLv levels, because the int max of Range is exclusive. The
		// result is capped at maxLvl + ads_Upgrade_IncMaxlv. For example, with lvl 5, an increase
		// of 3, maxLvl 6 and a cap offset of 1, a roll giving 8 is capped to 7.
		int rutnLvl = UnityEngine.Random.Range(1, CTProjectEntry.gameSetting.ads_UpgradeIncMaxLv + 1) + lvl;
		rutnLvl = Mathf.Min(maxLvl + CTProjectEntry.gameSetting.ads_Upgrade_IncMaxlv, rutnLvl);
		return rutnLvl;
	}

}
