/*
 * Keeps the merge-board state for each big map and small scene: each scene is a list of ints where
 * 0 is an empty cell, a positive value is an item's level, and negative values encode unopened
 * eggs. Init must run before anything else. It reads settings, builds the grid-unlock table and
 * the skill managers, then loads the saved max levels, cooldown levels and scene lists. Producing,
 * opening, combining, upgrading and deleting items edit those lists in place and report through
 * the public delegate fields. Unlock checks derive how many cells a scene offers from the highest
 * level reached on its big map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reached as SingerObject&lt;SceneThingManager&gt;.inst, which GetSkillMoneyRate and
/// UnlockGridCtrl also use.
/// </summary>
public class SceneThingManager : SingerObject<SceneThingManager>
{
    public enum BigMapType
    {
        Earth = 0,
        Max = 1,
    }

    public enum SmallSceneType
    {
        One = 0,
        Max = 1,
    }

    /// <summary>
    /// Results of CombineThing: nothing changed, items swapped, merged in place, merged into the
    /// next scene's list, or no free cell there.
    /// </summary>
    public enum CombineType : int
    {
        None = 0,
        Swap = 1,
        Combine = 2,
        CombineToNextScene = 3,
        Full = 4,
    }

    public Action<BigMapType, SmallSceneType, int> OnDeleteThing;
    public Func<int, bool> CanCombineThingOtherCondition;
    public Action<BigMapType, SmallSceneType, int, bool> OnOpenEgg;
    public Action<BigMapType, int> OnCombineThing;
    /// <summary>
    /// The int is a signed change in occupied cells: +1 when an item is produced, -1 for a delete
    /// or in-place merge, -2 when a merge clears both cells.
    /// </summary>
    public Action<BigMapType, SmallSceneType, int> OnPosCountChange;
    public Action<BigMapType, SmallSceneType, int> OnOpenRareEgg;
    public Action<BigMapType, SmallSceneType, int> OnUpgradeThingLvl;
    public Action<BigMapType, int> OpenNewLvl;
    public Action<BigMapType, SmallSceneType, int> OnProduceNewThing;

    private const int SkillId_ProduceThing = 3;

    /// <summary>
    /// When true, the produce level follows the table row of the big map's max level; when false it
    /// comes from the produce skill.
    /// </summary>
    public bool ProduceLvlAutoUpgrade = true;

    public bool HasBattle = false;
    public bool CanOfflineGetNewThing = true;
    public int SmallSceneMaxCount = 16;
    public int SmallSceneLvlCount = 10;
    public int vipAddPLvl = 1;

    public UnlockGridCtrl unlockGridLvl;
    private UnlockNPCCtrl unlockNpcLvl;

    /// <summary>
    /// Cooldown seconds are MaxCD minus one LvlDecreaseCD per cooldown level, so level 2 gives 3
    /// seconds.
    /// </summary>
    private const float MaxCD = 5f;
    private const float LvlDecreaseCD = 1f;
    /// <summary>
    /// Indexed by (int)BigMapType and rebuilt from newThingCdLvls by initThingCd.
    /// </summary>
    public List<float> newThingCds;
    public List<int> newThingCdLvls;

    public List<int> produceNewThingLvls;

    /// <summary>
    /// Cell encoding: 0 empty, L an opened item of level L, -L an unopened egg, -L-buyIdOffset a
    /// bought egg, rareIdOffset a rare egg.
    /// </summary>
    public Dictionary<BigMapType, Dictionary<SmallSceneType, List<int>>> things;
    public int MaxLvl;            //最高等级
    /// <summary>
    /// Highest level reached per big map; a value of 0 or below (loaded maps are padded with -1)
    /// means locked, since IsUnlockBigMap requires more than 0.
    /// </summary>
    public List<int> maxThingLvls;

    public List<SkillManager> skillManagers;

    private const string SaveDataKey = "_SceneThing_";
    private const string SaveDataMaxThingLvlKey = "_MaxThingLvlKey";
    private const string SaveDataThingCDLvlKey = "_ThingCDLvl_";

    public Func<BigMapType, SmallSceneType, int, bool> IsInBattle;
    static Action<SkillManager, int> aid;

    /// <summary>
    /// A bought level 3 egg is stored as -1003, which keeps it apart from a normal level 3 egg
    /// (-3).
    /// </summary>
    private const int buyIdOffset = 1000;
    /// <summary>
    /// GetLvlScene of this value is negative, so no scene list exists for it and lookups by it
    /// return null.
    /// </summary>
    public const int rareIdOffset = -100000;

    public void Init()
    {
        // initConst must come first: AmendThings pads lists to SmallSceneMaxCount and the unlock
        // checks divide by SmallSceneLvlCount.
        initConst();
        initGridLvl();
        int bigMapTypeCount = (int)BigMapType.Max;
        skillManagers = new List<SkillManager>();
        produceNewThingLvls = new List<int>();
        while (skillManagers.Count < bigMapTypeCount)
        {
            SkillManager sm = new SkillManager();
            sm.Init(skillManagers.Count);
            skillManagers.Add(sm);
            if (sm.skills.ContainsKey(SkillId_ProduceThing))
            {
                // Produce level is the skill level plus one; an entry is added only for managers
                // whose skills contain SkillId_ProduceThing.
                int newThingLvl = sm.skills[SkillId_ProduceThing].curLvl + 1;
                produceNewThingLvls.Add(newThingLvl);
            }
        }

        maxThingLvls = UtilsTableData.GetIntListFromCache(Application.productName + SaveDataMaxThingLvlKey);
        // An empty save means no progress yet: the first big map starts unlocked at level 1 and
        // every other map is padded with -1, which is locked.
        if (maxThingLvls.Count == 0)
            maxThingLvls.Add(1);
        while (maxThingLvls.Count < bigMapTypeCount)
            maxThingLvls.Add(-1);
        initThingCd();
        things = new Dictionary<BigMapType, Dictionary<SmallSceneType, List<int>>>();
        for (int i = 0; i < bigMapTypeCount; i++)
        {
            BigMapType bmt = (BigMapType)i;
            things[bmt] = new Dictionary<SmallSceneType, List<int>>();
            for (int j = 0; j < (int)SmallSceneType.Max; j++)
            {
                SmallSceneType sst = (SmallSceneType)j;
                things[bmt][sst] = UtilsTableData.GetIntListFromCache(getSaveKey(bmt, sst));
                // Turns eggs left unopened in the saved data into opened items and pads the list
                // to full length.
                AmendThings(things[bmt][sst]);
            }
        }
    }

    /// <summary>
    /// Number of usable cells in a scene. A locked scene gets MinCount. A scene below the one
    /// holding the max level gets MaxCount. A scene above it gets MinCount, plus the VIP extra
    /// cells for players who have ever been VIP. VIP with VipUnlockType.All gets the whole scene.
    /// </summary>
    public int GetUnlockGridCount(BigMapType bmt, SmallSceneType sst)
    {
        if (!IsUnlockScene(bmt, sst))
            return unlockGridLvl.MinCount;
        if (SingerObject<PlayerInfo>.inst.IsVipEver && UnlockGridCtrl.vipUnlockType == UnlockGridCtrl.VipUnlockType.All)
            return SmallSceneMaxCount;
        int bigMapLvl = GetBigMapMaxLvl(bmt);
        int maxLvlSceneType = (int)GetLvlScene(bigMapLvl);
        int selfSceneType = (int)sst;
        //满场景
        if (maxLvlSceneType > selfSceneType)
            return unlockGridLvl.MaxCount;
        //距离自己为空
        if (maxLvlSceneType < selfSceneType)
            return SingerObject<PlayerInfo>.inst.IsVipEver ? unlockGridLvl.MinCount + (int)UnlockGridCtrl.vipUnlockType : unlockGridLvl.MinCount;

        //还在当前现场
        bigMapLvl = LvlToSceneLvl(bigMapLvl);
        // For the scene holding the max level, the level is made scene-relative: with 10 levels
        // per scene and max level 14, scene 1 looks up level 4. MinCount is the floor and VIP adds
        // (int)vipUnlockType cells.
        int gridCount = Mathf.Max(unlockGridLvl.GetUnlockCount(bigMapLvl), unlockGridLvl.MinCount);
        if (SingerObject<PlayerInfo>.inst.IsVipEver)
            gridCount += (int)UnlockGridCtrl.vipUnlockType;
        return gridCount;
    }

    /// <summary>
    /// Same case split as GetUnlockGridCount. In the current scene the VIP extra cells take the
    /// lowest indices, so the index is shifted down before the table check: with VipUnlockType.One,
    /// index 4 is tested as 3.
    /// </summary>
    public bool IsUnlockGrid(int gridIndex, BigMapType bmt, SmallSceneType sst)
    {
        if (!IsUnlockScene(bmt, sst))
            return false;
        if (SingerObject<PlayerInfo>.inst.IsVipEver && UnlockGridCtrl.vipUnlockType == UnlockGridCtrl.VipUnlockType.All)
            return true;
        int bigMapLvl = GetBigMapMaxLvl(bmt);
        int maxLvlSceneType = (int)GetLvlScene(bigMapLvl);
        int selfSceneType = (int)sst;
        //满场景
        if (maxLvlSceneType > selfSceneType)
            return true;
        //距离自己为空
        if (maxLvlSceneType < selfSceneType)
            return false;
        //还在当前现场
        if (SingerObject<PlayerInfo>.inst.IsVipEver)
            gridIndex -= (int)UnlockGridCtrl.vipUnlockType;
        bigMapLvl = LvlToSceneLvl(bigMapLvl);
        return unlockGridLvl.IsUnlock(bigMapLvl, gridIndex);
    }

    /// <summary>
    /// Returns an index into the sorted unlock thresholds: the last one for a scene already passed,
    /// 0 for a scene not yet reached.
    /// </summary>
    public int GetGridUnlockLvl(BigMapType bmt, SmallSceneType sst)
    {
        int bigMapLvl = GetBigMapMaxLvl(bmt);
        int maxLvlSceneType = (int)GetLvlScene(bigMapLvl);
        int selfSceneType = (int)sst;
        //满场景
        if (maxLvlSceneType > selfSceneType)
            return unlockGridLvl.MaxLvlIndex;
        //距离自己为空
        if (maxLvlSceneType < selfSceneType)
            return 0;
        //还在当前现场
        bigMapLvl = LvlToSceneLvl(bigMapLvl);
        return unlockGridLvl.GetUnlockLvlIndex(bigMapLvl);
    }

    /// <summary>
    /// With 10 levels per scene: 13 gives 3, 10 gives 10 and 20 gives 10, because the top level of
    /// a block still belongs to that block.
    /// </summary>
    public int LvlToSceneLvl(int lvl)
    {
        int sceneIndex = (int)GetLvlScene(lvl);
        return lvl - SmallSceneLvlCount * sceneIndex;
    }

    public bool IsUnlockBigMap(BigMapType bmt)
    {
        return maxThingLvls[(int)bmt] > 0;
    }

    public bool IsUnlockScene(BigMapType bmt, SmallSceneType sst)
    {
        if (IsUnlockBigMap(bmt))
        {
            int bigMapLvl = GetBigMapMaxLvl(bmt);
            int maxLvlSceneType = (int)GetLvlScene(bigMapLvl);
            if ((int)sst <= maxLvlSceneType)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Returns the first locked big map, or Earth when every map is unlocked.
    /// </summary>
    public BigMapType GetUnlockMaxBigMap()
    {
        int count = (int)BigMapType.Max;
        for (int i = 0; i < count; i++)
        {
            if (!IsUnlockBigMap((BigMapType)i))
                return (BigMapType)i;
        }
        return BigMapType.Earth;
    }

    /// <summary>
    /// Only a locked map (level 0 or below) is raised to 1; an unlocked map keeps its level.
    /// </summary>
    public void UnlockBigMap(BigMapType bmt)
    {
        if (GetBigMapMaxLvl(bmt) <= 0)
            maxThingLvls[(int)bmt] = 1;
    }

    private void initGridLvl()
    {
        unlockGridLvl = new UnlockGridCtrl();
        unlockGridLvl.Init();
    }

    #region 生成新物品

    public float GetNewThingCD(BigMapType bmt)
    {
        return newThingCds[(int)bmt];
    }

    public float GetNewThingCD(int lvl)
    {
        return MaxCD - lvl * LvlDecreaseCD;
    }

    /// <summary>
    /// Indices of cells whose value equals lvl, skipping filterIndex (the default -1 skips none); a
    /// missing scene yields an empty list.
    /// </summary>
    public List<int> GetLvlThing(BigMapType bmt, SmallSceneType sst, int lvl, int filterIndex = -1)
    {
        var lvlThing = new List<int>();
        var ts = GetThingsByType(bmt, sst);
        if (ts == null)
            return lvlThing;
        for (int i = 0; i < ts.Count; i++)
        {
            if (i == filterIndex)
                continue;
            if (ts[i] == lvl)
                lvlThing.Add(i);
        }
        return lvlThing;
    }

    /// <summary>
    /// Only a non-empty cell whose value differs from upLvl is rewritten, and only then is the
    /// event raised.
    /// </summary>
    public void UpgradeThingLvl(BigMapType bmt, SmallSceneType sst, int ind, int upLvl)
    {
        List<int> ts = GetThingsByType(bmt, sst);
        if (ts == null)
            return;
        int lvl = ts.GetByIndex(ind);
        if (lvl != 0 && lvl != upLvl)
        {
            ts[ind] = upLvl;
            UtilsEvent.Excute(OnUpgradeThingLvl, bmt, sst, ind);
        }
    }

    /// <summary>
    /// The list is saved before initThingCd, which rereads newThingCdLvls from that same key and
    /// recomputes every cooldown.
    /// </summary>
    public void UpgradeProduceCd(BigMapType bmt)
    {
        newThingCdLvls[(int)bmt]++;
        UtilsTableData.SaveDatas(Application.productName + SaveDataThingCDLvlKey, newThingCdLvls);
        initThingCd();
    }
    public int GetBigMapMaxLvl(BigMapType bmt)
    {
        return maxThingLvls[(int)bmt];
    }

    /// <summary>
    /// Top level of a scene: with 10 levels per scene, scene 0 tops out at 10 and scene 1 at 20.
    /// </summary>
    public int GetSmallSceneMaxLvl(BigMapType bmt, SmallSceneType sst)
    {
        return ((int)sst + 1) * SmallSceneLvlCount;
    }

    public int GetProduceLvl(BigMapType bmt)
    {
        if (ProduceLvlAutoUpgrade)
        {
            var data = SingerObject<CombineThingDataManager>.inst.GetThingData(GetBigMapMaxLvl(bmt));
            // No table row for the current max level falls back to base level 1; VIP adds
            // vipAddPLvl in every branch.
            if (data == null)
                return SingerObject<PlayerInfo>.inst.IsVip ? 1 + vipAddPLvl : 1;
            return SingerObject<PlayerInfo>.inst.IsVip ? data.tableData.new_thing_lvl + vipAddPLvl : data.tableData.new_thing_lvl;
        }
        else
            return SingerObject<PlayerInfo>.inst.IsVip ? produceNewThingLvls[(int)bmt] + vipAddPLvl : produceNewThingLvls[(int)bmt];
    }

    /// <summary>
    /// Clears a non-empty cell and reports it; an empty cell is left alone with no events.
    /// </summary>
    public void DeleteThing(BigMapType bmt, SmallSceneType sst, int index)
    {
        List<int> ts = GetThingsByType(bmt, sst);
        if (ts == null)
            return;
        int lvl = ts.GetByIndex(index);
        if (lvl != 0)
        {
            ts[index] = 0;
            UtilsEvent.Excute(OnDeleteThing, bmt, sst, index);
            UtilsEvent.Excute(OnPosCountChange, bmt, sst, -1);
        }
    }

    /// <summary>
    /// True when the scene that lvl belongs to has an empty cell among its unlocked cells.
    /// </summary>
    public bool CanProduceNewThing(BigMapType bmt, int lvl)
    {
        if (!IsUnlockBigMap(bmt))
            return false;
        var sst = GetLvlScene(lvl);
        var ts = GetThingsByType(bmt, sst);
        if (ts == null)
            return false;
        int maxCount = GetUnlockGridCount(bmt, sst);

        for (int i = 0; i < maxCount; i++)
        {
            if (ts[i] == 0)
                return true;
        }
        return false;
    }

    public SceneAndIndex ProduceNewThing(BigMapType bmt, bool isEgg = true, bool isBuy = false)
    {
        return ProduceNewThing(bmt, GetProduceLvl(bmt), isEgg, isBuy);
    }

    /// <summary>
    /// Fills the first empty unlocked cell in the scene chosen by lvl and returns a pooled
    /// SceneAndIndex. Returns null when the map is locked, the scene is missing, or no cell is
    /// free.
    /// </summary>
    public SceneAndIndex ProduceNewThing(BigMapType bmt, int lvl, bool isEgg = true, bool isBuy = false, bool isCombine = false)
    {
        if (!IsUnlockBigMap(bmt))
            return null;
        var sst = GetLvlScene(lvl);
        var ts = GetThingsByType(bmt, sst);
        if (ts == null)
        {
            // Only the rare marker may miss its scene; it is then placed in the scene of the
            // current produce level.
            if (lvl != rareIdOffset)
                return null;
            sst = GetLvlScene(GetProduceLvl(bmt));
            ts = GetThingsByType(bmt, sst);
        }
        int maxCount = GetUnlockGridCount(bmt, sst);

        for (int i = 0; i < maxCount; i++)
        {
            if (ts[i] == 0)
            {
                // An egg of level 3 is stored as -3, or as -1003 when bought. With isEgg false the
                // value is stored as is, which is the only way rareIdOffset itself lands in a
                // cell.
                if (isEgg)
                {
                    ts[i] = -lvl;
                    if (isBuy)
                        ts[i] = ts[i] - buyIdOffset;
                }
                else
                {
                    ts[i] = lvl;
                }

                UtilsEvent.Excute(OnPosCountChange, bmt, sst, 1);
                // The cell object comes from the pool; CombineThing hands it back with ReturnPool
                // once it has read the result.
                var cell = SingerObject<ObjectPoolManager>.inst.GetFromPool<SceneAndIndex>();
                cell.sceneType = sst;
                cell.index = i;
                UtilsEvent.Excute(OnProduceNewThing, bmt, cell.sceneType, cell.index);
                // Merges pass isCombine, so their results don't raise the GetNewThing event.
                if (!isCombine)
                    SingerObject<EventDispatcher>.inst.DispatchEvent("GetNewThing", lvl);
                return cell;
            }
        }
        return null;
    }
    #endregion

    #region TouZi
    /// <summary>
    /// Works in integer percent: base 100 plus the skill bonus plus VIP, then buff multipliers. A
    /// 20 bonus with the Double and Three buffs gives 120*2*3 = 720, returned as 7.2.
    /// </summary>
    public float GetMoneyRate(BigMapType bmt, bool addBuff = true)
    {
        int rate = GetSkillMoneyRate(bmt);
        // 添加VIP增益
        if (SingerObject<PlayerInfo>.inst.IsVip)
            rate += TableVipList.inst.list[0].value;

        if (addBuff)
        {
            // 添加Buff速度增益
            if (SingerObject<BuffManager>.inst.HasBuff(BuffManager.BuffType.Double))
                rate *= 2;
            if (SingerObject<BuffManager>.inst.HasBuff(BuffManager.BuffType.Five))
                rate *= 5;
            if (SingerObject<BuffManager>.inst.HasBuff(BuffManager.BuffType.Three))
                rate *= 3;
        }
        return rate / 100f;
    }

    /// <summary>
    /// The same buff multipliers starting from 1, so all three buffs give 30.
    /// </summary>
    public int GetBuffRate()
    {
        int rate = 1;
        if (SingerObject<BuffManager>.inst.HasBuff(BuffManager.BuffType.Double))
            rate *= 2;
        if (SingerObject<BuffManager>.inst.HasBuff(BuffManager.BuffType.Five))
            rate *= 5;
        if (SingerObject<BuffManager>.inst.HasBuff(BuffManager.BuffType.Three))
            rate *= 3;
        return rate;
    }

    /// <summary>
    /// Offline rate uses the second VIP table entry and applies no buffs.
    /// </summary>
    public float GetMoneyRateOffLine(BigMapType bmt)
    {
        int rate = GetSkillMoneyRate(bmt, true);
        // 添加VIP增益
        if (SingerObject<PlayerInfo>.inst.IsVip)
            rate += TableVipList.inst.list[1].value;
        return rate / 100f;
    }

    // 获取采矿速度
    private int GetSkillMoneyRate(BigMapType bmt, bool hasAtkSpeed = false)
    {
        // 100 is the base percent the skill bonus is added to.
        return 100 + SingerObject<SceneThingManager>.inst.skillManagers[(int)bmt].GetSkillAddValue(SkillManager.SkillType.EarningRate);
    }
    #endregion

    #region 开蛋
    /// <summary>
    /// Returns true only when a normal or bought egg is opened. A rare egg just raises
    /// OnOpenRareEgg, leaving the cell unchanged for OpenRareEgg to settle.
    /// </summary>
    public bool OpenEgg(BigMapType bmt, SmallSceneType sst, int ind, bool isClick)
    {
        var ts = GetThingsByType(bmt, sst);
        int lvl = ts.GetByIndex(ind);
        // Checked before lvl < 0 because the rare marker is also below -buyIdOffset and would
        // otherwise be decoded as a bought egg.
        if (lvl == rareIdOffset)
        {
            UtilsEvent.Excute(OnOpenRareEgg, bmt, sst, ind);
        }
        else if (lvl < 0)
        {
            ts[ind] = -lvl;
            // A bought egg -1003 first becomes 1003, then 3; bought eggs always report isClick
            // false.
            if (lvl < -buyIdOffset)
            {
                isClick = false;
                ts[ind] = ts[ind] - buyIdOffset;
            }
            UtilsEvent.Excute(OnOpenEgg, bmt, sst, ind, isClick);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Settles a rare egg: the cell is emptied, or replaced by an opened item of the rare egg
    /// level.
    /// </summary>
    public void OpenRareEgg(BigMapType bmt, SmallSceneType sst, int ind, bool delete)
    {
        var ts = GetThingsByType(bmt, sst);
        if (ts != null)
            ts[ind] = delete ? 0 : GetRareEggId(bmt);
        UtilsEvent.Excute(OnOpenEgg, bmt, sst, ind, false);
    }
    #endregion

    #region 增加等级 玩家手动点击
    public bool CanCombineThing(BigMapType bmt, SmallSceneType sst, int index, int otherIndex)
    {
        var ts = GetThingsByType(bmt, sst);       
        if (ts == null)
            return false;
        // The first cell must hold an opened item; empty cells and eggs can't start a merge.
        if (ts[index] <= 0)
            return false;
        // Comparing with otherIndex assumes both indices are inside the list. Equal positive
        // levels below MaxLvl can merge unless the extra condition rejects the merged level, as
        // CombineThing checks it.
        if (ts[index] == ts[otherIndex])
        {
            if (ts[index] >= MaxLvl)
                return false;
            if (CanCombineThingOtherCondition != null && !CanCombineThingOtherCondition(ts[index] + 1))
                return false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Merges two equal opened items, or swaps two cells when canSwap is set. Returns None when the
    /// indices are equal, the scene is missing, the first cell isn't an opened item, or the second
    /// holds an egg.
    /// </summary>
    public CombineType CombineThing(BigMapType bmt, SmallSceneType sst, int index, int otherIndex, bool canSwap = true)
    {
        if (index == otherIndex)
            return CombineType.None;

        var ts = GetThingsByType(bmt, sst);
        if (ts == null)
            return CombineType.None;
        // The target may be empty, so dragging onto an empty cell falls through to the swap and
        // moves the item there.
        if (ts[index] <= 0 || ts[otherIndex] < 0)
            return CombineType.None;
        if (ts[index] == ts[otherIndex])
        {
            // A pair already at MaxLvl, or one the extra condition rejects, is reported as Swap;
            // swapping equal values leaves the list unchanged.
            if (ts[index] >= MaxLvl)
                return CombineType.Swap;
            int newLvl = ts[index] + 1;
            if (CanCombineThingOtherCondition != null && !CanCombineThingOtherCondition(newLvl))
                return CombineType.Swap;
            bool isInSame = IsInSameSceneType(sst, newLvl);
            // Same scene: the source cell empties and the target goes up one level, so two 4s
            // become one 5 at otherIndex.
            if (isInSame)
            {
                ts[index] = 0;
                ts[otherIndex]++;
                UtilsEvent.Excute(OnPosCountChange, bmt, sst, -1);
            }
            else
            {
                // The merged level belongs to another scene, so ProduceNewThing places it there as
                // an opened item without the GetNewThing event. Both source cells are cleared only
                // after that succeeds; otherwise Full is returned and nothing changes.
                var cell = ProduceNewThing(bmt, newLvl, false, true);
                if (cell != null)
                {
                    ts[index] = 0;
                    ts[otherIndex] = 0;
                    UtilsEvent.Excute(OnPosCountChange, bmt, sst, -2);
                    UtilsEvent.Excute(OnPosCountChange, bmt, sst + 1, 1);
                    SingerObject<ObjectPoolManager>.inst.ReturnPool(cell);
                }
                else
                    return CombineType.Full;
            }
            // Raises the big map's max level if this merge beats it, which can unlock further
            // cells and scenes.
            ChangeMaxLvl(bmt, newLvl);
            UtilsEvent.Excute(OnCombineThing, bmt, newLvl);
            return isInSame ? CombineType.Combine : CombineType.CombineToNextScene;
        }
        else if (canSwap)
        {
            int curLvl = ts[index];
            ts[index] = ts[otherIndex];
            ts[otherIndex] = curLvl;

            return CombineType.Swap;
        }
        return CombineType.None;
    }

    #endregion

    // 获取某大场景下所有物品的等级
    public Dictionary<SmallSceneType, List<int>> GetThingsByType(BigMapType bmt)
    {
        return things[bmt];
    }

    // 获取某个场景下所有物品的等级
    public List<int> GetThingsByType(BigMapType bmt, SmallSceneType sst)
    {
        // A missing map or scene key is logged and turned into null, which callers check.
        try
        {
            return things[bmt][sst];
        }
        catch (Exception)
        {
            Debug.LogError(bmt + ":" + sst);
            return null;
        }
    }

    public bool IsInSameSceneType(SmallSceneType sst, int lvl)
    {
        return GetLvlScene(lvl) == sst;
    }


    /// <summary>
    /// A missing scene counts as full; otherwise it is full only when none of its unlocked cells is
    /// empty.
    /// </summary>
    public bool IsFull(BigMapType bmt, SmallSceneType sst)
    {
        var ts = GetThingsByType(bmt, sst);
        if (ts == null)
            return true;
        int maxCount = GetUnlockGridCount(bmt, sst);
        for (int i = 0; i < maxCount; i++)
        {
            if (ts[i] == 0)
                return false;
        }
        return true;
    }

    // 通过物品等级确定所属场景
    public SmallSceneType GetLvlScene(int lvl)
    {
        // With 10 levels per scene, levels 1 to 10 map to scene 0 and 11 to 20 to scene 1. Level 0
        // also maps to 0 because integer division truncates toward zero, and the rare marker maps
        // to a negative scene.
        return (SmallSceneType)((lvl - 1) / SmallSceneLvlCount);
    }

    private string getSaveKey(BigMapType bmt, SmallSceneType sst)
    {
        // Each scene list has its own key, built from the product name, SaveDataKey and the
        // numeric map and scene values.
        return Application.productName + SaveDataKey + (int)bmt + "_" + (int)sst;
    }

    /// <summary>
    /// Run on loaded data: every normal or bought egg is opened into its level as OpenEgg would,
    /// rare markers are kept, and the list is padded with empty cells to SmallSceneMaxCount.
    /// </summary>
    private void AmendThings(List<int> ts)
    {
        if (ts == null)
            ts = new List<int>();

        ts.ListDoSomething((t, ind) =>
        {
            if (t == rareIdOffset)
            {

            }
            else if (t < -buyIdOffset)
                ts[ind] = -t - buyIdOffset;
            else if (t < 0)
                ts[ind] = -t;
        });
        while (ts.Count < SmallSceneMaxCount)
            ts.Add(0);
    }

    /// <summary>
    /// Missing cooldown levels default to 0, the full MaxCD, and one cooldown is computed per level
    /// entry.
    /// </summary>
    private void initThingCd()
    {
        newThingCdLvls = UtilsTableData.GetIntListFromCache(Application.productName + SaveDataThingCDLvlKey);
        newThingCds = new List<float>();
        int count = (int)BigMapType.Max;
        while (newThingCdLvls.Count < count)
            newThingCdLvls.Add(0);
        newThingCdLvls.ListDoSomething((lvl, ind) =>
        {
            newThingCds.Add(GetNewThingCD(lvl));
        });
    }

    /// <summary>
    /// Only a new record updates maxThingLvls and raises OpenNewLvl.
    /// </summary>
    private void ChangeMaxLvl(BigMapType bmt, int lvl)
    {
        if (GetBigMapMaxLvl(bmt) < lvl)
        {
            maxThingLvls[(int)bmt] = lvl;
            UtilsEvent.Excute(OpenNewLvl, bmt, lvl);
        }
    }

    private void initConst()
    {
        var gameSetting = CTProjectEntry.gameSetting;
        SmallSceneMaxCount = gameSetting.SmallSceneMaxCount;
        SmallSceneLvlCount = gameSetting.SmallSceneClassCount;
        // MaxLvl equals the levels per scene, so a merge result never exceeds SmallSceneLvlCount.
        MaxLvl = SmallSceneLvlCount;
    }

    public int GetRareEggId(BigMapType bmt)
    {
        // Rare egg level is the map's max level shifted by rareBoxLv, at least 1: max 7 with
        // rareBoxLv -2 gives 5.
        int curLvl = GetBigMapMaxLvl(bmt) + CTProjectEntry.gameSetting.rareBoxLv;
        if (curLvl <= 0) return 1;
        return curLvl;
    }
    #region 数据保存

    /// <summary>
    /// Returns before Init has built the lists; otherwise saves each skill manager, the max levels,
    /// the cooldown levels and every scene list under the keys Init reads.
    /// </summary>
    public void Save()
    {
        if (things == null)
            return;
        skillManagers.ListDoSomething((sm, ind) =>
        {
            if (sm != null)
                sm.Save();
        });

        UtilsTableData.SaveDatas(Application.productName + SaveDataMaxThingLvlKey, maxThingLvls);
        UtilsTableData.SaveDatas(Application.productName + SaveDataThingCDLvlKey, newThingCdLvls);
        for (int i = 0; i < (int)BigMapType.Max; i++)
        {
            BigMapType bmt = (BigMapType)i;
            for (int j = 0; j < (int)SmallSceneType.Max; j++)
            {
                SmallSceneType sst = (SmallSceneType)j;
                UtilsTableData.SaveDatas(getSaveKey(bmt, sst), things[bmt][sst]);
            }
        }
    }
    #endregion

}

/// <summary>
/// Pooled result of ProduceNewThing: the scene that received the item and its cell index.
/// </summary>
public class SceneAndIndex
{
    public SceneThingManager.SmallSceneType sceneType;
    public int index;
}

/// <summary>
/// Maps level thresholds from TableUnlockGridList to unlocked cell counts: reaching a threshold
/// level unlocks that many cells, held until the next threshold.
/// </summary>
public class UnlockGridCtrl
{
    public enum VipUnlockType : int
    {
        All = 0,
        One = 1,
        Two = 2,
    }
    /// <summary>
    /// Shared by all instances. Its int value is the number of extra cells VIP players get, while
    /// All means the whole scene.
    /// </summary>
    public static VipUnlockType vipUnlockType = VipUnlockType.All;
    private Dictionary<int, int> unlocks;
    private List<int> lvls;

    public int MaxCount;
    public int MinCount;
    public int MaxLvlIndex;

    /// <summary>
    /// Thresholds are sorted ascending. A repeated level keeps the last count but appears twice in
    /// lvls. An empty table makes the index lookups below fail.
    /// </summary>
    public void Init()
    {
        unlocks = new Dictionary<int, int>();
        lvls = new List<int>();
        var tableList = TableUnlockGridList.inst.list;

        tableList.ListDoSomething((unit, ind) =>
        {
            unlocks[unit.lvl] = unit.count;
            lvls.Add(unit.lvl);
        });
        lvls.Sort();
        MaxLvlIndex = lvls.Count - 1;
        MaxCount = unlocks[lvls[lvls.Count - 1]];
        MinCount = unlocks[lvls[0]];
    }

    /// <summary>
    /// With thresholds {1: 4, 3: 8}, level 2 stops at threshold 3 and uses the count of 1, so
    /// indices 0 to 3 are unlocked. Level 3 or above unlocks every index.
    /// </summary>
    public bool IsUnlock(int lvl, int gridIndex)
    {
        if (lvl < lvls[0])
            return false;
        for (int i = 0; i < lvls.Count; i++)
        {
            if (lvl < lvls[i])
                return unlocks[lvls[i - 1]] > gridIndex;
        }
        return true;
    }

    /// <summary>
    /// Index of the highest threshold not above lvl, or 0 below the first.
    /// </summary>
    public int GetUnlockLvlIndex(int lvl)
    {
        if (lvl < lvls[0])
            return 0;
        for (int i = 0; i < lvls.Count; i++)
        {
            if (lvl < lvls[i])
                return i - 1;
        }
        return lvls.Count - 1;
    }

    /// <summary>
    /// Count at the highest threshold not above lvl, or 0 below the first threshold.
    /// </summary>
    public int GetUnlockCount(int lvl)
    {
        if (lvl < lvls[0])
            return 0;
        for (int i = 0; i < lvls.Count; i++)
        {
            if (lvl < lvls[i])
                return unlocks[lvls[i - 1]];
        }
        return unlocks[lvls[lvls.Count - 1]];
    }

    /// <summary>
    /// Cells shown for a threshold index, with VIP adjustments: the whole scene under All,
    /// otherwise the table count plus the extra cells.
    /// </summary>
    public int GetUnlockCountByGridLvlIndex(int gridLvl)
    {
        if (vipUnlockType == VipUnlockType.All)
            return SingerObject<PlayerInfo>.inst.IsVipEver ? SingerObject<SceneThingManager>.inst.SmallSceneMaxCount : unlocks[lvls[gridLvl]];
        else
            return SingerObject<PlayerInfo>.inst.IsVipEver ? unlocks[lvls[gridLvl]] + (int)vipUnlockType : unlocks[lvls[gridLvl]];
    }

    /// <summary>
    /// Cells added at a threshold: with {1: 4, 3: 8}, index 1 adds 4.
    /// </summary>
    public int GetNewUnlockCountByGridLvlIndex(int gridLvl)
    {
        if (gridLvl > 0)
            return unlocks[lvls[gridLvl]] - unlocks[lvls[gridLvl - 1]];
        else
            return unlocks[lvls[gridLvl]];
    }

    public bool HasNewUnlock(int lvl)
    {
        return unlocks != null && unlocks.ContainsKey(lvl);
    }

    /// <summary>
    /// Indices that become usable exactly at a threshold level: with {1: 4, 3: 8}, level 3 yields 4
    /// to 7. A level that isn't a threshold yields an empty list.
    /// </summary>
    public List<int> GetNewUnlockGridIndexs(int lvl)
    {
        List<int> list = new List<int>();
        if (HasNewUnlock(lvl))
        {
            int index = lvls.IndexOf(lvl);

            if (index == 0)
                GetNums(list, 0, unlocks[lvl]);
            else
                GetNums(list, unlocks[lvls[index - 1]], unlocks[lvl]);
        }
        return list;
    }

    private void GetNums(List<int> list, int start, int end)
    {
        for (int i = start; i < end; i++)
        {
            list.Add(i);
        }
    }
}

/// <summary>
/// Same threshold scheme as UnlockGridCtrl, read from TableUnlockNpcList and counting NPCs instead
/// of cells.
/// </summary>
public class UnlockNPCCtrl
{
    private Dictionary<int, int> unlocks;
    private List<int> lvls;
    
    public void Init()
    {
        unlocks = new Dictionary<int, int>();
        lvls = new List<int>();
        var tableList = TableUnlockNpcList.inst.list;

        tableList.ListDoSomething((unit, ind) =>
        {
            unlocks[unit.lvl] = unit.count;
            lvls.Add(unit.lvl);
        });
        lvls.Sort();
    }

    public bool IsUnlock(int lvl, int npcIndex)
    {
        if (lvl < lvls[0])
            return false;
        for (int i = 0; i < lvls.Count; i++)
        {
            if (lvl < lvls[i])
                return unlocks[lvls[i - 1]] > npcIndex;
        }
        return true;
    }

    public int GetUnlockCount(int lvl)
    {
        if (lvl < lvls[0])
            return 0;
        for (int i = 0; i < lvls.Count; i++)
        {
            if (lvl < lvls[i])
                return unlocks[lvls[i - 1]];
        }
        return unlocks[lvls[lvls.Count - 1]];
    }

    public bool HasNewUnlock(int lvl)
    {
        return unlocks != null && unlocks.ContainsKey(lvl);
    }

    /// <summary>
    /// NPC indices that become usable exactly at a threshold level, from the previous count up to
    /// this one.
    /// </summary>
    public List<int> GetNewUnlockNPCIndexs(int lvl)
    {
        List<int> list = new List<int>();
        if (HasNewUnlock(lvl))
        {
            int index = lvls.IndexOf(lvl);

            if (index == 0)
                GetNums(list, 0, unlocks[lvl]);
            else
                GetNums(list, unlocks[lvls[index - 1]], unlocks[lvl]);
        }
        return list;
    }

    private void GetNums(List<int> list, int start, int end)
    {
        for (int i = start; i < end; i++)
        {
            list.Add(i);
        }
    }
}
