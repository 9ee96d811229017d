/*
 * Turns an award type and value into game rewards and queues visual effects for some of them.
 * AddAward credits coins, diamonds, Sp, buffs or pending planes; for plane and buff awards it also
 * queues the type through AddEffect. ShowEffect drains that queue one type at a time, and a
 * coroutine on ThreadAsynManager restarts each step after effTime seconds, so effects appear in
 * order three seconds apart. AddEffect skips types that are already queued, so a type has at most
 * one pending effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class AwardManager : SingerObject<AwardManager>
{
    public enum AwardType
    {
        None  =0,
        OneHourCoin=1,
        GetPlane = 2,
        Diamond =3,
        FiveRateCoin=4,
        DoubleSpeed =5,
        Three = 6,
        OneMinueCoin = 7,
        Sp=8,
    }

    public void AddAward(AwardType type,int value,SceneThingManager.BigMapType bmt = SceneThingManager.BigMapType.Earth)
    {
        string moneyStr = null;
        switch (type)
        {
            case AwardType.OneHourCoin:
                // Coin awards are the current per-second income for the given map times a
                // duration, here value hours: value 2 multiplies the income by 7200, as a
                // long-number string.
                moneyStr = SLongNumberCalculator.multiply( SingerObject<GetMoneyManager>.inst.GetMoneyPerSecond(bmt), value*60*60);
                SingerObject<SLongMoneyManager>.inst.AddMoney(moneyStr, SLongMoneyManager.MoneyType.Money1);
                break;
            case AwardType.GetPlane:
                // Planes are only counted here; AwardPlaneManager.CreateToGame places them when
                // the queued GetPlane effect is shown.
                SingerObject<AwardPlaneManager>.inst.AddPlane(value);
                AddEffect(type);
                break;
            case AwardType.Diamond:
                SingerObject<SLongMoneyManager>.inst.AddMoney(string.Empty+value, SLongMoneyManager.MoneyType.Diamond);
                break;
            case AwardType.FiveRateCoin:
                SingerObject<BuffManager>.inst.AddBuff(BuffManager.BuffType.Five, value);
                AddEffect(type);
                break;
            case AwardType.DoubleSpeed:
                SingerObject<BuffManager>.inst.AddBuff(BuffManager.BuffType.AtkSpeed, value);
                AddEffect(type);
                break;
            case AwardType.OneMinueCoin:
                // Same as the hour award, but value counts minutes: value 5 multiplies the
                // per-second income by 300.
                moneyStr = SLongNumberCalculator.multiply(SingerObject<GetMoneyManager>.inst.GetMoneyPerSecond(bmt), value * 60);
                SingerObject<SLongMoneyManager>.inst.AddMoney(moneyStr, SLongMoneyManager.MoneyType.Money1);
                break;
            case AwardType.Sp:
                moneyStr = string.Empty + value;
                SingerObject<SLongMoneyManager>.inst.AddMoney(moneyStr, SLongMoneyManager.MoneyType.Sp);
                break;
        }
    }

    float effTime = 3;
    List<AwardType> effs = new List<AwardType>();
    /// <summary>
    /// Both arguments are ignored. Each call shows the first queued effect and then the next one
    /// every effTime seconds until the queue is empty.
    /// </summary>
    public void ShowEffect(AwardType at= AwardType.None,float sec=0)
    {

        showEffect();
    }

    private void showEffect()
    {
        // When the queue is empty no further coroutine is started and the chain stops; a later
        // ShowEffect call starts it again.
        if (effs.Count > 0)
        {
            var type = effs[0];
            Debug.LogError("增加奖励:"+type);
            effs.RemoveAt(0);
            switch (type)
            {
                case AwardType.FiveRateCoin:
                    BuffEffectWindow.inst.SetDataAndShow(BuffManager.BuffType.Five);
                    break;
                case AwardType.DoubleSpeed:
                    BuffEffectWindow.inst.SetDataAndShow(BuffManager.BuffType.AtkSpeed);
                    break;
                case AwardType.Three:
                    BuffEffectWindow.inst.SetDataAndShow(BuffManager.BuffType.Three);
                    break;
                case AwardType.GetPlane:
                    SingerObject<AwardPlaneManager>.inst.CreateToGame();
                    break;
            }
            // showEffect is passed back as the callback, so each shown effect schedules the next
            // one effTime seconds later.
            SingerMonoObject<ThreadAsynManager>.inst.StartCoroutine(waitToDo(AwardType.None, showEffect, effTime));
        }
    }

    IEnumerator waitToDo(AwardType at,Action func,float sec)
    {
        yield return new WaitForSeconds(sec);
        if (at == AwardType.GetPlane)
        {
            SingerObject<AwardPlaneManager>.inst.CreateToGame();
        }
        UtilsEvent.Excute(func);
    }

    public void AddEffect(AwardType at)
    {
        // Duplicates are dropped: two plane awards before ShowEffect still give one GetPlane
        // entry, though AddPlane counted both.
        if (!effs.Contains(at))
        {
            effs.Add(at);
        }
    }
}
