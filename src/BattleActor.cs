using System;

/// <summary>
/// One fighter or enemy. Big numbers (Hp, MaxHp, Attack, Def, Sp) are digit strings; a player
/// actor remembers the scene cell it came from and the platform slot it holds, and is saved with
/// JsonUtility as part of a BattleActorList.
/// </summary>
[Serializable]
public class BattleActor
{
	/// <summary>
	/// TableThing id for a player actor, TableBoss iconID for an enemy.
	/// </summary>
	public int id;

	/// <summary>
	/// Grid index of the item in its small scene.
	/// </summary>
	public int index;

	/// <summary>
	/// Slot on the battle platform.
	/// </summary>
	public int battleIndex;

	public int smallScene;

	public string name;

	public string Hp;

	public string MaxHp;

	public string Attack;

	public string Def;

	/// <summary>
	/// Skill points (gems) paid for killing a boss.
	/// </summary>
	public string Sp;

	/// <summary>
	/// Seconds between attacks; for a boss it holds its pass time instead.
	/// </summary>
	public float AtkCd;

	/// <summary>
	/// Seconds left until the next attack.
	/// </summary>
	public float curAtkCd;
}
