/*
 * Turns a big map's Discount skill into a price multiplier.
 */
using UnityEngine;

public class DiscountManager : SingerObject<DiscountManager>
{
	public DiscountManager()
	{
	}

	public int GetDiscount(SceneThingManager.BigMapType bmt)
	{
		Skill skill = SingerObject<SceneThingManager>.inst.skillManagers[(int)bmt].GetSkill(SkillManager.SkillType.Discount);
		if (skill == null)
		{
			return 0;
		}
		return skill.GetCurAddValue();
	}

	public float GetSale(SceneThingManager.BigMapType bmt)
	{
		// A discount of 20 gives (100 - 20) / 100 = 0.8; no skill gives 1.0.
		return (100 - this.GetDiscount(bmt)) / 100.0f;
	}
}
