/*
 * Decides, at start and each time the app resumes, whether accumulated offline earnings are shown
 * on the offline page or credited at once. On pause it saves the time to PlayerPrefs; on resume it
 * compares that time to now. An absence longer than offLineShowTime seconds goes through
 * StartCheck and may show the page, while a shorter one is credited silently. It drives
 * OffLineMoneyManager by setting per-second income before reading the amount, calling
 * ContinueOffline on pause and StopCal on resume.
 */
using UnityEngine;

public class OffLineCheckComponent : SingerMonoObject<OffLineCheckComponent>
{
    private bool isInit;
    /// <summary>
    /// Optional gate. When it is null or returns true the page is shown; otherwise the amount is
    /// credited with no page.
    /// </summary>
    public System.Func<bool> CanShow;
    private long curOffLineTime;
    private string zero = "0";
    /// <summary>
    /// Seconds of absence needed before the page can appear; StartCheck overwrites this from the
    /// game settings.
    /// </summary>
    private int offLineShowTime = 600;

    public void StartCheck(EarningsKindManager.EarningsKindType ekt = EarningsKindManager.EarningsKindType.Max)
    {
        curOffLineTime = 0;
        // Reads back the pause time saved by an earlier session. If the text does not parse,
        // TryParse leaves curOffLineTime at 0, so the absence counts as very long.
        string str = PlayerPrefs.GetString("_curOffLineTime", "0");
        offLineShowTime = CTProjectEntry.gameSetting.offline_PopUpTime;
        long.TryParse(str, out curOffLineTime);

        if (!CTProjectEntry.inst.IsGuiding)
        {
            // Per-second income must be stored before reading the amount, because GetOffLineMoney
            // multiplies each kind's unit from OffLineUnitCalculate by its seconds.
            OffLineUnitCalculate.Set(GetMoneyManager.inst.GetMoneyPerSecondDic());
            string mStr;
            // The default Max sums all kinds. A specific kind reads only that kind, with isGet
            // false, so no double time is spent.
            if (ekt == EarningsKindManager.EarningsKindType.Max)
            {
                mStr = OffLineMoneyManager.inst.GetOffLineMoney();
            }
            else
            {
                mStr = OffLineMoneyManager.inst.GetOffLineMoney(ekt, false);
            }
            if (!string.IsNullOrEmpty(mStr)  && mStr != zero)
            {
                if (UtilsTime.GetNowSecond() - curOffLineTime > offLineShowTime)
                {
                    if (CanShow == null || CanShow())
                        Page_Offline.inst.SetDataAndShow(mStr);
                    else
                        OffLineMoneyManager.inst.TakeOffLineMoneyKown(mStr);
                }
                else
                {
                    OffLineMoneyManager.inst.TakeOffLineMoneyKown(mStr);//小时间补全这个道理，直接领取
                }

            }
        }
        // The checks above run on every call, but DontDestroyOnLoad is applied only on the first.
        if (isInit)
        {
            return;
        }
        isInit = true;

        DontDestroyOnLoad(gameObject);
    }
    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            // Resume handling waits until StartCheck has run once.
            if (isInit)
            {
                if (UtilsTime.GetNowSecond() - curOffLineTime > offLineShowTime)
                {
                    StartCheck();
                }
                else
                {
                    OffLineUnitCalculate.Set(GetMoneyManager.inst.GetMoneyPerSecondDic());
                    string mStr = OffLineMoneyManager.inst.GetOffLineMoney();
                    if (!string.IsNullOrEmpty(mStr) && mStr != zero)
                    {
                        OffLineMoneyManager.inst.TakeOffLineMoneyKown(mStr);//小时间补全这个道理，直接领取
                    }
                }
                // Freezes the offline clocks while the game is in the foreground. When money was
                // just credited, each start time was reset to now, so the banked span is near
                // zero.
                OffLineMoneyManager.inst.StopCal();
            }
        }
        else
        {
            // Records the pause moment both in memory and in PlayerPrefs, and restarts the offline
            // clocks from now.
            curOffLineTime = UtilsTime.GetNowSecond();
            OffLineMoneyManager.inst.ContinueOffline();
            PlayerPrefs.SetString("_curOffLineTime", "" + curOffLineTime);
        }
    }


}
