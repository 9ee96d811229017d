/*
 * Skill upgrade window for the current map. DoInit collects the skill types that the map's skill
 * manager has, and the first two are drawn into the Skill1 and Skill2 panels. Each buy button
 * upgrades its skill by one level and spends skill points unless the project is in test mode, then
 * Init redraws the point total and both panels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Page_Skill : Page_SkillAutoProduce
{
	private static Page_Skill _inst;

	private List<int> skillValue;

	private bool isClose;

	private static string UIPath => "Page_Skill";

	public static Page_Skill inst
	{
		get
		{
			if (_inst == null)
			{
				GameObject go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath);
				_inst = go.AddComponent<Page_Skill>();
			}
			return _inst;
		}
	}

	protected override void DoInit()
	{
		base.DoInit();
		// Clicking the shadow closes the window only when UIUtils.CanClose is true at init; the
		// close button always closes it.
		if (UIUtils.CanClose)
		{
			base.Shadow.OnClick = delegate
			{
				isClose = true;
				UIUtils.CloseWindows(base.Tp, this, base.Shadow2, null);
			};
		}
		base.Close.OnClick = delegate
		{
			isClose = true;
			UIUtils.CloseWindows(base.Tp, this, base.Shadow2, null);
		};
		base.Tips.OnClick = delegate
		{
			TableDescription tableDescription = TableDescriptionList.inst.list[3];
			SingerObject<CTMessageManager>.inst.ShowTip(tableDescription, null);
		};
		base.buy1.OnClick = delegate
		{
			Skill skill = SingerObject<SceneThingManager>.inst.skillManagers[(int)SingerObject<GameSceneManager>.inst.curMap].GetSkill((SkillManager.SkillType)skillValue[0]);
			// The cost is read before UpgradeLvl, so the amount charged is the price shown at the
			// time of the click. Points are spent only when the upgrade returns true.
			string upLvlMoneyValue = skill.GetUpLvlMoneyValue();
			if (SingerObject<SceneThingManager>.inst.skillManagers[(int)SingerObject<GameSceneManager>.inst.curMap].UpgradeLvl((SkillManager.SkillType)skillValue[0], 1))
			{
				if (!CTProjectEntry.inst.IsTest)
				{
					SingerObject<SLongMoneyManager>.inst.UseMoney(upLvlMoneyValue, SLongMoneyManager.MoneyType.Sp);
				}
				Init();
			}
		};
		base.buy2.OnClick = delegate
		{
			Skill skill = SingerObject<SceneThingManager>.inst.skillManagers[(int)SingerObject<GameSceneManager>.inst.curMap].GetSkill((SkillManager.SkillType)skillValue[1]);
			string upLvlMoneyValue = skill.GetUpLvlMoneyValue();
			if (SingerObject<SceneThingManager>.inst.skillManagers[(int)SingerObject<GameSceneManager>.inst.curMap].UpgradeLvl((SkillManager.SkillType)skillValue[1], 1))
			{
				if (!CTProjectEntry.inst.IsTest)
				{
					SingerObject<SLongMoneyManager>.inst.UseMoney(upLvlMoneyValue, SLongMoneyManager.MoneyType.Sp);
				}
				Init();
			}
		};
		// The list is built once, at init, from the map current at that time; DoShow does not
		// rebuild it.
		skillValue = new List<int>();
		SkillManager.SkillType[] skillTypes = Enum.GetValues(typeof(SkillManager.SkillType)) as SkillManager.SkillType[];
		foreach (SkillManager.SkillType skillType in skillTypes)
		{
			// None (enum value 0) is skipped, and only skills that exist on this map are kept.
			if (skillType != SkillManager.SkillType.None && SingerObject<SceneThingManager>.inst.skillManagers[(int)SingerObject<GameSceneManager>.inst.curMap].GetSkill(skillType) != null)
			{
				skillValue.Add((int)skillType);
			}
		}
	}

	protected override void DoShow()
	{
		Init();
		isClose = false;
		UIUtils.OpenWindows(base.Tp, this, base.Shadow2);
		SetText(Title.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Title.key));
	}

	protected override void ReLoad()
	{
		SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
	}

	/// <summary>
	/// Needs at least two entries in skillValue, since indexes 0 and 1 are read directly.
	/// </summary>
	private void Init()
	{
		SetText(base.SkillPoint, SingerObject<SLongUnitTransform>.inst.Transform(SingerObject<SLongMoneyManager>.inst.GetMoney(SLongMoneyManager.MoneyType.Sp)));
		InitSkill(base.Skill1, skillValue[0]);
		InitSkill(base.Skill2, skillValue[1]);
	}

	private void InitSkill(Transform it, int id)
	{
		Skill skill = SingerObject<SceneThingManager>.inst.skillManagers[(int)SingerObject<GameSceneManager>.inst.curMap].GetSkill((SkillManager.SkillType)id);
		SetText(it.Find("name").GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(skill.name));
		SetText(it.Find("desc").GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(skill.desc));
		SetText(it.Find("level/level").GetComponent<UILabel>(), skill.GetCurAddValue() + "%");
		SetText(it.Find("buy/money").GetComponent<UILabel>(), SingerObject<SLongUnitTransform>.inst.Transform(skill.GetUpLvlMoneyValue()));
		// The float casts avoid integer division. For example, level 3 of 10 fills 0.3 of the bar.
		it.Find("rank/level").GetComponent<UISprite>().fillAmount = (float)skill.curLvl / (float)skill.maxLvl;
		// At max level the next-value label and the buy button are hidden. The affordability
		// styling below is still applied to the hidden button.
		if (skill.IsMax())
		{
			it.Find("level/levelUp").gameObject.SetActive(false);
			it.Find("buy").gameObject.SetActive(false);
		}
		else
		{
			it.Find("buy").gameObject.SetActive(true);
			it.Find("level/levelUp").gameObject.SetActive(true);
			SetText(it.Find("level/levelUp").GetComponent<UILabel>(), skill.GetNextAddValue() + "%");
		}
		// In test mode the button is always green and clickable, whatever the point balance.
		if (CTProjectEntry.inst.IsTest || SingerObject<SLongMoneyManager>.inst.IsEnoughMoney(skill.GetUpLvlMoneyValue(), SLongMoneyManager.MoneyType.Sp))
		{
			SetSprite(it.Find("buy").GetComponent<UISprite>(), "ui_common_button_green");
			it.Find("buy/money").GetComponent<UILabel>().effectColor = UIUtils.HexToColor("237A5EFF");
			SetSprite(it.Find("buy/type").GetComponent<UISprite>(), "ui_common_icon_upgrades");
			it.Find("buy").GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
			SetSprite(it.Find("buy").GetComponent<UISprite>(), "ui_common_button_gray");
			it.Find("buy/money").GetComponent<UILabel>().effectColor = UIUtils.HexToColor("42404EFF");
			SetSprite(it.Find("buy/type").GetComponent<UISprite>(), "ui_common_icon_upgrades01");
			it.Find("buy").GetComponent<BoxCollider>().enabled = false;
		}
	}

	public override void DoPauseKey()
	{
		// The back key does nothing while guiding is active or a close is already under way.
		if (!CTProjectEntry.inst.IsGuiding && !isClose)
		{
			isClose = true;
			UIUtils.CloseWindows(base.Tp, this, base.Shadow2, null);
		}
	}
}
