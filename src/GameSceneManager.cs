/*
 * Wraps SceneThingManager for the current map and scene. curMap and curScene are passed into each
 * grid, combine, egg, level, money and delete call, so callers only give slot indexes. Init picks
 * the starting map and builds the automatic production timers on one persistent GameObject: fixed
 * CutDownHasData countdowns or RandomCDComponent timers, depending on IsSkillLvlCd. Each timer
 * callback produces a thing on the map stored in its data field and hands the result back to
 * ObjectPoolManager. ResetProduceCD reads whichever dictionary matches IsSkillLvlCd, so it needs
 * Init to have run with the flag unchanged since.
 */
using System;
using System.Collections.Generic;

public class GameSceneManager : SingerObject<GameSceneManager>
{
    public SceneThingManager.SmallSceneType curScene;
    public SceneThingManager.BigMapType curMap;
    /// <summary>
    /// Read by Init and ResetProduceCD. True builds fixed countdowns in produceCd, false builds
    /// random timers in produceCdRandom, and only the matching dictionary is created.
    /// </summary>
    public bool IsSkillLvlCd = false;
    /// <summary>
    /// Minimum seconds between two rare boxes; Init replaces the 300 with the rareBox_CD setting.
    /// </summary>
    private int rareSpace = 300;
    private Dictionary<SceneThingManager.BigMapType, CutDownHasData> produceCd;
    private Dictionary<SceneThingManager.BigMapType, RandomCDComponent> produceCdRandom;
    private Dictionary<SceneThingManager.BigMapType, CutDownHasData> autoCd;
    /// <summary>
    /// Second at which the last rare box was made; Init sets it to now, so the first rare box also
    /// waits a full rareSpace.
    /// </summary>
    private long rareCd;
    /// <summary>
    /// While true, the random production timers stop ticking through their IsCanUpdate check.
    /// </summary>
    public bool IsUpgrading;

    //可不可以跳转
    public bool CanJumpScene(SceneThingManager.SmallSceneType sst, bool checkSame = false)
    {
        // With checkSame, the current scene counts as not reachable.
        if (checkSame && curScene == sst)
        {
            return false;
        }
        return CanJumpScene(curMap, sst);
    }

    //是否可以跳转到该场景
    public bool CanJumpScene(SceneThingManager.BigMapType bmt, SceneThingManager.SmallSceneType sst)
    {
        // Compares scene enums by order: the scene for the map's top level is the furthest
        // reachable one. For example, if that scene has ordinal 2, ordinals 0 to 2 pass and 3
        // fails.
        return SingerObject<SceneThingManager>.inst.GetLvlScene(SingerObject<SceneThingManager>.inst.GetBigMapMaxLvl(bmt)) >= sst;
    }

    //是否该格子已解锁
    public bool IsUnlockGrid(int gridIndex)
    {

        return SingerObject<SceneThingManager>.inst.IsUnlockGrid(gridIndex, curMap, curScene);
    }

    //当前场景下解锁格子的数量
    public int GetSceneUnlockGridCount()
    {
        return SingerObject<SceneThingManager>.inst.GetUnlockGridCount(curMap, curScene);
    }

    //两个物体融合
    public SceneThingManager.CombineType CombineThing(int ind, int otherInd, bool canSwap = true)
    {
        return SingerObject<SceneThingManager>.inst.CombineThing(curMap, curScene, ind, otherInd, canSwap);
    }

    //是否可合成
    public bool CanCombineThing(int ind, int otherInd)
    {
        return SingerObject<SceneThingManager>.inst.CanCombineThing(curMap, curScene, ind, otherInd);
    }

    #region LoadScene
    public SceneThingManager.BigMapType GetUnlockMaxBigMap()
    {
        return SingerObject<SceneThingManager>.inst.GetUnlockMaxBigMap();
    }

    public void ChangeBigMap(SceneThingManager.BigMapType bmt)
    {
        curMap = bmt;
        // A new map always starts on its first scene.
        curScene = SceneThingManager.SmallSceneType.One;
    }

    public void ChangeScene(SceneThingManager.SmallSceneType sst)
    {
        curScene = sst;
    }

    //召唤奖励
    public bool OpenEgg(int ind, bool isClick)
    {
        return SingerObject<SceneThingManager>.inst.OpenEgg(curMap, curScene, ind, isClick);
    }

    //获得当前场景全部物体
    public List<int> GetThingsByType()
    {
        return SingerObject<SceneThingManager>.inst.GetThingsByType(curMap, curScene);
    }

