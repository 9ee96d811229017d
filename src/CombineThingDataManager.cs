/*
 * Builds per-level income, price and display data from the thing table. Init creates one
 * CombineThingData per table row, keyed by the row id, and stores each per-second income again in
 * moneyUnit. The attack and speed values are scaled against the display maxima in the game
 * settings. GetThingData and GetMoneyUnit read the results, so Init must run before either.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡物品数据容器
/// </summary>
public class CombineThingData
{
    /// <summary>
    /// 表音数据
    /// </summary>
    public TableThing tableData;

    /// <summary>
    /// 秒钟产出货币
    /// </summary>
    public string moneyPerSec;

    /// <summary>
    /// 购买金额
    /// </summary>
    public string moneyBuyStart;

    /// <summary>
    /// 攻击速率
    /// </summary>
    public float atkSpeedRate;
    
    /// <summary>
    /// 攻击力比例
    /// </summary>
    public float atkRate;
}

/// <summary>
/// 战斗物体数据容器
/// </summary>
public class CombineThingDataManager : SingerObject<CombineThingDataManager>
{
    /// <summary>
    /// 物体的信息
    /// </summary>
    public Dictionary<int, CombineThingData> thingData;

    /// <summary>
    /// 钱的保存容器 购买的时候使用计算
    /// </summary>
    private Dictionary<int, string> moneyUnit;

    public void Init()
    {
        thingData = new Dictionary<int, CombineThingData>();
        moneyUnit = new Dictionary<int, string>();
        List<TableThing> originThingData = TableThingList.inst.list;
        float maxAtk = CTProjectEntry.gameSetting.displayMaxRoleAtk;
        float maxSpeed = CTProjectEntry.gameSetting.displayMinRoleCd;
        UtilsCollections.ListDoSomething(originThingData, (t,ind) => {
            // Income grows geometrically from level 1: income_lv1 × incIncome^(id - 1). With
            // incIncome 2, id 3 earns four times the level-1 income.
            string tempMoneyPerSec = SLongNumberCalculator.multiply(CTProjectEntry.gameSetting.income_lv1, Mathf.Pow(CTProjectEntry.gameSetting.incIncome, t.id - 1));           
            thingData[t.id] = new CombineThingData() {
                tableData = t,
                moneyPerSec = tempMoneyPerSec,
                atkRate = t.display_Atk/maxAtk,
                atkSpeedRate = t.display_Speed/maxSpeed
            };
            moneyUnit[t.id] = tempMoneyPerSec;
            // Level 1 uses expendCoins_lv1 as its price. From level 2 the price starts at
            // expendCoins_lv2 and is multiplied by lv_IncCoins for each further level; id 4 pays
            // expendCoins_lv2 × lv_IncCoins².
            if (t.id==1)
            {
                thingData[t.id].moneyBuyStart = CTProjectEntry.gameSetting.expendCoins_lv1;
            }
            else
            {
                thingData[t.id].moneyBuyStart = SLongNumberCalculator.multiply(CTProjectEntry.gameSetting.expendCoins_lv2, Mathf.Pow(CTProjectEntry.gameSetting.lv_IncCoins, t.id - 2));
            }
        });
    }

    public CombineThingData GetThingData(int id)
    {
        return thingData.GetByKey(id);
    }

    public Dictionary<int, string> GetMoneyUnit()
    {
        return moneyUnit;
    }
}
