using System.Collections.Generic;

/// <summary>
/// One fight against the current enemy of a level: a wave monster, or the level's boss, which must
/// be killed before its pass time runs out. Attacks and taps take their damage from the enemy's
/// hit points; when the enemy dies or the boss timer ends the result goes to BattleManager.
/// </summary>
public class Battle
{
	public int lvl;

	public bool isBossBattle;

	public BattleManager.BattleType battleType;

	/// <summary>
	/// The enemy being fought; one instance is refilled for every battle.
	/// </summary>
	public BattleActor enemy;

	/// <summary>
	/// Shows the boss pass time; it runs only during boss battles.
	/// </summary>
	private CutDownBar bossCd;

	private bool isEnd = true;

	/// <summary>
	/// True until the first StartBattle and again once a result is in, which stops the attack ticks.
	/// </summary>
	public bool IsEnd => isEnd;

	public void SetBossCd(CutDownBar cdb)
	{
		bossCd = cdb;
		bossCd.OnTimeEnd = delegate
		{
			// The boss was not killed in time.
			if (!isEnd && isBossBattle)
			{
				doEnd(false);
			}
		};
	}

	/// <summary>
	/// Enemy index is the wave index within the level; a boss battle fights the level's boss.
	/// </summary>
	public void StartBattle(int bmp, int enemyIndex, int _lvl, bool bossBattle, BattleManager.BattleType _battleType)
	{
		lvl = _lvl;
		isBossBattle = bossBattle;
		battleType = _battleType;
		if (enemy == null)
		{
			enemy = new BattleActor();
		}
		if (isBossBattle)
		{
			BattleManager.CloneActor(enemy, BattleWrap.inst.GetBossData(lvl));
			enemy.Hp = (enemy.MaxHp = BattleWrap.inst.GetBossHp(lvl, bmp));
		}
		else
		{
			List<BattleActor> waves = BattleWrap.inst.actorsEmenyHasBossBattle[lvl];
			BattleManager.CloneActor(enemy, waves[enemyIndex]);
			// Maps after the first scale hit points by that map's money rate, as for the boss.
			if (bmp > 0)
			{
				enemy.Hp = (enemy.MaxHp = SLongNumberCalculator.multiply(enemy.MaxHp, BattleWrap.inst.GetBigMapMoneyRate(bmp)));
			}
		}
		isEnd = false;
		if (bossCd != null)
		{
			UtilsGameObject.SetActive(bossCd, isBossBattle);
			if (isBossBattle)
			{
				bossCd.StartCutDown(BattleWrap.inst.GetBossPassTime(lvl, bmp), false);
			}
		}
	}

	/// <summary>
	/// A fighter's hit: its attack times the map's attack rate.
	/// </summary>
	public void Attack(BattleActor ba)
	{
		if (isEnd)
		{
			return;
		}
		bool isDead = hit(SLongNumberCalculator.multiply(ba.Attack, BattleManager.inst.GetAtkRate()));
		UtilsEvent.Excute(BattleManager.inst.OnAttack, ba, enemy, isDead);
		if (isDead)
		{
			doEnd(true);
		}
	}

	/// <summary>
	/// A tap on the enemy zone hits for the tap's money.
	/// </summary>
	public void ClickAttack(string addMoney)
	{
		if (isEnd)
		{
			return;
		}
		if (hit(addMoney))
		{
			doEnd(true);
		}
	}

	/// <summary>
	/// Takes damage from the enemy's hit points; true when that kills it.
	/// </summary>
	private bool hit(string damage)
	{
		if (SLongNumberCalculator.num1BiggerThanNum2(enemy.Hp, damage) > 0)
		{
			enemy.Hp = SLongNumberCalculator.sub(enemy.Hp, damage);
			return false;
		}
		enemy.Hp = "0";
		return true;
	}

	private void doEnd(bool isWin)
	{
		isEnd = true;
		if (bossCd != null)
		{
			UtilsGameObject.SetActive(bossCd, false);
		}
		// The result handlers may start the next battle at once, so nothing is changed after this.
		BattleManager.inst.DoBattleEnd(isWin);
	}
}