    /// <summary>
    /// 根据下标获得物体Id
    /// </summary>
    public int GetThingId(int ind)
    {
        return SingerObject<SceneThingManager>.inst.GetThingsByType(curMap, curScene).GetByIndex(ind);
    }
    public CombineThingData GetThingData(int ind)
    {
        // The value in a grid slot is the thing id that is then looked up in
        // CombineThingDataManager.
        int id = SingerObject<SceneThingManager>.inst.GetThingsByType(curMap, curScene).GetByIndex(ind);
        return SingerObject<CombineThingDataManager>.inst.GetThingData(id);
    }

    public int GetLvlByIndex(int ind)
    {
        // Same lookup as GetThingId: the stored id is also read as the thing's level.
        return SingerObject<SceneThingManager>.inst.GetThingsByType(curMap, curScene).GetByIndex(ind);
    }

    public void ResetProduceCD(SceneThingManager.BigMapType bmt)
    {
        // Fixed timers restart with the map's GetNewThingCD, while random timers are only
        // unpaused; the map key must already be in the dictionary.
        if (IsSkillLvlCd)
            produceCd[bmt].StartCutDown(SingerObject<SceneThingManager>.inst.GetNewThingCD(bmt), true);
        else
            produceCdRandom[bmt].isStop = false;
    }
    #endregion
    #region Level
    //获得场景最高等级
    public int GetSceneMaxLvl()
    {
        return SingerObject<SceneThingManager>.inst.GetSmallSceneMaxLvl(curMap, curScene);
    }

    //获得地图最高等级
    public int GetMapMaxLvl()
    {
        return SingerObject<SceneThingManager>.inst.GetBigMapMaxLvl(curMap);
    }
    #endregion

    #region
    //当前场景新增一个物体
    public SceneAndIndex ProduceNewThing(int lvl, bool isEgg = true, bool isBuy = false)
    {
        // Only curMap is passed, so curScene does not pick where the new thing lands.
        var ret = SingerObject<SceneThingManager>.inst.ProduceNewThing(curMap, lvl, isEgg, isBuy);
        //产生新物体
        return ret;
    }
    //当前场景新增一个物体
    public SceneAndIndex ProduceNewThing()
    {
        var ret = SingerObject<SceneThingManager>.inst.ProduceNewThing(curMap);
        //产生新物体
        return ret;
    }
    #endregion
    #region Scene
    public bool IsUnlockScene(SceneThingManager.SmallSceneType sst)
    {
        return SingerObject<SceneThingManager>.inst.IsUnlockScene(curMap, sst);
    }

    //当前格子的解锁等级
    public int GetGridUnlockLvl()
    {
        return SingerObject<SceneThingManager>.inst.GetGridUnlockLvl(curMap, curScene);
    }
    #endregion
    #region Function
    public bool IsUnlockFunction(LevelUnlockMananger.UnlockFunction func)
    {
        // Unlocks depend on the current map's top level, not on the scene's.
        return SingerObject<LevelUnlockMananger>.inst.IsUnlock(func, GetMapMaxLvl());
    }

    public List<LevelUnlockMananger.UnlockFunction> UnlockNewFunction()
    {
        return SingerObject<LevelUnlockMananger>.inst.UnlockNewFunction(GetMapMaxLvl());
    }
    #endregion
    #region Money
    public float GetMoneyRate(bool addBuff = true)
    {
        return SingerObject<SceneThingManager>.inst.GetMoneyRate(curMap, addBuff);
    }
    public float GetMoneyRateOffLine()
    {
        return SingerObject<SceneThingManager>.inst.GetMoneyRateOffLine(curMap);
    }
    #endregion

    #region Delete
    public void DeleteThing(int index)
    {
        SingerObject<SceneThingManager>.inst.DeleteThing(curMap, curScene, index);
    }
    #endregion



