/*
 * Lucky-spin window. It shows six prize descriptions from TableLuckSpinList, the remaining spin
 * count out of 3 and a diamond price, and it will not close while Roulette.instance.isWork is
 * true. When the wheel stops, FinishCallBack receives a 1-based slot id and maps that table row's
 * award_id to an AwardManager.AwardType, then passes the prize to Page_Award. Coin prizes are
 * scaled from current income per second, diamond prizes pass the raw value, and every other type
 * is granted right away through GetAward. ExpendTimes lowers the stored spin count, and isClose,
 * reset on show, stops the back key from closing twice.
 */
using System;
using UnityEngine;

public class Page_Roulette : Page_RouletteAutoProduce
{
    static Page_Roulette _inst;
    private int _id;
    private bool isClose;

    static string UIPath { get { return "Page_Roulette"; } }
    public static Page_Roulette inst
    {
        get
        {
            if (_inst == null)
            {
                GameObject go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = go.AddComponent<Page_Roulette>();
            }
            return _inst;
        }
    }
    protected override void DoInit()
    {
        base.DoInit();
        // Backdrop taps can close the window only if UIUtils.CanClose was true when DoInit ran;
        // the check is not repeated later.
        if (UIUtils.CanClose)
        {
            Shadow.OnClick = (go) =>
            {
                if (!Roulette.instance.isWork)
                {
                    isClose = true;
                    UIUtils.CloseWindows(this.Ts, this, Shadow2, null);
                }
            };
        }
        Close.OnClick = (go) =>
        {
            if (!Roulette.instance.isWork)
            {
                isClose = true;
                UIUtils.CloseWindows(this.Ts, this, Shadow2, null);
            }
        };
        // The spin price comes from the first row of the diamond cost table. It is set once at
        // init, not on each show.
        SetText(diamond, TableDiamondsExpendList.inst.list[0].diamonds_LuckySpin.ToString());
    }
    protected override void DoShow()
    {
        isClose = false;
        UIUtils.OpenWindows(this.Ts, this, Shadow2, () => { EFF.Init(); }, true);
        SetText(Title.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Title.key));
        SetText(AdsLan.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(AdsLan.key));
        // The 3 is fixed text and RouletteTimes is shown as stored, e.g. 2 gives "2/3".
        SetText(Times, CacheDate.instance.RouletteTimes + "/3");
        // Labels award1 to award6 read table rows 0 to 5, so the table needs at least six rows.
        SetText(award1, SingerObject<LanguageManager>.inst.GetTxt(TableLuckSpinList.inst.list[0].desc));
        SetText(award2, SingerObject<LanguageManager>.inst.GetTxt(TableLuckSpinList.inst.list[1].desc));
        SetText(award3, SingerObject<LanguageManager>.inst.GetTxt(TableLuckSpinList.inst.list[2].desc));
        SetText(award4, SingerObject<LanguageManager>.inst.GetTxt(TableLuckSpinList.inst.list[3].desc));
        SetText(award5, SingerObject<LanguageManager>.inst.GetTxt(TableLuckSpinList.inst.list[4].desc));
        SetText(award6, SingerObject<LanguageManager>.inst.GetTxt(TableLuckSpinList.inst.list[5].desc));
    }
    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }

    public void FinishCallBack(int id)
    {
        _id = id;
        try
        {
            // id is 1-based, so slot 1 reads row 0.
            AwardManager.AwardType awardType = (AwardManager.AwardType)TableLuckSpinList.inst.list[id - 1].award_id;
            switch (awardType)
            {
                case AwardManager.AwardType.OneHourCoin:
                    // One-hour coins are the per-second income on the current map multiplied by
                    // award_value * 3600; award_value 2 multiplies income by 7200.
                    // SLongNumberCalculator returns the product as a string.
                    string oneHourCoin = SLongNumberCalculator.multiply(SingerObject<GetMoneyManager>.inst.GetMoneyPerSecond(SingerObject<GameSceneManager>.inst.curMap, true), TableLuckSpinList.inst.list[id - 1].award_value * 60 * 60);
                    Page_Award.inst.SetDataAndShow(_id, TableLuckSpinList.inst.list[_id - 1].desc, oneHourCoin, true);
                    break;
                case AwardManager.AwardType.OneMinueCoin:
                    // Same calculation with 60 seconds per unit, e.g. award_value 5 gives 300
                    // seconds of income.
                    string oneMinueCoin = SLongNumberCalculator.multiply(SingerObject<GetMoneyManager>.inst.GetMoneyPerSecond(SingerObject<GameSceneManager>.inst.curMap, true), TableLuckSpinList.inst.list[id - 1].award_value * 60);
                    Page_Award.inst.SetDataAndShow(_id, TableLuckSpinList.inst.list[_id - 1].desc, oneMinueCoin, true);
                    break;
                case AwardManager.AwardType.Diamond:
                    // Diamond prizes pass the raw award_value as text and false as the last
                    // argument; the coin and default cases pass true.
                    Page_Award.inst.SetDataAndShow(_id, TableLuckSpinList.inst.list[_id - 1].desc, TableLuckSpinList.inst.list[id - 1].award_value + "", false);
                    break;
                default:
                    // Other prize types are granted here at once, and Page_Award gets an empty
                    // amount.
                    GetAward(awardType, _id);
                    Page_Award.inst.SetDataAndShow(_id, TableLuckSpinList.inst.list[_id - 1].desc, string.Empty, true);
                    break;
            }
        }
        catch (Exception)
        {
            // Logs which id failed and rethrows, so the caller still receives the original
            // exception, e.g. for an id outside 1 to the row count.
            Debug.LogError("第" + id + "号奖励出错");
            throw;
        }


    }
    public void GetAward(AwardManager.AwardType awardType, int id)
    {
        // Grants award_value of the given type on the current map. id is 1-based, as in
        // FinishCallBack.
        SingerObject<AwardManager>.inst.AddAward(awardType, TableLuckSpinList.inst.list[id - 1].award_value, SingerObject<GameSceneManager>.inst.curMap);
    }
    public void ExpendTimes()
    {
        // Lowers the stored count by one and refreshes the label, e.g. 3 becomes "2/3".
        CacheDate.instance.RouletteTimes = CacheDate.instance.RouletteTimes - 1;
        SetText(Times, CacheDate.instance.RouletteTimes + "/3");
    }

    protected override void DoHide()
    {
        base.DoHide();
        // After the base hide, calls AwardManager.ShowEffect with type None and 0.
        SingerObject<AwardManager>.inst.ShowEffect(AwardManager.AwardType.None, 0f);
    }

    public override void DoPauseKey()
    {
        // The back key closes the window only if no close has already run and the wheel is not
        // working.
        if (!isClose && !Roulette.instance.isWork)
        {
            isClose = true;
            UIUtils.CloseWindows(this.Ts, this, Shadow2, null);
        }
    }
}
