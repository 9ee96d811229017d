/*
 * Groups TableSkill rows by id / 100 into one Skill per group for a big map, and looks skills up
 * by SkillType cast to that group number. UpgradeLvl checks the cost, raises the level and fires
 * OnSkillUpgrade; Save writes each skill's level.
 */
using System;
using System.Collections.Generic;

public class SkillManager
{
	public enum SkillType
	{
		None,
		EarningRate,
		Discount
	}

	public Action<SkillType> OnSkillUpgrade;

	public int BigMap;

	public Dictionary<int, Skill> skills;

    public void Init(int bigMap)
	{
		BigMap = bigMap;
        skills = new Dictionary<int, Skill>();

        List<TableSkill> ts = TableSkillList.inst.list;
		int count = ts.Count;
		TableSkill data;
		Dictionary<int, List<TableSkill>> dics = new Dictionary<int, List<TableSkill>>();
        for (int i = 0; i < count; i++)
        {
            data = ts[i];
            // Ids 101 to 110 all land in group 1, which is SkillType.EarningRate. Rows keep table
            // order inside a group, and Skill reads that order as levels.
            int index = data.id / 100;
            if (!dics.ContainsKey(index))
            {
                dics[index] = new List<TableSkill>();
            }
            dics[index].Add(data);
        }

        UtilsCollections.DicDoSomething(dics, delegate (int _sid, List<TableSkill> _data)
        {
            skills[_sid] = new Skill();
            skills[_sid].Parse(_data,bigMap);
        });
    }

    public bool UpgradeLvl(SkillType st,int uplvl = 1)
    {
        Skill tmp = GetSkill(st);
		if (tmp != null)
		{
            // Test builds upgrade for free; otherwise too little money blocks the upgrade (the
            // caller spends it).
            if(CTProjectEntry.inst.IsTest || SingerObject<SLongMoneyManager>.inst.IsEnoughMoney(tmp.GetUpLvlMoneyValue(), (SLongMoneyManager.MoneyType)tmp.GetUpLvlMoneyType()))
			{
                // Upgrade caps at maxLvl, and the event fires whether or not the level changed.
                tmp.Upgrade();
                UtilsEvent.Excute(OnSkillUpgrade, st);
                return true;
            }
		}
        return false;
    }

	public Skill GetSkill(SkillType st)
	{
		// The key is the group number, so Discount reads group 2.
		return UtilsCollections.GetByKey(skills, (int)st);
	}

	public int GetSkillAddValue(SkillType st)
	{
		Skill tmp = GetSkill(st);
		if (tmp != null)
		{
			return tmp.GetCurAddValue();
		}
		return 0;
	}

	public void Save()
	{
		UtilsCollections.DicDoSomething(skills, delegate (int sid, Skill sk)
		{
			// Null entries are skipped.
			if (sk != null)
			{
				sk.Save();
			}
		});
	}
}
