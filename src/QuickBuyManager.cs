/*
 * Wraps the quick-buy purchase for the current map and caches its displayed price.
 * GetQuickBuyMoney fills the cache on first use. DoQuickBuyMoneyChange refreshes it from
 * CTBuyManager and fires OnQuickBuyMoneyChange only when the price string differs.
 */
using System;
using UnityEngine;

public class QuickBuyManager : SingerObject<QuickBuyManager> {
    private string   quickBuyMoney;
    public Action    OnQuickBuyMoneyChange;

    public string GetQuickBuyMoney() {
        var    val = getQuickBuyMoney();
        if (quickBuyMoney == null) {
            quickBuyMoney = SingerObject<CTBuyManager>.inst.GetQuickBuyMoney(SingerObject<GameSceneManager>.inst.curMap);
        }
        return quickBuyMoney;
    }

    public int GetQuickBuyLvl() {
        return SingerObject<CTBuyManager>.inst.GetQuickBuyLvl(SingerObject<GameSceneManager>.inst.curMap);
    }

    /// <summary>
    /// Buys the current quick-buy level only if the player has enough of the price's money type;
    /// otherwise it returns false without buying.
    /// </summary>
    public bool QuickBuy() {
        var lvl = GetQuickBuyLvl();
        var    money = SingerObject<CTBuyManager>.inst.GetBuyMoney(SingerObject<GameSceneManager>.inst.curMap, lvl);
        if (!SingerObject<SLongMoneyManager>.inst.IsEnoughMoney(money.moneyValue, 
                                                                (SLongMoneyManager.MoneyType)money.moneyType)) {
            return false;
        }
        SingerObject<CTBuyManager>.inst.Buy(lvl, money, SingerObject<GameSceneManager>.inst.curMap);
        return true;
    }

    private string getQuickBuyMoney() {
        return SingerObject<CTBuyManager>.inst.GetQuickBuyMoney(SingerObject<GameSceneManager>.inst.curMap);
    }

    public void DoQuickBuyMoneyChange() {
        var   val = getQuickBuyMoney();
        // Strings compare by value, so an unchanged price fires no event.
        if (quickBuyMoney != val) {
            quickBuyMoney = val;
        } else {
            return;
        }
        UtilsEvent.Excute(OnQuickBuyMoneyChange);
    }
}
