/*
 * Tracks, for each earnings kind, the seconds accrued toward offline income and turns them into an
 * amount as a digit string. Each kind has an OffLineTimeUnit holding banked seconds (offLineTime),
 * the moment the current running span began (startCalTime) and a stopped flag. A kind's elapsed
 * time is its banked seconds, plus now minus startCalTime while running. Init rebuilds these from
 * values written by Save; ContinueOffline starts the clocks, StopCal freezes them, and the Take
 * methods credit money and reset them. An amount is the per-second unit from OffLineUnitCalculate
 * times the capped seconds plus any double-time seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class OffLineMoneyManager : SingerObject<OffLineMoneyManager>
{
    /// <summary>
    /// Cap on seconds counted per kind before double time is added; Init replaces it.
    /// </summary>
    public int MAX_OFFLINE_SECOND = 7200;
    public enum OffLineMoneyGetType
    {
        Second,
        Minue,
        Hours
    }

    /// <summary>
    /// Copy of the per-kind units, refreshed by each call of the two-argument GetOffLineMoney. The
    /// overload that takes seconds reads this copy as it stands, so that overload must have been
    /// called at least once before.
    /// </summary>
    public Dictionary<int, string> offLineMoneyUnit;
    /// <summary>
    /// Seconds are divided before multiplying, so the units must match the chosen scale, for
    /// example per-minute units with Minue.
    /// </summary>
    public OffLineMoneyGetType getType;
    /// <summary>
    /// In storage each value is a virtual start time: the save time minus the banked seconds. Init
    /// turns it back into seconds as now minus the value, so a save at 1000 with 60 seconds banked
    /// stores 940, and a load at 1300 gives 360.
    /// </summary>
    private Dictionary<int, long> offLineSecond;//单位：秒，持续离线收益总时间
    public Dictionary<int, OffLineTimeUnit> offLineTimeUnit;

    private string offLineTimesKey = Application.productName + "_offLineTimes";
    private string zero = "0";

    public void Init(int _maxOfflineSecond = 7200)
    {
        MAX_OFFLINE_SECOND = _maxOfflineSecond;
        // Every unit starts stopped. An unlocked kind has its elapsed seconds banked and
        // startCalTime set to now, so nothing accrues until ContinueOffline runs. A kind missing
        // from the cache and still locked keeps isUnlock false and earns nothing.
        offLineSecond = UtilsTableData.GetIntLongDatasFromCache(offLineTimesKey);
        offLineTimeUnit = new Dictionary<int, OffLineTimeUnit>();
        int maxEKT = (int)EarningsKindManager.EarningsKindType.Max;
        long curTime = UtilsTime.GetNowSecond();
        for (int i = 0; i < maxEKT; i++)
        {
            offLineTimeUnit[i] = new OffLineTimeUnit();
            offLineTimeUnit[i].isStopCal = true;

            if (!offLineSecond.ContainsKey(i))
            {
                if (EarningsKindManager.inst.isUnlock((EarningsKindManager.EarningsKindType)i))
                {
                    offLineSecond[i] = 0;
                    offLineTimeUnit[i].offLineTime = 0;
                    offLineTimeUnit[i].isUnlock = true;
                    offLineTimeUnit[i].startCalTime = curTime;
                }
            }
            else
            {
                if (EarningsKindManager.inst.isUnlock((EarningsKindManager.EarningsKindType)i))
                {
                    // A stored value later than now, as when the clock moved back, clamps to 0
                    // seconds.
                    offLineSecond[i] = (long)Mathf.Max(curTime - offLineSecond[i], 0f);
                    offLineTimeUnit[i].offLineTime = offLineSecond[i];
                    offLineTimeUnit[i].isUnlock = true;
                    offLineTimeUnit[i].startCalTime = curTime;
                }
                else
                {
                    offLineSecond[i] = 0;
                    offLineTimeUnit[i].offLineTime = 0;
                }
            }
        }
    }

    /// <summary>
    /// Sums every kind with isGet false, so no double time is spent. Init must have run, because
    /// every kind's unit is looked up.
    /// </summary>
    public string GetOffLineMoney()
    {
        string str = zero;
        int maxEKT = (int)EarningsKindManager.EarningsKindType.Max;
        for (int i = 0; i < maxEKT; i++)
        {
            str=SLongNumberCalculator.add(str, GetOffLineMoney((EarningsKindManager.EarningsKindType)i,false));
        }
        return str;
    }
    public string GetOffLineMoney(EarningsKindManager.EarningsKindType mt, bool isGet = false)
    {
        int mtHash = (int)mt;
        long endTime;
        OffLineTimeUnit unit = UtilsCollections.GetByKey(offLineTimeUnit, mtHash);
        if (!unit.isUnlock)
        {
            endTime = 0;
        }
        else if (unit.isStopCal)
        { 
            endTime = unit.offLineTime; 
        }
        else
        {
            endTime = unit.offLineTime + UtilsTime.GetNowSecond() - unit.startCalTime;
        }
        // With the default cap, a 3-hour absence of 10800 s becomes 7200. With 1800 s in the
        // double-time pool it then becomes 9000.
        endTime = Mathf.Min((int)endTime, MAX_OFFLINE_SECOND);
        endTime = endTime + DoubleTimeManager.inst.UseDoubleTime(mt, endTime, isGet);//双倍便携秒数
        switch (getType)
        {
            case OffLineMoneyGetType.Second:
                break;
            case OffLineMoneyGetType.Minue:
                // Integer division drops the remainder, so 119 s counts as 1 minute and 59 s as
                // none.
                endTime = endTime / 60;
                break;
            case OffLineMoneyGetType.Hours:
                endTime = endTime / 3600;
                break;
        }
        offLineMoneyUnit =OffLineUnitCalculate.GetMoneyUnit();
        // Multiplies this kind's unit by the scaled time as digit strings.
        return SLongNumberCalculator.multiply(UtilsCollections.GetByKey(offLineMoneyUnit, mtHash), endTime + "");
    }
    /// <summary>
    /// 用于连续弹起的离线界面使用
    /// </summary>
    /// <param name="mt"></param>
    /// <param name="second">秒</param>
    /// <returns></returns>
    public string GetOffLineMoney(EarningsKindManager.EarningsKindType mt,long second)
    {
        // Applies neither the cap nor double time: the given seconds are only scaled and
        // multiplied by the cached unit.
        long calSec = second;
        switch (getType)
        {
            case OffLineMoneyGetType.Second:
                break;
            case OffLineMoneyGetType.Minue:
                calSec = calSec / 60;
                break;
            case OffLineMoneyGetType.Hours:
                calSec = calSec / 3600;
                break;
        }
        return SLongNumberCalculator.multiply(UtilsCollections.GetByKey(offLineMoneyUnit, (int)mt), calSec + "");
    }
    public void TakeOffLineMoney(EarningsKindManager.EarningsKindType mt,int rate = 1)
    {
        // Takes the value with isGet true, which uses up double time, then multiplies by rate and
        // resets that kind's time, restarting its running span as TakeOffLineMoneyKown does.
        SLongMoneyManager.inst.AddMoney(SLongNumberCalculator.multiply(GetOffLineMoney(mt, true), rate), EarningsKindManager.inst.GetKindMoneyType(mt));
        offLineTimeUnit[(int)mt].offLineTime = 0;
        offLineTimeUnit[(int)mt].startCalTime = UtilsTime.GetNowSecond();
    }
    public void TakeOffLineMoney(int rate = 1)
    {
        int maxEKT = (int)EarningsKindManager.EarningsKindType.Max;
        for (int i = 0; i < maxEKT; i++)
        {
            // Each kind is credited separately and spends its own double-time pool.
            TakeOffLineMoney((EarningsKindManager.EarningsKindType)i,rate);
        }
    }
    /// <summary>
    /// Credits an amount already worked out, always as Money1, and zeroes every kind's stored time
    /// (drawing down its double-time pool) even when addToMoney is false.
    /// </summary>
    public void TakeOffLineMoneyKown(string money, int rate = 1, bool addToMoney = true)
    {
        int maxEKT = (int)EarningsKindManager.EarningsKindType.Max;
        for (int i = 0; i < maxEKT; i++)
        {
            // Called only for its effect on the double-time pool; the amount it returns is not
            // kept.
            GetOffLineMoney((EarningsKindManager.EarningsKindType)i, true);
            offLineTimeUnit[i].offLineTime = 0;
            offLineTimeUnit[i].startCalTime = UtilsTime.GetNowSecond();
        }
        if (addToMoney)
            SLongMoneyManager.inst.AddMoney(SLongNumberCalculator.multiply(money, rate), SLongMoneyManager.MoneyType.Money1);
    }
    public void StopCal()
    {
        // Calls must alternate with ContinueOffline. StopCal banks the span since startCalTime but
        // does not move startCalTime, so a second call in a row would add the same span again.
        int maxEKT = (int)EarningsKindManager.EarningsKindType.Max;
        long curTime = UtilsTime.GetNowSecond();
        for (int i = 0; i < maxEKT; i++)
        {
            offLineTimeUnit[i].isStopCal = true;
            offLineTimeUnit[i].offLineTime += curTime - offLineTimeUnit[i].startCalTime;
        }
    }
    public void ContinueOffline(EarningsKindManager.EarningsKindType unContinue)
    {
        // Works like ContinueOffline() but leaves one kind stopped. Passing Max keeps every kind
        // running, since the index check fails.
        int maxEKT = (int)EarningsKindManager.EarningsKindType.Max;
        long curTime = UtilsTime.GetNowSecond();

        for (int i = 0; i < maxEKT; i++)
        {
            // A running clock's span is banked before it restarts from now, so no seconds are
            // lost.
            if (!offLineTimeUnit[i].isStopCal)
            {
                offLineTimeUnit[i].offLineTime += curTime - offLineTimeUnit[i].startCalTime;
            }
            offLineTimeUnit[i].isStopCal = false;
            offLineTimeUnit[i].startCalTime = curTime;
        }
        if ((int)unContinue < maxEKT)
        {
            offLineTimeUnit[(int)unContinue].isStopCal = true;
        }
    }
    public void ContinueOffline()
    {
        int maxEKT = (int)EarningsKindManager.EarningsKindType.Max;
        long curTime = UtilsTime.GetNowSecond();
       // Exceptions, such as a null offLineTimeUnit before Init has run, are logged and not
       // rethrown.
       try
        { 
        for (int i = 0; i < maxEKT; i++)
        {
            if (!offLineTimeUnit[i].isStopCal)
            {
                offLineTimeUnit[i].offLineTime += curTime - offLineTimeUnit[i].startCalTime;
            }
            offLineTimeUnit[i].isStopCal = false;
            offLineTimeUnit[i].startCalTime = curTime;
        }
        }
        catch(Exception e)
        {
            Debug.LogError(e);
        }
    }
    public void Save()
    {
        // Turns each kind back into a virtual start time before writing. A stopped kind stores now
        // minus its banked seconds; a running kind stores startCalTime minus them, so on load its
        // running span counts too. Locked or absent kinds store now, which Init reads back as
        // zero.
        long curSec = UtilsTime.GetNowSecond();

        List<int> tempKeys = new List<int>();
        for (int i = 0, iMax = (int)EarningsKindManager.EarningsKindType.Max; i < iMax; i++)
        {
            tempKeys.Add(i);
        }
        UtilsCollections.ListDoSomething(tempKeys, (k, ind) =>
        {
            if (offLineTimeUnit.ContainsKey(k) && offLineTimeUnit[k].isUnlock)
            {
                if (offLineTimeUnit[k].isStopCal)
                {
                    offLineSecond[k] = curSec - offLineTimeUnit[k].offLineTime;
                }
                else
                {
                    offLineSecond[k] = offLineTimeUnit[k].startCalTime - offLineTimeUnit[k].offLineTime;
                }
            }
            else
            {
                offLineSecond[k] = curSec;
            }
        });
        UtilsTableData.SaveDatas(offLineTimesKey, offLineSecond);
    }
}

/// <summary>
/// Mutable clock for one kind, shared by reference through offLineTimeUnit.
/// </summary>
public class OffLineTimeUnit
{
    public bool isStopCal;
    public long offLineTime;
    public long startCalTime;

    public bool isUnlock;
}
