/*
 * Computes income per second as big-number strings through SLongNumberCalculator. Thing ids come
 * from SceneThingManager and each thing's moneyPerSec comes from CombineThingDataManager. A
 * scene's sum is multiplied by the map's entry in bigMapMoneyRate, and a map's sum is multiplied
 * by SceneThingManager's online or offline money rate. The all-map totals loop over a fixed count
 * of 1, so they read map 0 only. Init must run first, since the scene sums index bigMapMoneyRate.
 */
using System.Collections.Generic;

public class GetMoneyManager : SingerObject<GetMoneyManager>
{
    /// <summary>
    /// One entry per map ordinal; with a single entry, only map 0 has a rate.
    /// </summary>
    private List<string> bigMapMoneyRate;
    /// <summary>
    /// Starting value of every sum and the result for maps with nothing to count.
    /// </summary>
    string zero = "0";

    public void Init()
    {
        bigMapMoneyRate = new List<string> { "1" };
    }

    //获得大地图的倍率
    public string GetBigMapMoneyRate(SceneThingManager.BigMapType bmt)
    {
        return bigMapMoneyRate[(int)bmt];
    }

    //获得各个地图的收入
    public Dictionary<int, string> GetMoneyPerSecondDic()
    {
        int length = 1;
        var ret = new Dictionary<int, string>();
        for (int i = 0; i < length; i++)
        {
            // False selects the offline money rate.
            ret[i] = GetMoneyPerSecond((SceneThingManager.BigMapType)i, false);
        }
        return ret;
    }

    //获得总收入
    public string GetMoneyPerSecond(bool isOnline = true)
    {
        int length = 1;
        var ret = zero;
        if (length == 1) {
            // With one map the total is map 0's income itself, with no add from zero.
            ret = GetMoneyPerSecond(0, isOnline);
        } else {
            for (int i = 0; i < length; i++) {
                ret = SLongNumberCalculator.add(ret, GetMoneyPerSecond((SceneThingManager.BigMapType)i, isOnline));
            }
        }
        return ret;
    }

    public string GetMaxThingMoneyPerSecond(SceneThingManager.BigMapType bmt, bool inBattle = true, bool addBuff = true)
    {
        var dic = SingerObject<SceneThingManager>.inst.GetThingsByType(bmt);
        var ret = zero;
        int level = 0;
        // In battle mode with IsInBattle set, only slots in battle compete for the highest level;
        // otherwise every slot does.
        if (inBattle && SingerObject<SceneThingManager>.inst.HasBattle && SingerObject<SceneThingManager>.inst.IsInBattle != null)
        {
            foreach (var kpv in dic)
            {
                var sst = kpv.Key;
                for (int index = 0; index < kpv.Value.Count; index++)
                {
                    if (kpv.Value[index] > level && SingerObject<SceneThingManager>.inst.IsInBattle(bmt, sst, index))
                    {
                        level = kpv.Value[index];
                    }
                }
            }
        }
        else 
        {
            foreach (var kpv in dic)
            {
                for (int index = 0; index < kpv.Value.Count; index++)
                {
                    if (kpv.Value[index] > level)
                    {
                        level = kpv.Value[index];
                    }
                }
            }
        }
        // The highest level is looked up as a thing id. If no slot beat 0, id 0 is looked up, and
        // null data gives zero.
        CombineThingData data = SingerObject<CombineThingDataManager>.inst.GetThingData(level);
        if (data != null)
        {
            // Income of that single best thing times the map's money rate.
            return SLongNumberCalculator.multiply(data.moneyPerSec, SingerObject<SceneThingManager>.inst.GetMoneyRate(bmt, addBuff));
        }
        return zero;
    }

    public string GetAllTimeProMoneyPerSecond()
    {
        int length = 1;
        var ret = zero;
        for (int i = 0; i < length; i++)
        {
            ret = SLongNumberCalculator.add(ret, GetMoneyPerSecondFront((SceneThingManager.BigMapType)i, 10));
        }
        return ret;
    }

    public string GetTimeProMoneyPerSecond(SceneThingManager.BigMapType bmt)
    {
        // Income of up to the first 10 things that have data.
        return GetMoneyPerSecondFront(bmt, 10);
    }

