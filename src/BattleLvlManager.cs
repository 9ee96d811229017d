/*
 * Tracks which levels have been passed on each big map and builds per-level display data (level
 * number and boss icon name) from enemy groups keyed by level. Init loads one pass dictionary per
 * big map from cache and seeds every level with 0 when a map has nothing stored. RecordPassLvl
 * sets an entry to 1, and Save writes each map back under the same per-map key. maxLvl is the
 * highest level key seen and backs IsMaxLvl.
 */
using System;
using System.Collections.Generic;

public class BattleLvlManager : SingerObject<BattleLvlManager>
{
	public List<BattleLvlData> lvls;

	private int maxLvl;

	public List<Dictionary<int, int>> passStatus;

	private string PASS_LVL_SAVE_KEY = "PASS_MAX_LVL_SAVE_KEY";

	private string spPrevEnemy = "monster_";

	public void Init(Dictionary<int, List<BattleActor>> _actorsEmenyHasBossBattle)
	{
		lvls = new List<BattleLvlData>();
		passStatus = new List<Dictionary<int, int>>();
		for (int mapCount = (int)SceneThingManager.BigMapType.Max, i = 0; i < mapCount; i++)
		{
			// The key is the prefix plus the map index, so map 2 reads "PASS_MAX_LVL_SAVE_KEY2",
			// the same key Save writes.
			passStatus.Add(UtilsTableData.GetIntIntDatasFromCache(PASS_LVL_SAVE_KEY + i));
			if (passStatus[i].Count == 0)
			{
				UtilsCollections.DicDoSomething(_actorsEmenyHasBossBattle, delegate(int k, List<BattleActor> v)
				{
					passStatus[i][k] = 0;
				});
			}
		}
		UtilsCollections.DicDoSomething(_actorsEmenyHasBossBattle, delegate(int k, List<BattleActor> v)
		{
			BattleLvlData battleLvlData = new BattleLvlData();
			battleLvlData.lvl = k;
			BattleActor bossData = BattleWrap.inst.GetBossData(k);
			if (bossData != null)
			{
				// The icon name is the prefix plus the boss id, e.g. id 7 gives "monster_7";
				// levels with no boss use id 101.
				battleLvlData.icon = spPrevEnemy + bossData.id;
			}
			else
			{
				battleLvlData.icon = spPrevEnemy + 101;
			}
			// maxLvl is never reset, so calling Init again keeps the largest level seen so far.
			if (k > maxLvl)
			{
				maxLvl = k;
			}
			lvls.Add(battleLvlData);
		});
	}

	public bool IsPassLvl(BattleLvlData lvlData, int bmt)
	{
		if (lvlData == null)
		{
			return false;
		}
		return IsPassLvl(bmt, lvlData.lvl);
	}

	public bool IsMaxLvl(int lvl)
	{
		return lvl >= maxLvl;
	}

	public void RecordPassLvl(int bmt, int lvl)
	{
		// Map indexes beyond the loaded list are ignored, and the indexer adds lvl even if it was
		// never seeded.
		if (passStatus != null && passStatus.Count > bmt)
		{
			passStatus[bmt][lvl] = 1;
		}
	}

	private bool IsPassLvl(int bmt, int lvl)
	{
		// Levels that were never seeded or recorded count as not passed.
		if (passStatus == null || passStatus.Count <= bmt || !passStatus[bmt].ContainsKey(lvl))
		{
			return false;
		}
		return passStatus[bmt][lvl] == 1;
	}

	public void Save()
	{
		// Requires Init to have filled passStatus for every map index up to BigMapType.Max.
		for (int mapCount = (int)SceneThingManager.BigMapType.Max, i = 0; i < mapCount; i++)
		{
			UtilsTableData.SaveDatas(PASS_LVL_SAVE_KEY + i, passStatus[i]);
		}
	}
}
public class BattleLvlData
{
	public int lvl;

	public int enemyCount;

	public string icon;
}
