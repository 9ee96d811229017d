/*
 * Keeps a pool of seconds for each earnings kind, loaded from cache under a product-specific key,
 * and lets offline earnings draw on it. UseDoubleTime returns how many of the requested seconds
 * the pool covers, and when consuming it also subtracts them. Init must run first, or runs lazily
 * on first use. ResetAll zeroes every kind and needs Init to have run.
 */
using System.Collections.Generic;
using UnityEngine;

public class DoubleTimeManager : SingerObject<DoubleTimeManager>
{
    /// <summary>
    /// Keys are EarningsKindType values cast to int. Init fills any key from 0 to Max-1 that is
    /// missing with 0.
    /// </summary>
    private Dictionary<int, long> doubleTimeSecond;//单位：秒，持续离线收益总时间
    private string doubleTimesKey = Application.productName + "_doubleTimes";

    public void Init()
    {
        doubleTimeSecond = UtilsTableData.GetIntLongDatasFromCache(doubleTimesKey);

        int maxEKT = (int)EarningsKindManager.EarningsKindType.Max;
        for (int i = 0; i < maxEKT; i++)
        {
            if (!doubleTimeSecond.ContainsKey(i))
            {
                doubleTimeSecond[i] = 0;
            }
        }
    }
    /// <summary>
    /// 基于领取的钱时间go.
    /// </summary>
    /// <param name="earningType">Earning type.</param>
    /// <param name="second">Second.</param>
    /// <param name="isUse">是否是领取的时候调用</param>
    public long UseDoubleTime(EarningsKindManager.EarningsKindType earningType, long second,bool isUse=true)
    {
        // Returns the smaller of the pool and second. With 300 in the pool and second 120, it
        // returns 120 and leaves 180; with second 500, it returns 300 and empties the pool. With
        // isUse false the pool is left unchanged, so the result is only a preview.
        int ektHash = (int)earningType;
        if (doubleTimeSecond == null)
        {
            Init();
        }
        if (doubleTimeSecond.ContainsKey(ektHash))
        {
            long leftDoubleTime = doubleTimeSecond[ektHash];
            if (leftDoubleTime >= second)
            {
                if (isUse)
                {
                    doubleTimeSecond[ektHash] -= second;
                }

                return second;
            }
            else
            {
                if (isUse)
                {
                    doubleTimeSecond[ektHash] = 0;
                }
                return leftDoubleTime;
            }
        }

        // A kind with no pool entry gets no extra seconds.
        return 0;
    }
    public void ResetAll()
    {
        doubleTimeSecond.Clear();

        int maxEKT = (int)EarningsKindManager.EarningsKindType.Max;
        for (int i = 0; i < maxEKT; i++)
        {
            doubleTimeSecond[i] = 0;
        }
    }
}
