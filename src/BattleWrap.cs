/*
 * Builds battle data from tables and connects the battle classes to the rest of the game. Init
 * runs once: it makes a player template per combine-thing entry and groups boss table rows by
 * level, taking each level's last row as the boss and the rest as wave enemies, or builds a flat
 * enemy list when boss battles are off. It then initializes BattleLvlManager and BattleManager and
 * installs the callbacks that SceneThingManager, BattleManager and AtkSpeedManager query.
 * SetComponent needs the curBattle that BattleManager.Init creates.
 */
using System.Collections.Generic;

public class BattleWrap : SingerObject<BattleWrap>
{
	public Dictionary<int, List<BattleActor>> actorsEmenyHasBossBattle;

	public Dictionary<int, BattleActor> actorsBoss;

	public List<BattleActor> actorsEmeny;

	public Dictionary<int, BattleActor> actorsPlayer;

	public BattleClickEvent bce;

	private bool isInit;

	private string zero = "0";

	public void SetComponent(MouseDragManager _mdm, CutDownBar cdb)
	{
		// A new BattleClickEvent is made on each call and rebinds the mouse trigger handler.
		bce = new BattleClickEvent();
		bce.init(_mdm);
		BattleManager.inst.curBattle.SetBossCd(cdb);
	}

	public void Init(CKGame game)
	{
		if (!isInit)
		{
			isInit = true;
			actorsPlayer = new Dictionary<int, BattleActor>();
			BattleActor actor = null;
			UtilsCollections.DicDoSomething(CombineThingDataManager.inst.thingData, delegate(int k, CombineThingData v)
			{
				actor = new BattleActor();
				actor.Hp = "1";
				actor.AtkCd = v.tableData.atk_cd;
				// Attack per hit is money per second times the cooldown, e.g. 10 per second with a
				// 2 s cooldown gives 20 per hit, so base speed still yields 10 per second.
				actor.Attack = SLongNumberCalculator.multiply(v.moneyPerSec, actor.AtkCd);
				actor.id = v.tableData.id;
				actorsPlayer[k] = actor;
			});
			if (BattleManager.inst.HasBossBattle)
			{
				actorsEmenyHasBossBattle = new Dictionary<int, List<BattleActor>>();
				actorsBoss = new Dictionary<int, BattleActor>();
				UtilsCollections.ListDoSomething(TableBossList.inst.list, delegate(TableBoss bo, int ind)
				{
					// Rows keep table order within each level, which decides which one becomes the
					// boss below.
					if (!actorsEmenyHasBossBattle.ContainsKey(bo.lvl))
					{
						actorsEmenyHasBossBattle[bo.lvl] = new List<BattleActor>();
					}
					actor = TableBossToBa(bo);
					actorsEmenyHasBossBattle[bo.lvl].Add(actor);
				});
				UtilsCollections.DicDoSomething(actorsEmenyHasBossBattle, delegate(int k, List<BattleActor> v)
				{
					// A level with a single row ends up with no wave enemies, so GetEnemyCount
					// returns 0 for it.
					BattleActor boss = v[v.Count - 1];
					v.Remove(boss);
					actorsBoss[k] = boss;
				});
				// BattleLvlManager is set up only in boss mode, and Save checks the same flag.
				BattleLvlManager.inst.Init(actorsEmenyHasBossBattle);
			}
			else
			{
				actorsEmeny = new List<BattleActor>();
				UtilsCollections.ListDoSomething(TableBossList.inst.list, delegate(TableBoss bo, int ind)
				{
					actor = TableBossToBa(bo);
					actorsEmeny.Add(actor);
				});
			}
			BattleManager.inst.Init((int)SceneThingManager.BigMapType.Max, game);
			SceneThingManager.inst.HasBattle = true;
			// Checks the slots of any given map, whereas BattleManager.IsInBattle looks only at
			// the active map; an index for which GetByIndex yields null gives false.
			SceneThingManager.inst.IsInBattle = delegate(SceneThingManager.BigMapType bmt, SceneThingManager.SmallSceneType sst, int ind)
			{
				List<BattleActor> mapFighters = UtilsCollections.GetByIndex(BattleManager.inst.figthers, (int)bmt);
				if (mapFighters != null)
				{
					int scene = (int)sst;
					for (int i = 0; i < mapFighters.Count; i++)
					{
						if (mapFighters[i] != null && mapFighters[i].smallScene == scene && mapFighters[i].index == ind)
						{
							return true;
						}
					}
				}
				return false;
			};
			// The battle is a boss fight once the active map's wave counter reaches the level's
			// enemy count, e.g. 4 enemies and a counter of 4.
			BattleManager.inst.IsBossBattleFunc = delegate(int lvl)
			{
				if (actorsEmenyHasBossBattle.ContainsKey(lvl))
				{
					int wave = BattleManager.inst.curTimes[BattleManager.inst.curBimMap];
					return wave >= actorsEmenyHasBossBattle[lvl].Count;
				}
				return false;
			};
			AtkSpeedManager.inst.GetBaseAtkSpeed = delegate
			{
				return 1f;
			};
		}
	}

