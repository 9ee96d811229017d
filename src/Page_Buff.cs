/*
 * Runs the buff window, which has two tabs. On the income tab, two timed buffs are bought with a
 * rewarded ad or with diamonds. On the time tab, which needs a level unlock, diamonds buy three
 * lumps of money, each worth a fixed number of seconds of current income. A lazily created
 * singleton loads its prefab; the base DoInit caches the child widgets, then this DoInit wires
 * every button and fills prices from the tables. DoShow opens the window, recomputes the money
 * amounts with Init and draws the chosen tab, and FixedUpdate keeps the buff bars and timers
 * current. Ad buttons store the buff in curType for AdsCallBack to grant.
 */
using UnityEngine;

public class Page_Buff : Page_BuffAutoProduce
{


    public enum IntoType
    {
        IncomeProps,
        TimeProps
    }

    private static Page_Buff _inst;
    /// <summary>
    /// The _money fields hold the current amounts for the three time-tab slots as large-number
    /// strings, set by Init. The _times fields hold the seconds multipliers, read once in DoInit.
    /// </summary>
    private string _money1;
    private string _money2;
    private string _money3;
    private int _times1;
    private int _times2;
    private int _times3;

    private string _secondMoney;

    /// <summary>
    /// Defaults to IncomeProps, so the first open shows the income tab unless ShowByType picked
    /// another.
    /// </summary>
    private IntoType intoType;

    private int buffAds;

    /// <summary>
    /// Set when a close starts so DoPauseKey does not start a second one; cleared on each DoShow.
    /// </summary>
    bool isClose;

    static string UIPath
    {
        get
        {
            return "Page_Buff";
        }
    }

