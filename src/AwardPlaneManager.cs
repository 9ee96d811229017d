/*
 * Keeps a persisted count of free planes owed to the player and places them on the highest
 * unlocked map. AddPlane only raises the count; CreateToGame spends it and raises OnCreateToGame
 * for each thing placed, and Save writes the count back.
 */
using UnityEngine;
using System;

/// <summary>
/// 免费赠送仪器管理
/// </summary>
public class AwardPlaneManager : SingerObject<AwardPlaneManager>
{
    /// <summary>
    /// 生成事件
    /// </summary>
    public Action<SceneAndIndex> OnCreateToGame;

    private int count = 0;

    private string SAVE_KEY = Application.productName + "_awardPlaneCount";

    public void Init()
    {
        count = PlayerPrefs.GetInt(SAVE_KEY);
    }

    public void AddPlane(int _count)
    {
        count += _count;
    }
    /// <summary>
    /// 自动生成
    /// </summary>
    /// <returns></returns>
    public bool CreateToGame()
    {
        if (count > 0)
        {
            var bmt = SingerObject<SceneThingManager>.inst.GetUnlockMaxBigMap();
            var lvl = SingerObject<SceneThingManager>.inst.GetProduceLvl(bmt);
            // New things are made at the map's produce level plus box_IncLv from the game
            // settings.
            var newIndex = SingerObject<SceneThingManager>.inst.ProduceNewThing(bmt, lvl + CTProjectEntry.gameSetting.box_IncLv, true, true);
            if (newIndex != null)
            {
                UtilsEvent.Excute(OnCreateToGame, newIndex);
                count--;

                // Listeners have already run, so the object goes back to the pool. The method then
                // recurses until the count reaches zero or ProduceNewThing returns null, which
                // leaves the rest for a later call.
                SingerObject<ObjectPoolManager>.inst.ReturnPool(newIndex);
                CreateToGame();
            }
        }
        return false;
    }

    public void Save()
    {
        PlayerPrefs.SetInt(SAVE_KEY, count);
    }
}
