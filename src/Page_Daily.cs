/*
 * Shows a daily-task window with three rows, each drawn from the matching DailyTaskList entry and
 * the progress counts in CacheDate.dailyList. The single instance is made the first time inst is
 * read, by loading the UI prefab and attaching this component to it. DoShow opens the window,
 * localizes the title and claim labels, then calls Init to draw the rows. Each claim button marks
 * its task completed in CacheDate and calls Init again, so that row switches from claim to got.
 * The isClose flag records that a close has started, so the pause key does not close the window
 * twice.
 */
using UnityEngine;

public class Page_Daily : Page_DailyAutoProduce
{
    private static Page_Daily _inst;
    private bool isClose;


    private static string UIPath
    {
        get
        {
            return "Page_Daily";
        }
    }
    public static Page_Daily inst
    {
        get
        {
            if (_inst == null)
            {
                var go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = go.AddComponent<Page_Daily>();
            }
            return _inst;
        }
    }


    /// <summary>
    /// Runs base.DoInit first so the button fields are filled before handlers are attached to them.
    /// </summary>
    protected override void DoInit()
    {
        base.DoInit();
        Close.OnClick = (GameObject _) =>
        {
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2);
        };
        claim1.OnClick = (GameObject _) =>
        {
            CacheDate.instance.Completed(CacheDate.DailyTask.Synthesis);
            Init();
        };
        claim2.OnClick = (GameObject _) =>
        {
            CacheDate.instance.Completed(CacheDate.DailyTask.Ads);
            Init();
        };
        claim3.OnClick = (GameObject _) =>
        {
            CacheDate.instance.Completed(CacheDate.DailyTask.Sign);
            Init();
        };
    }

    protected override void DoShow()
    {
        isClose = false;
        UIUtils.OpenWindows(Ts, this, Shadow2);
        SetText(Title.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Title.key));
        SetText(Claim1.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Claim1.key));
        SetText(Claim2.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Claim2.key));
        SetText(Claim3.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Claim3.key));
        Init();
    }


    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }
    /// <summary>
    /// Draws rows 0 to 2 in place. claim1, claim2 and claim3 complete Synthesis, Ads and Sign,
    /// while InitDaily checks IsCompleted on the row index cast to DailyTask, so the enum values
    /// and the DailyTaskList order have to agree with this row order.
    /// </summary>
    private void Init()
    {
        InitDaily(daily1, 0);
        InitDaily(daily2, 1);
        InitDaily(daily3, 2);
    }
    private void InitDaily(Transform it, int index)
    {
        it.Find("desc").GetComponent<LanguageComponent>().key = DailyTaskList.inst.list[index].desc1;
        SetText(it.Find("desc").GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(it.Find("desc").GetComponent<LanguageComponent>().key));

        SetSprite(it.Find("type").GetComponent<UISprite>(), DailyTaskList.inst.list[index].moneyType.ToString());
        SetText(it.Find("award").GetComponent<UILabel>(), "x" + DailyTaskList.inst.list[index].bonusValue);
        SetText(it.Find("total/Label").GetComponent<UILabel>(), CacheDate.instance.dailyList[index] + "/" + DailyTaskList.inst.list[index].value);
       // The fill ratio is progress over target, e.g. 3 of 5 gives 0.6; both casts to float keep
       // the division from truncating to 0.
       it.Find("total/bg").GetComponent<UISprite>().fillAmount = (float)CacheDate.instance.dailyList[index] /  (float)DailyTaskList.inst.list[index].value;
        // A completed task shows only the got marker. Otherwise the claim button appears once
        // progress reaches the target, e.g. 5 of 5, and both stay hidden below it.
        if (!CacheDate.instance.IsCompleted((CacheDate.DailyTask)index))
        {
            it.Find("get").GetComponent<Transform>().gameObject.SetActive(false);


            if (CacheDate.instance.dailyList[index] >= DailyTaskList.inst.list[index].value)
            {
                it.Find("claim").GetComponent<Transform>().gameObject.SetActive(true);
            }
            else
            {
                it.Find("claim").GetComponent<Transform>().gameObject.SetActive(false);
            }
        }
        else
        {
            it.Find("get").GetComponent<Transform>().gameObject.SetActive(true);
            it.Find("claim").GetComponent<Transform>().gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Closes once through the tween; later presses while isClose is set are ignored until DoShow
    /// clears the flag.
    /// </summary>
    public override void DoPauseKey()
    {
        if (!isClose)
        {
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2);
        }
    }
}