    public void Init()
    {
        rareCd = UtilsTime.GetNowSecond();
        rareSpace = CTProjectEntry.gameSetting.rareBox_CD;
        curScene = SceneThingManager.SmallSceneType.One;
        // Starts on the highest unlocked map, first scene.
        curMap = GetUnlockMaxBigMap();

        if (IsSkillLvlCd)
        {
            produceCd = new Dictionary<SceneThingManager.BigMapType, CutDownHasData>();
            var go = new UnityEngine.GameObject("ProduceThingCD");
            // All timers share this object and survive scene loads, so production keeps running
            // across them.
            UnityEngine.GameObject.DontDestroyOnLoad(go);
            // One timer per map type; BigMapType.Max is 1, so only index 0 gets one.
            int length = (int)SceneThingManager.BigMapType.Max;
            for (int i = 0; i < length; i++)
            {
                var cd = go.AddComponent<CutDownHasData>();
                // The timer stores its map ordinal so the shared callback below knows which map to
                // fill.
                cd.data = i;
                cd.OnTimeEnd = (CutDown _cd) =>
                {
                    var _bmt = (SceneThingManager.BigMapType)(_cd as CutDownHasData).data;

                    var ret = SingerObject<SceneThingManager>.inst.ProduceNewThing(_bmt);

                    if (ret != null)
                    {
                        // Init keeps nothing of the produced result, so it goes straight back to
                        // the pool.
                        SingerObject<ObjectPoolManager>.inst.ReturnPool<SceneAndIndex>(ret);
                    }
                };
                produceCd[(SceneThingManager.BigMapType)i] = cd;
                // Needs the dictionary entry just added, since ResetProduceCD looks the timer up
                // by map.
                ResetProduceCD((SceneThingManager.BigMapType)i);
            }
        }
        else
        {
            produceCdRandom = new Dictionary<SceneThingManager.BigMapType, RandomCDComponent>();
            var go = new UnityEngine.GameObject("ProduceThingCD");
            UnityEngine.GameObject.DontDestroyOnLoad(go);
            int length = (int)SceneThingManager.BigMapType.Max;
            for (int i = 0; i < length; i++)
            {
                var cd = go.AddComponent<RandomCDComponent>();
                cd.IsCanUpdate = () => {
                    // Random timers pause during a guide or an upgrade.
                    return !CTProjectEntry.inst.IsGuiding && !IsUpgrading;
                };
                cd.data = i;
                // Interval bounds come from the FreeRoleTime1 and FreeRoleTime2 settings.
                cd.minShowCd = CTProjectEntry.gameSetting.FreeRoleTime1;
                cd.maxShowCd = CTProjectEntry.gameSetting.FreeRoleTime2;

                cd.DoExcute = (RandomCDComponent _cd) =>
                {
                    var _bmt = (SceneThingManager.BigMapType)_cd.data;
                    float rate = UnityEngine.Random.Range(0f, 1f);
                    SceneAndIndex ret;
                    var proRare = CTProjectEntry.gameSetting.proRareBox;
                    // Integer Random.Range excludes its max, so rate is 0 to 99 and rate < X is an
                    // X percent chance. The one roll is checked in order. A rare box comes first,
                    // if RareBox is unlocked, rate < proRare and rareSpace seconds have passed.
                    // Otherwise a higher-level thing comes if the map's top level is above 1 and
                    // rate < P_freeRoleInc1. Otherwise a normal thing is made. For example, with
                    // proRare 5 and P_freeRoleInc1 20, a roll of 3 gives a rare box when allowed
                    // and an upgrade otherwise.
                    rate = UnityEngine.Random.Range(0, 100);
                    //产稀有宝箱
                    if (IsUnlockFunction(LevelUnlockMananger.UnlockFunction.RareBox) && rate < proRare && rareCd + rareSpace < UtilsTime.GetNowSecond())
                    {
                        // rareIdOffset is the sentinel level that SceneThingManager places as a rare egg.
                        ret = SingerObject<SceneThingManager>.inst.ProduceNewThing(_bmt, SceneThingManager.rareIdOffset, false);
                        // The rare cooldown restarts only when a rare box was made.
                        rareCd = UtilsTime.GetNowSecond();
                    }
                    //产物品升级
                    else if (SingerObject<SceneThingManager>.inst.GetBigMapMaxLvl(_bmt) > 1 && rate < CTProjectEntry.gameSetting.P_freeRoleInc1)
                    {
                        // One level above the map's current produce level.
                        ret = SingerObject<SceneThingManager>.inst.ProduceNewThing(_bmt, SingerObject<SceneThingManager>.inst.GetProduceLvl(_bmt) + 1);
                    }
                    //产普通
                    else
                    {
                        ret = SingerObject<SceneThingManager>.inst.ProduceNewThing(_bmt);
                    }

                    if (ret != null)
                    {
                        SingerObject<ObjectPoolManager>.inst.ReturnPool<SceneAndIndex>(ret);
                    }
                };
                produceCdRandom[(SceneThingManager.BigMapType)i] = cd;
                ResetProduceCD((SceneThingManager.BigMapType)i);
            }
        }
    }
}
