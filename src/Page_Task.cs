/*
 * A lazily loaded singleton page. DoInit wires the close buttons, the list's item hooks and a
 * task-complete listener once. DoShow opens the page and fills it, and Init rebuilds every row
 * from TaskManager. InitTask then sets each row's texts, progress and claim state.
 */
using UnityEngine;

/// <summary>
/// Task (achievement) page: one row per task of table/Task, in table order, with the texts of its
/// TaskClassify row, the reward, the progress of its type, and a claim button once it is completed;
/// a claimed task shows the got marker instead.
/// </summary>
public class Page_Task : Page_TaskAutoProduce
{
    private static Page_Task _inst;
    /// <summary>
    /// Set once a close starts, so the back key does not start a second close. DoShow clears it.
    /// </summary>
    private bool isClose;

    private static string UIPath
    {
        get
        {
            return "Page_Task";
        }
    }

    public static Page_Task inst
    {
        get
        {
            if (_inst == null)
            {
                // The first access places a copy of the prefab under the UI root and adds this
                // component to it.
                var go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = go.AddComponent<Page_Task>();
            }
            return _inst;
        }
    }

    protected override void DoInit()
    {
        base.DoInit();
        // CanClose is read once at init. The Close button always closes.
        if (UIUtils.CanClose)
        {
            Shadow.OnClick = (GameObject _) =>
            {
                isClose = true;
                UIUtils.CloseWindows(Tp, this, Shadow2);
            };
        }
        Close.OnClick = (GameObject _) =>
        {
            isClose = true;
            UIUtils.CloseWindows(Tp, this, Shadow2);
        };
        // Runs once per new item copy and caches its children under keys. InitTask reads them back
        // under the same keys.
        taskView.OnInitItemEvent = (ListItem it) =>
        {
            it.AddCustomObj("desc", it.transform.Find("desc").GetComponent<UILabel>());
            it.AddCustomObj("desc2", it.transform.Find("desc2").GetComponent<UILabel>());
            it.AddCustomObj("type", it.transform.Find("type").GetComponent<UISprite>());
            it.AddCustomObj("award", it.transform.Find("award").GetComponent<UILabel>());
            it.AddCustomObj("total", it.transform.Find("total/Label").GetComponent<UILabel>());
            it.AddCustomObj("bg", it.transform.Find("total/bg").GetComponent<UISprite>());
            it.AddCustomObj("claim", it.transform.Find("claim").GetComponent<CKButton>());
            it.AddCustomObj("claimLab", it.transform.Find("claim/Label").GetComponent<UILabel>());
            it.AddCustomObj("claimLan", it.transform.Find("claim/Label").GetComponent<LanguageComponent>());
            it.AddCustomObj("get", it.transform.Find("get").gameObject);
        };
        taskView.OnDisplayItemEvent = (ListItem it, object obj) =>
        {
            InitTask(it, obj as Task);
        };
        // A task completed while the page is open (a boss killed, a merge) shows its claim button
        // at once.
        SingerObject<EventDispatcher>.inst.AddEvent(EventKey.NotifyTaskComplete, (obj) =>
        {
            // The listener stays registered after the page closes, so it only refreshes while the
            // page is showing.
            if (isShowing)
            {
                Init();
            }
        });
    }

    protected override void DoShow()
    {
        isClose = false;
        UIUtils.OpenWindows(Tp, this, Shadow2);
        // The title is looked up again on every show, so a change of language takes effect.
        SetText(Title.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Title.key));
        Init();
    }

    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }

    private void Init()
    {
        taskView.SetData(SingerObject<TaskManager>.inst.GetTasks());
    }

    private void InitTask(ListItem it, Task t)
    {
        TaskManager tm = SingerObject<TaskManager>.inst;
        // A task with no TaskClassify row shows empty texts.
        TaskClassify tc = TaskClassifyList.inst.list.Find(c => c.id == t.type);
        // The texts may be formats of the target count {0} and the level {1}.
        SetText(it.GetCustomObj<UILabel>("desc"), tc == null ? string.Empty : string.Format(SingerObject<LanguageManager>.inst.GetTxt(tc.desc), t.value, t.value2));
        SetText(it.GetCustomObj<UILabel>("desc2"), tc == null ? string.Empty : string.Format(SingerObject<LanguageManager>.inst.GetTxt(tc.desc2), t.value, t.value2));
        // Reward ids are offset by 20000, so 20001 maps to MoneyType 1, Diamond.
        SetSprite(it.GetCustomObj<UISprite>("type"), GetMoneyIcon((SLongMoneyManager.MoneyType)(t.rewardId - 20000)));
        SetText(it.GetCustomObj<UILabel>("award"), "x" + t.rewardCount);
        // Progress stops at the target, e.g. 5 kills of 3 read 3/3.
        int cur = Mathf.Min(tm.GetTypeValue(t.type), t.value);
        SetText(it.GetCustomObj<UILabel>("total"), cur + "/" + t.value);
        // For example, 2 of 4 fills half the bar. A target of zero or less shows a full bar.
        it.GetCustomObj<UISprite>("bg").fillAmount = t.value <= 0 ? 1f : (float)cur / (float)t.value;
        SetText(it.GetCustomObj<UILabel>("claimLab"), SingerObject<LanguageManager>.inst.GetTxt(it.GetCustomObj<LanguageComponent>("claimLan").key));
        bool got = tm.IsGotAward(t);
        UtilsGameObject.SetActive(it.GetCustomObj<GameObject>("get"), got);
        // The claim button shows only for a completed task that has not been claimed. A claimed
        // task shows the got marker instead.
        UtilsGameObject.SetActive(it.GetCustomObj<CKButton>("claim"), !got && tm.IsCompleted(t));
        // The handler is replaced on every display, so a reused row acts on the task it shows now.
        it.GetCustomObj<CKButton>("claim").OnClick = (GameObject _) =>
        {
            // GetAward pays only a completed, unclaimed task, so a second click pays nothing.
            if (tm.GetAward(t))
            {
                // Refilling the list moves the row to its got state.
                Init();
            }
        };
    }

    private string GetMoneyIcon(SLongMoneyManager.MoneyType mt)
    {
        switch (mt)
        {
            case SLongMoneyManager.MoneyType.Diamond:
                return "ui_common_icon_diamond";
            case SLongMoneyManager.MoneyType.Sp:
                return "ui_common_icon_upgrades";
            default:
                return "ui_common_icon_coin";
        }
    }

    public override void DoPauseKey()
    {
        // The back key closes the page only if no close is already under way.
        if (!isClose)
        {
            isClose = true;
            UIUtils.CloseWindows(Tp, this, Shadow2);
        }
    }
}
