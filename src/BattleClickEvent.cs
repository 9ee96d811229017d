/*
 * Turns drag-manager trigger events into click attacks and click-driven attack-speed buffs, and
 * maps buff start and end onto the attack speed manager's multiplier. init must run first because
 * it sets the rates, binds asm and installs the trigger handler. OnStartBuff and OnEndBuff choose
 * the multiplier from which of the AtkSpeed and AtkSpeedClick buffs remain active, and AtkSpeed's
 * rate wins when both are.
 */
using System;

public class BattleClickEvent
{
	public Func<bool> CanTrigger;

	public float atkAddSpeedTime;

	public float atkSpeedRate;

	public float atkSpeedSlideRate;

	private AtkSpeedManager asm;

	private MouseDragManager mdm;

	public void init(MouseDragManager _mdm, int bmt = 0)
	{
		atkAddSpeedTime = 0.5f;
		atkSpeedRate = 2f;
		// slideIncSpeed is a percentage increase, so a setting of 50 gives (50 + 100) / 100 = 1.5.
		atkSpeedSlideRate = (CTProjectEntry.gameSetting.slideIncSpeed + 100) / 100f;
		mdm = _mdm;
		asm = AtkSpeedManager.inst;
		ResetBigMap(bmt);
		// Assignment replaces any handler already on mdm, so only the latest BattleClickEvent
		// receives triggers.
		mdm.OnTriggerEvent = delegate
		{
			if (CanTrigger == null || CanTrigger())
			{
				BattleManager.inst.ClickAttack();
				// The first click of a burst starts AtkSpeedEnterClick, and later clicks reset
				// AtkSpeedClick to 0.5 s. Only AtkSpeedClick changes speed in OnStartBuff, so a
				// single click leaves the speed as it was.
				if (BuffManager.inst.HasBuff(BuffManager.BuffType.AtkSpeedClick) || BuffManager.inst.HasBuff(BuffManager.BuffType.AtkSpeedEnterClick))
				{
					BuffManager.inst.ResetBuff(BuffManager.BuffType.AtkSpeedClick, atkAddSpeedTime);
				}
				else
				{
					BuffManager.inst.ResetBuff(BuffManager.BuffType.AtkSpeedEnterClick, atkAddSpeedTime);
				}
			}
		};
	}

	public void ResetBigMap(int bmt)
	{
		asm.Init(bmt);
	}

	public void OnStartBuff(BuffManager.BuffType buffType)
	{
		switch (buffType)
		{
		case BuffManager.BuffType.AtkSpeedClick:
			if (!BuffManager.inst.HasBuff(BuffManager.BuffType.AtkSpeed))
			{
				asm.OnAtkSpeedChange(atkSpeedSlideRate);
			}
			break;
		case BuffManager.BuffType.AtkSpeed:
			asm.OnAtkSpeedChange(atkSpeedRate);
			break;
		}
	}

	public void OnEndBuff(BuffManager.BuffType buffType)
	{
		switch (buffType)
		{
		case BuffManager.BuffType.AtkSpeedClick:
			if (BuffManager.inst.HasBuff(BuffManager.BuffType.AtkSpeed))
			{
				asm.OnAtkSpeedChange(atkSpeedRate);
			}
			else
			{
				asm.OnAtkSpeedChange(1f);
			}
			break;
		case BuffManager.BuffType.AtkSpeed:
			if (BuffManager.inst.HasBuff(BuffManager.BuffType.AtkSpeedClick))
			{
				asm.OnAtkSpeedChange(atkSpeedSlideRate);
			}
			else
			{
				asm.OnAtkSpeedChange(1f);
			}
			break;
		}
	}
}
