/*
 * One upgradable skill on one big map, built from its TableSkill rows, where the row index is the
 * level. Parse must run first. It sets skillId to id / 100, loads the saved level and fills the
 * cached values through UpdateData, which Upgrade calls again after raising curLvl. The upgrade
 * cost is the row's moneyValue times the unit's integer format, kept as a big-number string.
 */
using System.Collections.Generic;
using UnityEngine;

public class Skill
{
	public int BigMap;
    public int skillId;
    public int maxLvl;
    public int curLvl;
    public string name;
    public string desc;
    public string curUnit;
    public string nextUnit;
    private int moneyType;
    private string moneyValue;
    private int addValue;
    private int nextValue;
    private const string LvlSaveKey = "_SkillLvl_";

    public Dictionary<int, Money> upLvlMoneys;
    List<TableSkill> skills;
    public bool IsMax()
    {
        // maxLvl is the last row index, so n rows give levels 0 to n-1.
        return maxLvl == curLvl;
    }

    public int GetUpLvlMoneyType()
    {
        return moneyType;
    }
    public string GetUpLvlMoneyValue()
    {
        return moneyValue;
    }

    public int GetCurAddValue()
    {
        return addValue;
    }

    public int GetNextAddValue()
    {
        return nextValue;
    }

    public void Upgrade()
    {
        curLvl = Mathf.Min(maxLvl, curLvl+1);
        UpdateData();
    }

    public void Parse(List<TableSkill> _skills,int bigMap)
    {
        skills = _skills;
        if (skills != null && skills.Count > 0)
        {
            // All rows share an id prefix; id 203 gives skillId 2.
            skillId = skills[0].id / 100;
			BigMap = bigMap;
            upLvlMoneys = new Dictionary<int, Money>();
            maxLvl = skills.Count - 1;
            // A saved level above maxLvl (a table with fewer rows) loads as maxLvl.
            curLvl = Mathf.Min(maxLvl, PlayerPrefs.GetInt(Application.productName + LvlSaveKey + BigMap +"_"+ skillId));
            UpdateData();
            for (int i = 0; i < skills.Count; i++)
            {
                // The id's remainder keys the cost table; 203 % 200 = 3.
                int ind = skills[i].id % (this.skillId*100);
                upLvlMoneys[ind] = new Money(skills[i].moneyType, skills[i].moneyValue);
            }
        }
    }

    private void UpdateData()
    {
        this.addValue = skills[curLvl].value;
        this.curUnit = skills[curLvl].unit;
        this.desc = skills[curLvl].desc;
        this.name = skills[curLvl].name;
        // At max there is no next row, so the cost becomes "0" and nextValue and nextUnit keep
        // their previous contents.
        if (!IsMax())
        {
            this.moneyType = skills[curLvl].moneyType;
            float amount = 0;
            float.TryParse(skills[curLvl].moneyValue, out amount);
            this.moneyValue = SLongNumberCalculator.multiply(SingerObject<SLongUnitTransform>.inst.GetUnitIntFormat(skills[curLvl].unit),amount);
            this.nextValue = skills[curLvl + 1].value;
            this.nextUnit = skills[curLvl + 1].unit;
        }else{
            this.moneyValue = "0";
        }

    }

    public void Save()
    {
        // Level 0 is not written, so any stored value stays untouched.
        if (curLvl == 0)
        {
            return;
        }
        PlayerPrefs.SetInt(Application.productName + LvlSaveKey + BigMap +"_"+ skillId, this.curLvl);
    }
}