    //获得收入
    public string GetMoneyPerSecond(SceneThingManager.BigMapType bmt, bool isOnline = true)
    {
        // A map with no entry in things earns zero.
        if (!SingerObject<SceneThingManager>.inst.things.ContainsKey(bmt))
        {
            return zero;
        }
        var _things = SingerObject<SceneThingManager>.inst.things[bmt];
        var ret = zero;
        // Each key is a scene, and its sum already includes the map's bigMapMoneyRate factor.
        _things.DicDoSomething((k, v) =>
        {
            ret = SLongNumberCalculator.add(ret, GetMoneyPerSecond(bmt, k));
        });
        if (!isOnline)
        {
            return SLongNumberCalculator.multiply(ret, SingerObject<SceneThingManager>.inst.GetMoneyRateOffLine(bmt));
        }
        // For example, scene totals 100 and 50 with map rate 1 and money rate 2 give (100+50)×1×2
        // = 300.
        return SLongNumberCalculator.multiply(ret, SingerObject<SceneThingManager>.inst.GetMoneyRate(bmt));
    }

    private string GetMoneyPerSecond(SceneThingManager.BigMapType bmt, SceneThingManager.SmallSceneType sst)
    {
        var _things = SingerObject<SceneThingManager>.inst.GetThingsByType(bmt);
        var ret = zero;
        // Same battle filter as GetMaxThingMoneyPerSecond: in battle mode only slots in battle
        // earn.
        if (SingerObject<SceneThingManager>.inst.HasBattle && SingerObject<SceneThingManager>.inst.IsInBattle != null)
        {

            _things[sst].ListDoSomething((t, ind) =>
            {
                if (SingerObject<SceneThingManager>.inst.IsInBattle(bmt, sst, ind))
                { 
                    var data = SingerObject<CombineThingDataManager>.inst.GetThingData(t);
                    if (data != null)
                    {
                        ret = SLongNumberCalculator.add(ret, data.moneyPerSec);
                    }
                }
            });
        }
        else
        {
            _things[sst].ListDoSomething((t, ind) => {
                var data = SingerObject<CombineThingDataManager>.inst.GetThingData(t);
                if (data != null)
                {
                    ret = SLongNumberCalculator.add(ret, data.moneyPerSec);
                }
            });
        }
        return SLongNumberCalculator.multiply(ret, GetBigMapMoneyRate(bmt));
    }

    //离线
    public Dictionary<int, string> GetOffLineMoneyUnit()
    {
        // Offline income per map keyed by map ordinal, here for map 0 only.
        var ret = new Dictionary<int, string>();
        int length = 1;
        for (int i = 0; i < length; i++)
        {
            ret[i] = GetMoneyPerSecond((SceneThingManager.BigMapType)i, false);
        }
        return ret;
    }

    private string GetMoneyPerSecondFront(SceneThingManager.BigMapType bmt, int count)
    {
        if (!SingerObject<SceneThingManager>.inst.things.ContainsKey(bmt))
        {
            return zero;
        }
        var _things = SingerObject<SceneThingManager>.inst.things[bmt];
        var ret = zero;
        // The loop runs from scene unlockCount-1 down to 0, which here is scene 0 only.
        var unlockCount = 1;
        int ccount = 0;
        var isEnough = ccount >= count;
        for (int i = unlockCount - 1; i >= 0; i--)
        {
            if (isEnough)
            {
                break;
            }
            var _sst = (SceneThingManager.SmallSceneType)i;

            _things[_sst].ListDoSomething((t, ind) =>
            {
                var data = SingerObject<CombineThingDataManager>.inst.GetThingData(t);
                // Things with no data are not counted, and once count things are summed, isEnough
                // keeps the rest out. For example, count 10 with 15 things that have data sums the
                // first 10.
                if (data != null && !isEnough)
                {
                    ret = SLongNumberCalculator.add(ret, data.moneyPerSec);
                    ccount++;
                    isEnough = ccount >= count;
                    // This return only leaves the current lambda call; the list walk goes on, and
                    // the isEnough check above keeps later items out of the sum.
                    if (isEnough)
                        return;
                }
            });
        }
        // Only GetMoneyRate is applied here, not the per-map bigMapMoneyRate.
        return SLongNumberCalculator.multiply(ret, SingerObject<SceneThingManager>.inst.GetMoneyRate(bmt));
    }
}