    public static Page_Buff inst
    {
        get
        {
            // The first access loads the prefab and attaches this component to it; later accesses
            // return the same component.
            if (_inst == null)
            {
                GameObject obj = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath);
                _inst = obj.AddComponent<Page_Buff>();
            }
            return _inst;
        }
    }

    private BuffManager.BuffType curType;

    protected override void DoInit()
    {
        // Must run first, because the base DoInit fills the widget fields that every handler below
        // uses.
        base.DoInit();
        Close.OnClick = (go) =>
        {
            isClose = true;
            // The callback runs when CloseWindows finishes, passing AwardType.None to ShowEffect.
            UIUtils.CloseWindows(Tp, this, Shadow2, () =>
            {
                SingerObject<AwardManager>.inst.ShowEffect(AwardManager.AwardType.None);
            });
        };
        IncomeProps.OnClick = (go) =>
        {
            // Clicking the tab that is already active does nothing. Otherwise the two buttons swap
            // sprite and outline colour, and the panels switch.
            if (intoType != IntoType.IncomeProps)
            {
                SetSprite(IncomeProps.gameObject.GetComponent<UISprite>(), "ui_Illustration_button02");
                SetSprite(TimeProps.gameObject.GetComponent<UISprite>(), "ui_Illustration_button01");

                IncomeProps.transform.Find("Label").gameObject.GetComponent<UILabel>().effectColor = UIUtils.HexToColor("B87B23FF");
                TimeProps.transform.Find("Label").gameObject.GetComponent<UILabel>().effectColor = UIUtils.HexToColor("3653B4FF");
                IncomeWindow.gameObject.SetActive(true);
                TimeWindow.gameObject.SetActive(false);
                // The ad button effects restart each time the income panel is brought back.
                EFF1.Init();
                EFF2.Init();
                intoType = IntoType.IncomeProps;
            }
        };
        TimeProps.OnClick = (go) =>
        {
            if (intoType != IntoType.TimeProps)
            {
                // The time tab opens only once the highest map level meets the TimeTool unlock;
                // otherwise a tip is shown and the tab stays as it was.
                if (SingerObject<LevelUnlockMananger>.inst.IsUnlock(LevelUnlockMananger.UnlockFunction.TimeTool, SingerObject<GameSceneManager>.inst.GetMapMaxLvl()))
                {
                    SetSprite(IncomeProps.gameObject.GetComponent<UISprite>(), "ui_Illustration_button01");
                    SetSprite(TimeProps.gameObject.GetComponent<UISprite>(), "ui_Illustration_button02");
                    IncomeProps.transform.Find("Label").gameObject.GetComponent<UILabel>().effectColor = UIUtils.HexToColor("3653B4FF");
                    TimeProps.transform.Find("Label").gameObject.GetComponent<UILabel>().effectColor = UIUtils.HexToColor("B87B23FF");
                    IncomeWindow.gameObject.SetActive(false);
                    TimeWindow.gameObject.SetActive(true);
                    intoType = IntoType.TimeProps;
                }
                else
                {
                    // The tip text is description entry 0, formatted with the value and desc of
                    // unlock table entry 5.
                    var td = TableDescriptionList.inst.list[0];
                    var tu = TableLevelUnlockList.inst.list[5];
                    SingerObject<CTMessageManager>.inst.ShowTip(string.Format(SingerObject<LanguageManager>.inst.GetTxt(td.desc), tu.value, tu.desc), td);
                }
            }
        };
        Ads1.OnClick = (go) =>
        {
            // curType tells AdsCallBack which buff to grant when the ad reward comes back.
            curType = BuffManager.BuffType.AtkSpeed;
            // In test mode the buff is granted at once through AdsCallBack.
            if (CTProjectEntry.inst.IsTest)
            {
                AdsCallBack();
            }
            // adsType is set to Buff before the ad is requested; AdsCallBack sets it back to Null.
            CacheDate.instance.adsType = CacheDate.AdsType.Buff;
            Ads_Manager.instance.ShowRewardBasedVideo();

            // buffAds is a lifetime count of buff ad requests, kept in PlayerPrefs and sent as a
            // statistics event on each click.
            buffAds = PlayerPrefs.GetInt("buffAds");
            buffAds += 1;
            PlayerPrefs.SetInt("buffAds", buffAds);
            Sender_Statistics.instance.RecordCustomEvent("buffAds", PlayerPrefs.GetInt("buffAds"));
        };
        Ads2.OnClick = (go) =>
        {
            curType = BuffManager.BuffType.Three;
            if (CTProjectEntry.inst.IsTest)
            {
                AdsCallBack();
            }
            CacheDate.instance.adsType = CacheDate.AdsType.Buff;
            Ads_Manager.instance.ShowRewardBasedVideo();
            buffAds = PlayerPrefs.GetInt("buffAds");
            buffAds += 1;
            PlayerPrefs.SetInt("buffAds", buffAds);
            Sender_Statistics.instance.RecordCustomEvent("buffAds", PlayerPrefs.GetInt("buffAds"));
        };
        // Both diamond buttons charge the same diamonds_Buff price from row 0. The first grants
        // AtkSpeed for inc_Buff_Time, and the second grants the Three buff for inc_buff2_Time.
        IncomeDiamond1.OnClick = (go) =>
        {
            curType = BuffManager.BuffType.AtkSpeed;
            if (SingerObject<SLongMoneyManager>.inst.IsEnoughMoney(TableDiamondsExpendList.inst.list[0].diamonds_Buff.ToString(), SLongMoneyManager.MoneyType.Diamond))
            {
                SingerObject<SLongMoneyManager>.inst.UseMoney(TableDiamondsExpendList.inst.list[0].diamonds_Buff.ToString(), SLongMoneyManager.MoneyType.Diamond);
                SingerObject<BuffManager>.inst.AddBuff(BuffManager.BuffType.AtkSpeed, CTProjectEntry.gameSetting.inc_Buff_Time);
                SingerObject<AwardManager>.inst.AddEffect(AwardManager.AwardType.DoubleSpeed);
            }
            else
            {
                // With too few diamonds the diamond shop opens and no buff is granted.
                Page_Diamonds.inst.Show();
                Debug.LogError("金币不足");
            }
        };
        IncomeDiamond2.OnClick = (go) =>
        {
            curType = BuffManager.BuffType.Three;
            if (SingerObject<SLongMoneyManager>.inst.IsEnoughMoney(TableDiamondsExpendList.inst.list[0].diamonds_Buff.ToString(), SLongMoneyManager.MoneyType.Diamond))
            {
                SingerObject<SLongMoneyManager>.inst.UseMoney(TableDiamondsExpendList.inst.list[0].diamonds_Buff.ToString(), SLongMoneyManager.MoneyType.Diamond);
                SingerObject<BuffManager>.inst.AddBuff(BuffManager.BuffType.Three, CTProjectEntry.gameSetting.inc_buff2_Time);
                SingerObject<AwardManager>.inst.AddEffect(AwardManager.AwardType.Three);
            }
            else
            {
                Page_Diamonds.inst.Show();
                Debug.LogError("金币不足");
            }
        };
        TimeDiamond1.OnClick = (go) =>
        {
            // Test mode skips the price check and the charge. Otherwise the purchase stops when
            // diamonds run short, before any money is shown.
            if (!CTProjectEntry.inst.IsTest)
            {
                if (SingerObject<SLongMoneyManager>.inst.IsEnoughMoney(TableTimePropsList.inst.list[0].diamonds_TimeProps.ToString(), SLongMoneyManager.MoneyType.Diamond))
                {
                    SingerObject<SLongMoneyManager>.inst.UseMoney(TableTimePropsList.inst.list[0].diamonds_TimeProps.ToString(), SLongMoneyManager.MoneyType.Diamond);
                }
                else
                {
                    Page_Diamonds.inst.Show();
                    Debug.LogError("金币不足");
                    return;
                }
            }

            // Passes the amount Init last computed to GetMoneyWindow as Money1. Init then
            // recomputes all three amounts from the current income rate.
            GetMoneyWindow.inst.SetDataAndShow(_money1, SLongMoneyManager.MoneyType.Money1);
            Init();
        };
        TimeDiamond2.OnClick = (go) =>
        {
            if (!CTProjectEntry.inst.IsTest)
            {
                if (SingerObject<SLongMoneyManager>.inst.IsEnoughMoney(TableTimePropsList.inst.list[1].diamonds_TimeProps.ToString(), SLongMoneyManager.MoneyType.Diamond))
                {
                    SingerObject<SLongMoneyManager>.inst.UseMoney(TableTimePropsList.inst.list[1].diamonds_TimeProps.ToString(), SLongMoneyManager.MoneyType.Diamond);
                }
                else
                {
                    Page_Diamonds.inst.Show();
                    Debug.LogError("金币不足");
                    return;
                }
            }

            GetMoneyWindow.inst.SetDataAndShow(_money2, SLongMoneyManager.MoneyType.Money1);
            Init();
        };
        TimeDiamond3.OnClick = (go) =>
        {
            if (!CTProjectEntry.inst.IsTest)
            {
                if (SingerObject<SLongMoneyManager>.inst.IsEnoughMoney(TableTimePropsList.inst.list[2].diamonds_TimeProps.ToString(), SLongMoneyManager.MoneyType.Diamond))
                {
                    SingerObject<SLongMoneyManager>.inst.UseMoney(TableTimePropsList.inst.list[2].diamonds_TimeProps.ToString(), SLongMoneyManager.MoneyType.Diamond);
                }
                else
                {
                    Page_Diamonds.inst.Show();
                    Debug.LogError("金币不足");
                    return;
                }
            }

            GetMoneyWindow.inst.SetDataAndShow(_money3, SLongMoneyManager.MoneyType.Money1);
            Init();
        };

        // Prices are written to the labels only here, once per instance, and are not refreshed on
        // later shows.
        SetText(IncomeDiamondnNum1, TableDiamondsExpendList.inst.list[0].diamonds_Buff);
        SetText(IncomeDiamondnNum2, TableDiamondsExpendList.inst.list[0].diamonds_Buff);

        // The multipliers come from rows 0 to 2 of the time props table, one row per shop slot.
        // They must be set before Init runs, which DoShow guarantees.
        _times1 = TableTimePropsList.inst.list[0].getTimes;
        _times2 = TableTimePropsList.inst.list[1].getTimes;
        _times3 = TableTimePropsList.inst.list[2].getTimes;
        SetText(TimeDiamondNum1, TableTimePropsList.inst.list[0].diamonds_TimeProps);
        SetText(TimeDiamondNum2, TableTimePropsList.inst.list[1].diamonds_TimeProps);
        SetText(TimeDiamondNum3, TableTimePropsList.inst.list[2].diamonds_TimeProps);
    }

    protected override void DoShow()
    {
        isClose = false;

        // The effects restart in the open callback, once OpenWindows completes.
        UIUtils.OpenWindows(Tp, this, Shadow2, () =>
        {
            EFF1.Init();
            EFF2.Init();
        });

        // Init runs on every show, so the time-tab amounts follow the income rate at that moment.
        Init();

        SetText(Title.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Title.key));
        SetText(Content1.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Content1.key));
        SetText(Content2.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Content2.key));
        SetText(TimeLan1.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(TimeLan1.key));
        SetText(TimeLan2.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(TimeLan2.key));
        SetText(TimeLan3.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(TimeLan3.key));

        // The income case draws the time button greyed while TimeTool is still locked, matching
        // the gate in its click handler.
        switch (intoType)
        {
            case IntoType.IncomeProps:

                SetSprite(IncomeProps.gameObject.GetComponent<UISprite>(), "ui_Illustration_button02");
                IncomeProps.transform.Find("Label").gameObject.GetComponent<UILabel>().effectColor = UIUtils.HexToColor("B87B23FF");
                IncomeWindow.gameObject.SetActive(true);
                TimeWindow.gameObject.SetActive(false);
                if (SingerObject<LevelUnlockMananger>.inst.IsUnlock(LevelUnlockMananger.UnlockFunction.TimeTool, SingerObject<GameSceneManager>.inst.GetMapMaxLvl()))
                {
                    SetSprite(TimeProps.gameObject.GetComponent<UISprite>(), "ui_Illustration_button01");
                    TimeProps.transform.Find("Label").gameObject.GetComponent<UILabel>().effectColor = UIUtils.HexToColor("3653B4FF");
                }
                else
                {
                    SetSprite(TimeProps.gameObject.GetComponent<UISprite>(), "ui_common_button_gray");
                    TimeProps.transform.Find("Label").gameObject.GetComponent<UILabel>().effectColor = UIUtils.HexToColor("42404EFF");
                }
                break;
            case IntoType.TimeProps:
                SetSprite(IncomeProps.gameObject.GetComponent<UISprite>(), "ui_Illustration_button01");
                SetSprite(TimeProps.gameObject.GetComponent<UISprite>(), "ui_Illustration_button02");
                IncomeProps.transform.Find("Label").gameObject.GetComponent<UILabel>().effectColor = UIUtils.HexToColor("3653B4FF");
                TimeProps.transform.Find("Label").gameObject.GetComponent<UILabel>().effectColor = UIUtils.HexToColor("B87B23FF");
                IncomeWindow.gameObject.SetActive(false);
                TimeWindow.gameObject.SetActive(true);
                break;
            default:

                break;
        }
    }

    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }

    public void AdsCallBack()
    {
        // adsType goes back to Null first. A curType other than AtkSpeed or Three grants nothing.
        CacheDate.instance.adsType = CacheDate.AdsType.Null;
        if (curType == BuffManager.BuffType.AtkSpeed)
        {
            SingerObject<BuffManager>.inst.AddBuff(BuffManager.BuffType.AtkSpeed, CTProjectEntry.gameSetting.inc_Buff_Time);
            SingerObject<AwardManager>.inst.AddEffect(AwardManager.AwardType.DoubleSpeed);
        }
        else if (curType == BuffManager.BuffType.Three)
        {
            SingerObject<BuffManager>.inst.AddBuff(BuffManager.BuffType.Three, CTProjectEntry.gameSetting.inc_buff2_Time);
            SingerObject<AwardManager>.inst.AddEffect(AwardManager.AwardType.Three);
        }
    }

    void UpdateBuff()
    {
        // Each bar fills by remaining buff time over its cap in the game settings. For example,
        // 300 seconds left under a 600 second cap gives 0.5. The float cast makes the division
        // keep its fraction.
        BuffTime1.fillAmount = (float)SingerObject<BuffManager>.inst.GetBuffTime(BuffManager.BuffType.AtkSpeed) / GameSettingList.inst.list[0].lim_Buff_Time;
        BuffTime2.fillAmount = (float)SingerObject<BuffManager>.inst.GetBuffTime(BuffManager.BuffType.Three) / GameSettingList.inst.list[0].lim_Buff2_Time;

        SetText(TimeLabel1, UIUtils.TransformSecond(SingerObject<BuffManager>.inst.GetBuffTime(BuffManager.BuffType.AtkSpeed)));
        SetText(TimeLabel2, UIUtils.TransformSecond(SingerObject<BuffManager>.inst.GetBuffTime(BuffManager.BuffType.Three)));

    }

    /// <summary>
    /// Runs on every fixed step, so the bars and timer labels stay current while the component is
    /// active.
    /// </summary>
    void FixedUpdate()
    {
        UpdateBuff();
    }

    /// <summary>
    /// Setting the tab before Show lets DoShow's switch draw that tab.
    /// </summary>
    public void ShowByType(IntoType _intoType)
    {
        intoType = _intoType;
        Show();
    }

    public void Init()
    {
        // Each amount is income per second times the slot's seconds. For example, 50 per second
        // with a multiplier of 600 gives 30000, which is then formatted with units for its label.
        _secondMoney = SingerObject<GetMoneyManager>.inst.GetMoneyPerSecond(false);

        _money1 = SLongNumberCalculator.multiply(_secondMoney, _times1);
        _money2 = SLongNumberCalculator.multiply(_secondMoney, _times2);
        _money3 = SLongNumberCalculator.multiply(_secondMoney, _times3);

        SetText(money1, SingerObject<SLongUnitTransform>.inst.Transform(_money1));
        SetText(money2, SingerObject<SLongUnitTransform>.inst.Transform(_money2));
        SetText(money3, SingerObject<SLongUnitTransform>.inst.Transform(_money3));
    }

    public override void DoPauseKey()
    {
        // The flag stops a second close from starting while one is already under way.
        if (!isClose)
        {
            isClose = true;
            UIUtils.CloseWindows(Tp, this, Shadow2, () =>
            {
                SingerObject<AwardManager>.inst.ShowEffect(AwardManager.AwardType.None);
            });
        }
    }
}
