/*
 * Runs two countdowns on its own GameObject, one for a money reward and one for a gift package.
 * Each fires its event at its end when its optional condition allows. Init takes effect once;
 * later calls are ignored. ResetMoneyAward restarts the money countdown from the setting. GetAward
 * grants the award of the TableSpree row at an index on the current map.
 */
using System;
using UnityEngine;

public class TimeAwardNewManager : SingerMonoObject<TimeAwardNewManager>
{
	#region 事件
	public Action OnAwardMoneyTimeEnd;
	public Action OnAwardPackageTimeEnd;

	#endregion

	#region 条件
	/// <summary>
	/// Left null, the matching event fires at every end of its countdown.
	/// </summary>
	System.Func<bool> CanPlayCondition;
	System.Func<bool> CanPlayCondition2;
	#endregion

	#region 内部变量 
	/// <summary>
	/// 金币奖励计时器
	/// </summary>
	CutDown cd;
	/// <summary>
	/// 狂欢礼包计时器
	/// </summary>
	CutDown cd2;

	float cdTime;
	float cdTime2;

	bool isInit;
	#endregion
	public TimeAwardNewManager()
	{
	}

	public void Init(System.Func<bool> _canPlayCondition = null, System.Func<bool> _canPlayCondition2 = null)
	{
		if (isInit) return;
		isInit = true;

		CanPlayCondition = _canPlayCondition;
		CanPlayCondition2 = _canPlayCondition2;
		// Both durations come from gameSetting at Init.
		cdTime = CTProjectEntry.gameSetting.rewardTime1;
        cdTime2 = CTProjectEntry.gameSetting.spreeTime1;

		cd = base.gameObject.AddComponent<CutDown>();
		cd.OnTimeEnd = delegate (CutDown _cd)
		{
			// A null condition lets the event fire; otherwise the condition must return true at
			// that moment.
			if (CanPlayCondition == null || (CanPlayCondition != null && CanPlayCondition()))
			{
				UtilsEvent.Excute(OnAwardMoneyTimeEnd);
			}
		};
		cd.StartCutDown(cdTime, true);

		cd2 = base.gameObject.AddComponent<CutDown>();
		cd2.OnTimeEnd = delegate (CutDown _cd)
		{
			if (CanPlayCondition2 == null || (CanPlayCondition2 != null && CanPlayCondition2()))
			{
				UtilsEvent.Excute(OnAwardPackageTimeEnd);
			}
		};
		cd2.StartCutDown(cdTime2, true);

		// game is assigned only after both countdowns have been started.
		cd.game = CTProjectEntry.inst.game;
		cd2.game = CTProjectEntry.inst.game;
    }

	/// <summary>
	/// 重置金币奖励
	/// </summary>
	public void ResetMoneyAward()
	{
        // Before Init there is no countdown, so the reset does nothing.
        if (cd != null)
        {
			// rewardTime1 is read again, so a changed setting applies from this reset on.
			cdTime = CTProjectEntry.gameSetting.rewardTime1;
            cd.StartCutDown(cdTime, true);
        }
	}

	public void GetAward(int index)
	{
		TableSpree spree = UtilsCollections.GetByIndex(TableSpreeList.inst.list, index);
		// When no row comes back for the index, nothing is granted.
		if (spree != null)
		{
			SingerObject<AwardManager>.inst.AddAward((AwardManager.AwardType)spree.award_id, spree.award_value, SingerObject<GameSceneManager>.inst.curMap);
		}
	}
}
