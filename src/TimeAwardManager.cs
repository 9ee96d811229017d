/*
 * Runs the timed gift that flies across the screen and hands out spree-table awards. Init acts
 * only once and adds a CutDown to the flying object's parent. When the countdown ends the object
 * starts moving if the optional condition allows; otherwise the same countdown restarts. When a
 * flight ends, a new delay between rewardTime1 and rewardTime2 is drawn. Clicking the object stops
 * it and opens Page_Fixed.
 */
using System;
using UnityEngine;

public class TimeAwardManager : SingerObject<TimeAwardManager>
{

    Func<bool> CanPlayCondition;
    FlyRoundLineComponent flyCom;
    CutDown cd;
    float cdTime;
    bool isInit = false;
    public void Init(FlyRoundLineComponent com, Func<bool> _canPlayCondition = null)
    {
        if (isInit)
        {
            return;
        }
        isInit = true;
        CanPlayCondition = _canPlayCondition;
        // isInit is already set, so after a call with a null component later Init calls return
        // early and no timer starts.
        if (com == null)
        {
            return;
        }
        cdTime = CTProjectEntry.gameSetting.rewardTime1;
        flyCom = com;
        flyCom.OnEnd = () =>
        {
            cdTime = UnityEngine.Random.Range(CTProjectEntry.gameSetting.rewardTime1, CTProjectEntry.gameSetting.rewardTime2);
            cd.StartCutDown(cdTime);
        };
        cd = flyCom.transform.parent.gameObject.AddComponent<CutDown>();
        cd.OnTimeEnd = (_cd) =>
        {
            if (CanPlayCondition == null || (CanPlayCondition != null && CanPlayCondition()))
            {
                flyCom.StartMove();
            }
            else
            {
                cd.StartCutDown(cdTime);
            }
        };
        cd.StartCutDown(cdTime);
        UtilsGameObject.SetActive(flyCom, false);
        UtilsNGUI.SetOnClick(flyCom.gameObject, _go =>
        {
            flyCom.StopMove();
            Page_Fixed.inst.Show();
        });
    }

    public void GetAward(int index)
    {
        // An index with no table row gives no award; coin awards are sized by the current map's
        // income.
        var data = TableSpreeList.inst.list.GetByIndex(index);
        if (data != null)
        {
            SingerObject<AwardManager>.inst.AddAward((AwardManager.AwardType)data.award_id, data.award_value, SingerObject<GameSceneManager>.inst.curMap);
        }
    }
}
