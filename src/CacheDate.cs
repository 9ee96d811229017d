/*
 * Keeps per-day player state in PlayerPrefs: a count of days played, the last play date, roulette
 * spins, and a progress count and claim flag for each daily task. On Awake it registers itself as
 * the static instance and loads the task lists. If the stored date is missing or earlier than
 * today, it starts a new day: it adds one to Days, stores today's date, zeroes every task, grants
 * VIP diamonds, sets roulette spins to three and counts a sign-in. Other code then calls
 * UpdateDailyTask to add progress and Completed to claim a reward, and reads IsCompleted or
 * HaveCompleted. The task lists are indexed by the DailyTask value, so DailyTaskList must keep the
 * same row order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CacheDate : MonoBehaviour
{

    public enum AdsType
    {
        Null,
        Buff,
        Defeat,
        Fixed,
        LevelUp,
        Offline,
        Roulette,
        Shop,
        Victory,
        Rare
    }

    /// <summary>
    /// Each value is also an index into dailyList, dailyFlagList and DailyTaskList.inst.list. Its
    /// name is the PlayerPrefs key for the count, and the name with "Flag" appended is the key for
    /// the claim flag.
    /// </summary>
    public enum DailyTask
    {
        Synthesis,
        Ads,
        Sign,
    }

    private string format = "yyyy-MM-dd";

    public static CacheDate instance;
    public Action OnDailyCompleted;

    public List<int> dailyList;
    public List<int> dailyFlagList;
    /// <summary>
    /// Zero is read as not loaded, so while the stored value is zero every get reads PlayerPrefs
    /// again. Each setter writes through at once; RouletteTimes and FB follow the same pattern.
    /// </summary>
    public int Days
    {
        get
        {
            if (_days == 0)
            {
                _days = PlayerPrefs.GetInt("Days");
            }
            return _days;
        }
        set
        {
            _days = value;
            PlayerPrefs.SetInt("Days", _days);
        }
    }

    public string Date
    {
        get
        {
            // An empty string counts as not loaded, the same as null.
            if (_date == null || _date == string.Empty)
            {
                _date = PlayerPrefs.GetString("Date");
            }
            return _date;
        }
        set
        {
            _date = value;
            PlayerPrefs.SetString("Date", _date);
        }
    }

    public int RouletteTimes
    {
        get
        {
            if (_rouletteTimes == 0)
            {
                _rouletteTimes = PlayerPrefs.GetInt("RouletteTimes");
            }
            return _rouletteTimes;
        }
        set
        {
            _rouletteTimes = value;
            PlayerPrefs.SetInt("RouletteTimes", _rouletteTimes);
        }
    }

    public int FB
    {
        get
        {
            if (_fb == 0)
            {
                _fb = PlayerPrefs.GetInt("FB");
            }
            return _fb;
        }
        set
        {
            _fb = value;
            PlayerPrefs.SetInt("FB", _fb);
        }
    }
    private int _days;
    private string _date;
    private int _rouletteTimes;
    private int _fb;

    public AdsType adstype;
    public AdsType adsType
    {
        get
        {
            return adstype;
        }
        set
        {
            adstype = value;
        }
    }



    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void Awake()
    {
        instance = this;
        GetDailyTask();
        // A stored date starts a new day only when today's calendar date is later. A gap of two
        // days still adds only one to Days, and a clock set back gives a negative difference and
        // changes nothing.
        if (Date != null && Date != string.Empty)
        {
            // Convert.ToDateTime parses the yyyy-MM-dd string that the new-day branches write.
            DateTime date = Convert.ToDateTime(Date);

            DateTime nowDate = DateTime.Now;
            int differ = (nowDate.Date - date.Date).Days;
            if (differ > 0)
            {
                Days += 1;
                Date = nowDate.ToString(format);
                ResetDailyTask();
                CheckVip();
                RouletteTimes = 3;
                UpdateDailyTask(DailyTask.Sign);
            }
        }
        else
        {
            // No stored date means nothing has been saved yet, so the same new-day steps run.
            Days += 1;
            Date = DateTime.Now.ToString(format);
            ResetDailyTask();
            CheckVip();
            RouletteTimes = 3;
            UpdateDailyTask(DailyTask.Sign);
        }
    }

    private void GetDailyTask()
    {
        dailyList = new List<int>();
        dailyFlagList = new List<int>();
        foreach (DailyTask item in Enum.GetValues(typeof(DailyTask)))
        {
            // A missing key reads as 0, so a task with no saved progress starts with no count and
            // no claim.
            dailyList.Add(PlayerPrefs.GetInt(item.ToString()));
            dailyFlagList.Add(PlayerPrefs.GetInt(item.ToString() + "Flag"));
        }
    }

    public void UpdateDailyTask(DailyTask dt)
    {
        // The count keeps rising past the target, and OnDailyCompleted is raised on every update
        // at or above it, not only the first.
        dailyList[(int)dt]+=1;
        PlayerPrefs.SetInt(dt.ToString(), dailyList[(int)dt]);
        if (dailyList[(int)dt] >= DailyTaskList.inst.list[(int)dt].value)
        {
			UtilsEvent.Excute(OnDailyCompleted);
        }
    }

    private void ResetDailyTask()
    {
        dailyList = new List<int>();
        dailyFlagList = new List<int>();
        foreach (DailyTask item in Enum.GetValues(typeof(DailyTask)))
        {
            PlayerPrefs.SetInt(item.ToString(), 0);
            PlayerPrefs.SetInt(item.ToString() + "Flag", 0);
            dailyList.Add(0);
            dailyFlagList.Add(0);
        }
    }

    public void Completed(DailyTask dt)
    {
        // The claim is marked before the reward window opens. The table's moneyType is shifted
        // down by 20000 before the cast, so the table must hold the enum value plus 20000.
        dailyFlagList[(int)dt] = 1;
        PlayerPrefs.SetInt(dt.ToString() + "Flag", 1);

        GetMoneyWindow.inst.SetDataAndShow(DailyTaskList.inst.list[(int)dt].bonusValue.ToString(), (SLongMoneyManager.MoneyType)(DailyTaskList.inst.list[(int)dt].moneyType - 20000));
    }

    public bool IsCompleted(DailyTask dt)
    {
        if (dailyFlagList[(int)dt] == 1)
        {
            return true;
        }
        return false;
    }

    public bool HaveCompleted()
    {
        for (int i = 0; i < dailyFlagList.Count; i++)
        {
            // Returns true when any task has reached its target but its reward has not been
            // claimed yet.
            if (dailyFlagList[i] == 0 && dailyList[i] >= DailyTaskList.inst.list[i].value)
            {
                return true;
            }
        }
        return false;
    }

    public void CheckVip()
    {
        // Called only from the new-day branches of Awake, so a VIP player gets the daily diamonds
        // once per new day.
        if (SingerObject<PlayerInfo>.inst.IsVip)
        {
            SingerObject<SLongMoneyManager>.inst.AddMoney(GameSettingList.inst.list[0].Vip_DailyDiamonds.ToString(), SLongMoneyManager.MoneyType.Diamond);
        }
    }
}
