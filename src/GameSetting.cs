/*
 * Loads the game's tuning table once from the JSON asset at "table/GameSetting" and caches it
 * statically, falling back to an empty list when the asset is missing or blank. Each GameSetting
 * row is a flat set of values filled by JsonUtility. JsonUtility matches JSON keys to these public
 * field names exactly, so a renamed field quietly keeps its default value.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class GameSettingList
{
    private static GameSettingList _inst;
    public static GameSettingList inst
    {
        get
        {
            // The asset is read on the first access of inst only. Since _inst is private and
            // nothing here clears it, later reads return the same object.
            if (_inst == null)
            {
                TextAsset ta = Resources.Load<TextAsset>("table/GameSetting");
                if (ta != null && !string.IsNullOrEmpty(ta.text))
                {
                    _inst = JsonUtility.FromJson<GameSettingList>(ta.text);
                }
                else
                {
                    _inst = new GameSettingList();
                    _inst.list = new List<GameSetting>();
                }
            }
            return _inst;
        }
    }

    /// <summary>
    /// The JSON must be an object holding a "list" array, because JsonUtility cannot parse a bare
    /// top-level array.
    /// </summary>
    public List<GameSetting> list;
}

[Serializable]
public class GameSetting
{
    public int clickRate;
    public float autoOpenCD;
    public int SmallSceneMaxCount;
    public int SmallSceneClassCount;
    /// <summary>
    /// The cost, income and starting amounts here are strings, not numbers, so whatever reads them
    /// parses them itself.
    /// </summary>
    public string expendCoins_lv1;
    public float incCoins_lv1;
    public string expendCoins_lv2;
    public float incCoins_lv2;
    public float lv_IncCoins;
    public string income_lv1;
    public float incIncome;
    public int ads_Upgrade_MaxLv;
    public int ads_UpgradeIncMaxLv;
    public int ads_Upgrade_IncMaxlv;
    public float P_adsUpgrade;
    public int coins_Buy;
    public int diamond_BuyLv;
    public int ads_BuyLv_1;
    public int ads_BuyLv_2;
    public float P_freeRoleInc1;
    public int roleIncomeCd_1;
    public float roleIncomeCd_2;
    public float FreeRoleTime1;
    public float FreeRoleTime2;
    public int ads_BuyTime;
    public int rewardTime1;
    public int rewardTime2;
    public int inc_Buff_Time;
    public int lim_Buff_Time;
    public int offline_time;
    public string startCoins;
    public string startDiamonds;
    public int interstitialAds_Time;
    public int fast_buy;
    public int timedReward;
    public int pro_salePrice;
    public int displayMaxRoleAtk;
    public int displayMinRoleCd;
    public int rareBoxLv;
    public int proRareBox;
    public int preRareBoxDiamCount;
    public int rareBoxMinDiam;
    public float tips0_time;
    public int spreeTime1;
    public int slideIncSpeed;
    public int victory_coins;
    public string victory_coinsDisplay;
    public int victory_DisplayTime;
    public int spree_DisplayTime;
    public int VIP_PopUp_CD;
    public int rareBox_CD;
    public int ProRewardInterstitial;
    public int shareDiamonsd;
    public int box_IncLv;
    public int box_award_id;
    public int buff_AdsCd;
    public int game_adsUpgradeLv;
    public int inc_buff2_Time;
    public int lim_Buff2_Time;
    public int Vip_DailyDiamonds;
    /// <summary>
    /// OffLineCheckComponent.StartCheck reads a field of this name from CTProjectEntry.gameSetting
    /// as its popup threshold in seconds.
    /// </summary>
    public int offline_PopUpTime;

}
