/*
 * Holds the player's balance for each money type as a decimal digit string, loaded from and saved
 * to cache under a product-specific key. AddMoney and UseMoney update a balance through
 * SLongNumberCalculator. Both then notify the OnMoneyChange delegate and the global
 * EventDispatcher with the type and a signed amount. Init must run before any other member,
 * because moneys is created only there.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SLongMoneyManager : SingerObject<SLongMoneyManager>
{
    public enum MoneyType
    {
        Unkonw = -3,
        Unlock = -2,
        Ads = -1,
        Money1 = 0,
        Diamond = 1,
        Sp = 2,
        Max = 3
    }
    public Action<MoneyType, string> OnMoneyChange;
    /// <summary>
    /// Keys are MoneyType values cast to int.
    /// </summary>
    private Dictionary<int, string> moneys;
    private string CacheName = Application.productName + "_Moneys";
    private string zero = "0";

    public string GetMoneyFormat(MoneyType typ = MoneyType.Money1)
    {
        return SLongUnitTransform.inst.Transform(GetMoney(typ));
    }

    public string GetMoney(MoneyType typ = MoneyType.Money1)
    {
        string money = null;
        moneys.TryGetValue((int)typ, out money); 
        // A type that was never stored reads as "0".
        if (string.IsNullOrEmpty(money))
        {
            money = "0";
        }
        return money;
    }
    public  bool UseMoney(string value, MoneyType typ = MoneyType.Money1)
    {

            // Subtracts only when the balance is at least the value. Listeners then get the amount
            // with a leading minus, such as "-250".
            if (IsEnoughMoney(value, typ))
            {
                string tempMoney = GetMoney(typ);
                moneys[(int)typ] = SLongNumberCalculator.sub(tempMoney, value);
           
                if (OnMoneyChange != null)
                {
                    OnMoneyChange(typ, "-" + value);
                }
                SingerObject<EventDispatcher>.inst.DispatchEvent(EventKey.OnMoneyChange, new string[] { (int)typ + "", "-" + value});

                return true;
            }
            else
                return false;
        
    }
    public  void AddMoney(string value, MoneyType typ = MoneyType.Money1)
    {
        // Only the exact string "0" is skipped, so no events fire for a zero credit.
        if (value == this.zero)
        { 
            return;
        }
        string tempMoney = GetMoney(typ);
        moneys[(int)typ] = SLongNumberCalculator.add(tempMoney, value);
        if (OnMoneyChange != null)
        {

            OnMoneyChange(typ, value);
        }
        SingerObject<EventDispatcher>.inst.DispatchEvent(EventKey.OnMoneyChange, new string[] { (int)typ+"", value });
    }
    public  bool IsEnoughMoney(string value, MoneyType typ = MoneyType.Money1)
    {
        // Compares by length first, then digit by digit, so neither string may carry leading zeros
        // or a sign; "0100" would rank above "999".
        return SLongNumberCalculator.num1BiggerThanNum2(GetMoney(typ), value) >=0 ;   
    }

    public void Save()
    {
        if (moneys != null)
            UtilsTableData.SaveDatas(CacheName, moneys);
    }

    public void Init()
    {
        this.moneys = UtilsTableData.GetIntStringDatasFromCache(CacheName);
    }
}