	public bool IsMaxLvl(int lvl)
	{
		return BattleLvlManager.inst.IsMaxLvl(lvl);
	}

	public Battle GetCurBattle()
	{
		return BattleManager.inst.curBattle;
	}

	public BattleActor GetBossData(int lvl)
	{
		if (actorsBoss != null && actorsBoss.ContainsKey(lvl))
		{
			return actorsBoss[lvl];
		}
		return null;
	}

	public string GetBossHp(int lvl, int bmt)
	{
		BattleActor bossData = GetBossData(lvl);
		if (bossData != null)
		{
			return GetValueInBmt(bossData.Hp, bmt);
		}
		return zero;
	}

	public float GetBossPassTime(int lvl, int bmt)
	{
		BattleActor bossData = GetBossData(lvl);
		if (bossData != null)
		{
			// For bosses AtkCd holds the table's pass_time, which is not scaled by map.
			return bossData.AtkCd;
		}
		return 0f;
	}

	public string GetBossSkillPoint(int lvl, int bmt)
	{
		BattleActor bossData = GetBossData(lvl);
		if (bossData != null)
		{
			return GetValueInBmt(bossData.Sp, bmt);
		}
		return zero;
	}

	public void Save()
	{
		if (isInit)
		{
			BattleManager.inst.Save();
			if (BattleManager.inst.HasBossBattle)
			{
				BattleLvlManager.inst.Save();
			}
		}
	}

	public void EnterBattle(int bmt)
	{
		bce.ResetBigMap(bmt);
	}

	/// <summary>
	/// Map 0 returns the value as it is; other maps multiply it by their money rate.
	/// </summary>
	private string GetValueInBmt(string val, int bmt)
	{
		if (bmt == 0)
		{
			return val;
		}
		return SLongNumberCalculator.multiply(val, GetMoneyManager.inst.GetBigMapMoneyRate((SceneThingManager.BigMapType)bmt));
	}

	private BattleActor TableBossToBa(TableBoss ta)
	{
		BattleActor battleActor = new BattleActor();
		if (ta != null)
		{
			float hp = 0f;
			// A failed parse leaves 0, so the stat becomes the unit value times 0; Hp and MaxHp
			// receive the same string.
			float.TryParse(ta.hp, out hp);
			battleActor.MaxHp = (battleActor.Hp = SLongNumberCalculator.multiply(SLongUnitTransform.inst.GetUnitIntFormat(ta.hp_unit), hp));
			float skillPoint = 0f;
			float.TryParse(ta.skill_point, out skillPoint);
			battleActor.Sp = SLongNumberCalculator.multiply(SLongUnitTransform.inst.GetUnitIntFormat(ta.skill_point_unit), skillPoint);
			battleActor.AtkCd = ta.pass_time;
			battleActor.id = ta.iconID;
		}
		return battleActor;
	}

	public float GetAtkRate(int bmp)
	{
		return SceneThingManager.inst.GetMoneyRate((SceneThingManager.BigMapType)bmp, false);
	}

	public int GetEnemyCount(int lvl)
	{
		// Levels for which GetByKey yields null count as having no enemies.
		List<BattleActor> enemies = UtilsCollections.GetByKey(actorsEmenyHasBossBattle, lvl);
		if (enemies != null)
		{
			return enemies.Count;
		}
		return 0;
	}

	public string GetMoneyPerSecond(int bmt, bool addBuff)
	{
		return GetMoneyManager.inst.GetMaxThingMoneyPerSecond((SceneThingManager.BigMapType)bmt, true, addBuff);
	}

	public string GetBigMapMoneyRate(int bmt)
	{
		return GetMoneyManager.inst.GetBigMapMoneyRate((SceneThingManager.BigMapType)bmt);
	}

	public float GetClickRate()
	{
		// clickRate is a percentage, so 50 gives 0.5.
		return CTProjectEntry.gameSetting.clickRate / 100f;
	}

	public void RecordPassLvl(int bmt, int lvl)
	{
		BattleLvlManager.inst.RecordPassLvl(bmt, lvl);
	}
}
