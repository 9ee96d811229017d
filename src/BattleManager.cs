/*
 * Runs the idle battle loop for one active big map at a time, keeping a row of fighter slots, an
 * enemy wave counter, a level and boss flags for each map. Init loads every per-map list from
 * cache, pads it to the map count, and rebuilds slot lists from JSON in PlayerPrefs. EnterBattle
 * switches map (saving the old map's fighters), resolves level and enemy index and starts
 * curBattle, while ToNextBattle and DoBattleEnd move the counters between battles. FixedUpdate
 * drains attack cooldowns scaled by the attack speed manager, and ClickAttack either grants click
 * money or shortens cooldowns depending on clickEventType.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattleManager : SingerMonoObject<BattleManager>
{
	public ClickEventType clickEventType;

	/// <summary>
	/// Slots per map; Init forces this to 10 whatever value was set before.
	/// </summary>
	public int battlePosCount = 10;

	public int BossCountOneLvl = 8;

	public int BossCount = 40;

	/// <summary>
	/// Without boss battles Init derives this as BossCount / BossCountOneLvl, e.g. 40 / 8 = 5.
	/// </summary>
	public int BossAllWave = 5;

	public int BossBattleTime = 60;

	public bool HasBossBattle = true;

	public Func<bool> IsStopCondition;

	public BossEndType bossEndType = BossEndType.ToNextLvl;

	public Func<bool> CanEnterBossBattle;

	public Func<int, bool> IsBossBattleFunc;

	public Action<Battle, bool> OnBattleEnd;

	public Action<Battle, bool> OnEnterBattle;

	public Action<BattleActor> OnGoToBattle;

	public Action<int, int, int> OnBackHome;

	public Action<BattleActor, BattleActor, bool> OnAttack;

	public Action<string> OnClickAttack;

	/// <summary>
	/// Milliseconds; a click is counted only if more than 100 ms have passed since the last counted
	/// one.
	/// </summary>
	public long clickCd = 100L;

	/// <summary>
	/// Seconds taken off a fighter's cooldown per click in ClickDownCD mode.
	/// </summary>
	public float clickDownSec = 0.5f;

	/// <summary>
	/// Active map index, -1 until the first EnterBattle. IsInBattle checks for -1, but curFigther
	/// and the methods built on it index figthers directly.
	/// </summary>
	public int curBimMap = -1;

	/// <summary>
	/// When true, FirstEmptySlot reports no slot, so GoToBattle places nothing.
	/// </summary>
	public bool CanChange;

	/// <summary>
	/// Per map, the index of the next enemy wave on the current level; ToNextBattle increments it
	/// and EnterBattle wraps it.
	/// </summary>
	public List<int> curTimes;

	/// <summary>
	/// Per map, set by the first boss loss; a second loss sends the player back to the first enemy
	/// and clears it.
	/// </summary>
	public List<int> bossFigthed2;

	/// <summary>
	/// Per map, the current enemy level, defaulting to 1.
	/// </summary>
	public List<int> curEmenyLvl;

	/// <summary>
	/// Per map, 1 once a boss battle has been entered on the current level, which makes
	/// ToNextBattle skip the CanEnterBossBattle gate.
	/// </summary>
	public List<int> bossIsFigthed;

	/// <summary>
	/// Per map, 1 when a boss was beaten under BossEndType.None.
	/// </summary>
	public List<int> bossIsKilled;

	/// <summary>
	/// Per map, the enemy index used for skill battles, advanced after each one ends.
	/// </summary>
	public List<int> skillBossIndex;

	private List<int> noActorPos = new List<int>();

	/// <summary>
	/// One slot list per map, each battlePosCount long, with null marking an empty slot.
	/// </summary>
	public List<List<BattleActor>> figthers;

	public Battle curBattle;

	private int maxBitmapCount;

	private CKGame game;

	public bool isSecond;

	/// <summary>
	/// Time of the last counted click, shared by both ClickAttack overloads.
	/// </summary>
	private long preClickTime;

	/// <summary>
	/// Cooldown time gathered this tick, already scaled by attack speed.
	/// </summary>
	private float curCd;

	private float calCd = 0.1f;

	private BattleActorList saveBal;

	/// <summary>
	/// Lowest-index null slot on the current map, or -1 when none is free or CanChange is set.
	/// </summary>
	public int FirstEmptySlot
	{
		get
		{
			if (CanChange)
			{
				return -1;
			}
			for (int i = 0; i < curFigther.Count; i++)
			{
				if (curFigther[i] == null)
				{
					return i;
				}
			}
			return -1;
		}
	}

	public void Init(int _maxBitmapCount = 1, CKGame _game = null)
	{
		game = _game;
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		maxBitmapCount = _maxBitmapCount;
		battlePosCount = 10;
		if (!HasBossBattle)
		{
			BossAllWave = BossCount / BossCountOneLvl;
		}
		// Padding lets saves with fewer maps load, giving new maps counters of 0 and level 1.
		curTimes = UtilsTableData.GetIntListFromCache(BATTLE_TIMES);
		while (curTimes.Count < maxBitmapCount)
		{
			curTimes.Add(0);
		}
		curEmenyLvl = UtilsTableData.GetIntListFromCache(BATTLE_LVL);
		while (curEmenyLvl.Count < maxBitmapCount)
		{
			curEmenyLvl.Add(1);
		}
		bossFigthed2 = UtilsTableData.GetIntListFromCache(BOSS_FIGTHED2);
		while (bossFigthed2.Count < maxBitmapCount)
		{
			bossFigthed2.Add(0);
		}
		bossIsFigthed = UtilsTableData.GetIntListFromCache(IS_BOSS_FIGTHED);
		while (bossIsFigthed.Count < maxBitmapCount)
		{
			bossIsFigthed.Add(0);
		}
		bossIsKilled = UtilsTableData.GetIntListFromCache(IS_BOSS_KILLED);
		while (bossIsKilled.Count < maxBitmapCount)
		{
			bossIsKilled.Add(0);
		}
		skillBossIndex = UtilsTableData.GetIntListFromCache(SKILL_BOSS_INDEX);
		while (skillBossIndex.Count < maxBitmapCount)
		{
			skillBossIndex.Add(0);
		}
		figthers = new List<List<BattleActor>>();
		for (int i = 0; i < maxBitmapCount; i++)
		{
			// A missing key yields an empty string, and the null checks cover both an empty result
			// and a list absent from the JSON.
			BattleActorList battleActorList = JsonUtility.FromJson<BattleActorList>(PlayerPrefs.GetString(FIGHTRT_SAVE_KEY + i, string.Empty));
			if (battleActorList == null)
			{
				battleActorList = new BattleActorList();
			}
			if (battleActorList.actors == null)
			{
				battleActorList.actors = new List<BattleActor>();
			}
			List<BattleActor> slots = new List<BattleActor>();
			for (int j = 0; j < battlePosCount; j++)
			{
				slots.Add(null);
			}
			figthers.Add(slots);
			UtilsCollections.ListDoSomething(battleActorList.actors, delegate(BattleActor act, int ind)
			{
				// Each saved actor returns to the slot index it recorded, so battleIndex must lie
				// below battlePosCount.
				figthers[i][act.battleIndex] = act;
			});
		}
		// An existing curBattle is kept when Init runs again.
		initBattle();
	}

	private void initBattle()
	{
		if (curBattle == null)
		{
			curBattle = new Battle();
		}
	}

	public int GetCurLvl(int bmp)
	{
		return curEmenyLvl[bmp];
	}

	public void EnterBattle(int bmt, int lvl = -1, bool bossBattle = false, BattleType _battleType = BattleType.Normal, bool _isSecond = false)
	{
		isSecond = _isSecond;
		// Map indexes past the end are clamped, e.g. with 3 maps a request for 5 becomes 2.
		bmt = Mathf.Min(bmt, maxBitmapCount - 1);
		bool isChangeBmt = false;
		// saveBattle reads curFigther, so the old map's fighters must be saved before curBimMap
		// changes; isChangeBmt tells OnEnterBattle listeners a switch happened.
		if (curBimMap != -1 && curBimMap != bmt)
		{
			saveBattle();
			isChangeBmt = true;
		}
		curBimMap = bmt;
		if (bossBattle)
		{
			bossIsFigthed[bmt] = 1;
		}
		if (lvl == -1)
		{
			lvl = curEmenyLvl[bmt];
		}
		// Moving to another level restarts its wave counter and clears both boss flags for that
		// map.
		if (curEmenyLvl[bmt] != lvl)
		{
			curEmenyLvl[bmt] = lvl;
			curTimes[bmt] = 0;
			bossIsFigthed[bmt] = 0;
			bossIsKilled[bmt] = 0;
		}
		int enemyIndex = curTimes[curBimMap];
		// The wave index wraps after the last enemy, e.g. a level with 4 enemies and a counter of
		// 4 restarts at 0.
		if (enemyIndex >= BattleWrap.inst.GetEnemyCount(lvl))
		{
			enemyIndex = (curTimes[curBimMap] = 0);
		}
		// Skill battles ignore the wave counter and take the enemy from skillBossIndex.
		if (_battleType == BattleType.Skill)
		{
			enemyIndex = skillBossIndex[curBimMap];
		}
		curBattle.StartBattle(curBimMap, enemyIndex, lvl, bossBattle, _battleType);
		UtilsEvent.Excute(OnEnterBattle, curBattle, isChangeBmt);
		BattleWrap.inst.EnterBattle(curBimMap);
	}

	public void ReStartBattle()
	{
		if (curBattle != null)
		{
			// Restarts the current level as a boss battle of the same type, flagged as a second
			// attempt.
			EnterBattle(curBimMap, curEmenyLvl[curBimMap], true, curBattle.battleType, true);
		}
	}

	public void ToNextBattle()
	{
		// Every branch first advances the wave counter. Without a gate, or once the boss was
		// entered or killed, IsBossBattle(lvl) decides from the wave count; otherwise the gate
		// picks a normal or a boss battle.
		if (CanEnterBossBattle == null || bossIsFigthed[curBimMap] == 1 || bossIsKilled[curBimMap] == 1)
		{
			curTimes[curBimMap]++;
			EnterBattle(curBimMap, curEmenyLvl[curBimMap], IsBossBattle(curEmenyLvl[curBimMap]));
		}
		else if (!CanEnterBossBattle())
		{
			curTimes[curBimMap]++;
			EnterBattle(curBimMap, curEmenyLvl[curBimMap]);
		}
		else
		{
			curTimes[curBimMap]++;
			EnterBattle(curBimMap, curEmenyLvl[curBimMap], true);
		}
	}

	public bool IsBossBattle()
	{
		if (curBattle != null)
		{
			return curBattle.isBossBattle;
		}
		return false;
	}

	public bool IsBossBattle(int lvl)
	{
		if (IsBossBattleFunc != null)
		{
			return IsBossBattleFunc(lvl);
		}
		return false;
	}

	public bool IsInBattle(int scene, int ind)
	{
		if (curBimMap == -1)
		{
			return false;
		}
		for (int i = 0; i < curFigther.Count; i++)
		{
			if (curFigther[i] != null && curFigther[i].smallScene == scene && curFigther[i].index == ind)
			{
				return true;
			}
		}
		return false;
	}

	public int GetBattleIndex(int scene, int ind)
	{
		for (int i = 0; i < curFigther.Count; i++)
		{
			if (curFigther[i] != null && curFigther[i].smallScene == scene && curFigther[i].index == ind)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Clones the player template for lvl into a pooled actor with a full cooldown; on maps above 0
	/// its attack is scaled by the map money rate. Returns the slot used, or -1 when no slot is
	/// free or the thing is already fighting.
	/// </summary>
	public int GoToBattle(int scene, int ind, int lvl, int battleIndex = -1)
	{
		// FirstEmptySlot is -1 when no slot can be taken, which means no placement.
		int emptySlot = FirstEmptySlot;
		if (emptySlot != -1)
		{
			if (IsInBattle(scene, ind))
			{
				return -1;
			}
			BattleActor fromPool = ObjectPoolManager.inst.GetFromPool<BattleActor>();
			BattleActor cloner = BattleWrap.inst.actorsPlayer[lvl];
			CloneActor(fromPool, cloner);
			if (curBimMap > 0)
			{
				fromPool.Attack = SLongNumberCalculator.multiply(fromPool.Attack, BattleWrap.inst.GetBigMapMoneyRate(curBimMap));
			}
			fromPool.curAtkCd = fromPool.AtkCd;
			fromPool.index = ind;
			fromPool.smallScene = scene;
			if (battleIndex == -1)
			{
				battleIndex = emptySlot;
			}
			fromPool.battleIndex = battleIndex;
			// An explicit battleIndex may point at an occupied slot, so its fighter is sent home
			// and pooled first.
			BackHome(battleIndex);
			curFigther[battleIndex] = fromPool;
			UtilsEvent.Excute(OnGoToBattle, fromPool);
			return battleIndex;
		}
		return -1;
	}

	public void ReturnFirstEnemy()
	{
		curTimes[curBimMap] = 0;
		bossFigthed2[curBimMap] = 0;
	}

	public void BackHome(int scene, int ind)
	{
		int battleIndex = GetBattleIndex(scene, ind);
		if (battleIndex != -1)
		{
			BackHome(battleIndex);
		}
	}

	public void BackHome(int battleIndex)
	{
		BattleActor battleActor = curFigther[battleIndex];
		if (battleActor != null)
		{
			// The slot is cleared before OnBackHome fires, so listeners already see it empty.
			curFigther[battleIndex] = null;
			UtilsEvent.Excute(OnBackHome, battleActor.smallScene, battleActor.index, battleIndex);
			ObjectPoolManager.inst.ReturnPool(battleActor);
		}
	}

	/// <summary>
	/// Returns the shared noActorPos list, which the next call overwrites; callers that keep it
	/// must copy it.
	/// </summary>
	public List<int> GetNoActorPosition()
	{
		noActorPos.Clear();
		for (int i = 0; i < battlePosCount; i++)
		{
			if (curFigther[i] == null)
			{
				noActorPos.Add(i);
			}
		}
		return noActorPos;
	}

	public List<BattleActor> curFigther => figthers[curBimMap];

	public BattleActor GetActor(int index)
	{
		return UtilsCollections.GetByIndex(curFigther, index);
	}

	public float GetCurAtkSpeed(int bmp)
	{
		return AtkSpeedManager.inst.curSpeed;
	}

	public float GetBaseAtkSpeed(int bmp)
	{
		return AtkSpeedManager.inst.baseSpeed;
	}

	public float GetAtkRate()
	{
		return BattleWrap.inst.GetAtkRate(curBimMap);
	}

	public void ClickAttack(int ind)
	{
		if (!isStop())
		{
			BattleActor actor = GetActor(ind);
			if (actor != null)
			{
				switch (clickEventType)
				{
				case ClickEventType.ClickAttack:
				{
					long nowMilSecond = UtilsTime.GetNowMilSecond();
					// Shares the parameterless ClickAttack's cooldown window.
					if (nowMilSecond - preClickTime > clickCd)
					{
						preClickTime = nowMilSecond;
						baAttack(actor);
					}
					break;
				}
				case ClickEventType.ClickDownCD:
					downCd(actor);
					break;
				}
			}
		}
	}

	public void ClickAttack()
	{
		if (isStop())
		{
			return;
		}
		switch (clickEventType)
		{
		case ClickEventType.ClickAttack:
		{
			long nowMilSecond = UtilsTime.GetNowMilSecond();
			if (nowMilSecond - preClickTime > clickCd)
			{
				preClickTime = nowMilSecond;
				// Click money is the map's unbuffed money per second times the click rate, e.g.
				// 200 per second at rate 0.5 gives 100. The battle receives that amount, while
				// OnClickAttack gets it multiplied by the buff rate, e.g. 200 at rate 2.
				string addMoney = SLongNumberCalculator.multiply(BattleWrap.inst.GetMoneyPerSecond(curBimMap, false), BattleWrap.inst.GetClickRate());
				curBattle.ClickAttack(addMoney);
				addMoney = SLongNumberCalculator.multiply(addMoney, SceneThingManager.inst.GetBuffRate());
				UtilsEvent.Excute(OnClickAttack, addMoney);
			}
			break;
		}
		case ClickEventType.ClickDownCD:
			UtilsCollections.ListDoSomething(curFigther, delegate(BattleActor actor, int ind)
			{
				downCd(actor);
			});
			break;
		}
	}

	private void downCd(BattleActor ba)
	{
		if (ba != null)
		{
			// E.g. 0.3 s left minus 0.5 s is -0.2, so the fighter attacks and restarts at its full
			// AtkCd; the overshoot is not carried over.
			ba.curAtkCd -= clickDownSec;
			if (ba.curAtkCd <= 0f)
			{
				ba.curAtkCd = ba.AtkCd;
				baAttack(ba);
			}
		}
	}

	private void baAttack(BattleActor ba, bool AddMoney = true)
	{
		curBattle.Attack(ba);
	}

	private void FixedUpdate()
	{
		if (!isStop())
		{
			// Accumulated time is scaled by the current speed, e.g. a 0.02 s step at speed 2
			// removes 0.04 s from each cooldown. No time accumulates while stopped.
			curCd += Time.deltaTime * AtkSpeedManager.inst.curSpeed;
			// Each tick applies all the time accumulated since the last one, however large.
			if (curCd > 0f)
			{
				UtilsCollections.ListDoSomething(curFigther, delegate(BattleActor v, int ind)
				{
					if (v != null)
					{
						// A fighter attacks at most once per tick, and time below zero is dropped
						// when the cooldown resets.
						v.curAtkCd -= curCd;
						if (v.curAtkCd <= 0f)
						{
							v.curAtkCd = v.AtkCd;
							curBattle.Attack(v);
						}
					}
				});
				curCd = 0f;
			}
		}
	}

	/// <summary>
	/// Stopped when the game is paused, there is no battle or it has ended, or the external
	/// condition says so.
	/// </summary>
	private bool isStop()
	{
		if (game != null && game.isStop)
		{
			return true;
		}
		if (curBattle == null || curBattle.IsEnd)
		{
			return true;
		}
		if (IsStopCondition != null && IsStopCondition())
		{
			return true;
		}
		return false;
	}

	public void DoBattleEnd(bool isWin = true)
	{
		// Only normal boss battles change level progress and skill battles advance skillBossIndex;
		// every other battle only raises OnBattleEnd.
		if (curBattle.battleType == BattleType.Normal && curBattle.isBossBattle)
		{
			if (isWin)
			{
				BattleWrap.inst.RecordPassLvl(curBimMap, curEmenyLvl[curBimMap]);
				if (bossEndType == BossEndType.None)
				{
					bossIsKilled[curBimMap] = 1;
				}
				else
				{
					if (!BattleWrap.inst.IsMaxLvl(curEmenyLvl[curBimMap]))
					{
						// At the last level the player stays on it and restarts from the first
						// enemy. A new level starts with its boss neither entered nor killed.
						curEmenyLvl[curBimMap]++;
						bossIsFigthed[curBimMap] = 0;
						bossIsKilled[curBimMap] = 0;
					}
					ReturnFirstEnemy();
				}
			}
			else if (bossFigthed2[curBimMap] == 1)
			{
				ReturnFirstEnemy();
			}
			else
			{
				bossFigthed2[curBimMap] = 1;
			}
		}
		else if (curBattle.battleType == BattleType.Skill)
		{
			skillBossIndex[curBimMap]++;
		}
		UtilsEvent.Excute(OnBattleEnd, curBattle, isWin);
	}

	public static void CloneActor(BattleActor a, BattleActor cloner)
	{
		a.Attack = cloner.Attack;
		a.AtkCd = cloner.AtkCd;
		// Hp is set from the template's MaxHp, so every clone starts at full health.
		a.Hp = cloner.MaxHp;
		a.MaxHp = cloner.MaxHp;
		a.name = cloner.name;
		a.Def = cloner.Def;
		a.id = cloner.id;
	}

	/// <summary>
	/// Only the fighter key gets the map index appended; the other lists are each saved under one
	/// key.
	/// </summary>
	private string FIGHTRT_SAVE_KEY => "_FIGHTRT_SAVE_KEY";

	private string BATTLE_TIMES => "_BATTLE_TIMES";

	private string BATTLE_LVL => "_BATTLE_LVL";

	private string BOSS_FIGTHED2 => "_BOSS_FIGTHED2";

	private string IS_BOSS_FIGTHED => "_IS_BOSS_FIGTHED";

	private string IS_BOSS_KILLED => "_IS_BOSS_KILLED";

	private string SKILL_BOSS_INDEX => "_SKILL_BOSS_INDEX";

	public void Save()
	{
		UtilsTableData.SaveDatas(BATTLE_TIMES, curTimes);
		UtilsTableData.SaveDatas(BATTLE_LVL, curEmenyLvl);
		UtilsTableData.SaveDatas(BOSS_FIGTHED2, bossFigthed2);
		UtilsTableData.SaveDatas(IS_BOSS_FIGTHED, bossIsFigthed);
		UtilsTableData.SaveDatas(IS_BOSS_KILLED, bossIsKilled);
		UtilsTableData.SaveDatas(SKILL_BOSS_INDEX, skillBossIndex);
		saveBattle();
	}

	/// <summary>
	/// Saves only the current map's occupied slots in slot order, and each actor's battleIndex
	/// restores its position on load; other maps were saved when the player left them.
	/// </summary>
	private void saveBattle()
	{
		if (saveBal == null)
		{
			saveBal = new BattleActorList();
		}
		saveBal.actors = new List<BattleActor>();
		UtilsCollections.ListDoSomething(curFigther, delegate(BattleActor v, int ind)
		{
			if (v != null)
			{
				saveBal.actors.Add(v);
			}
		});
		PlayerPrefs.SetString(FIGHTRT_SAVE_KEY + curBimMap, JsonUtility.ToJson(saveBal));
	}

	public enum BattleType
	{
		Normal,
		Skill,
		Award
	}

	public enum BossEndType
	{
		None,
		ToNextLvl
	}

	public enum ClickEventType
	{
		ClickAttack,
		ClickDownCD
	}
}
