/*
 * Offers a reward picked at random on each showing from TableSpreeList, displays its icon and
 * text, and grants it when the player watches a rewarded video or pays the diamond cost from
 * TableDiamondsExpendList. GetAward turns the picked entry into coins, diamonds or a
 * TimeAwardManager award. Update counts display time and closes the window once spree_DisplayTime
 * seconds pass, and DoShow resets that timer. isClose records that a close has started so the
 * pause key acts once.
 */
using UnityEngine;
/// <summary>
/// 定时奖励页面
/// </summary>
public class Page_Fixed : Page_FixedAutoProduce
{
    private static Page_Fixed _inst;
    private int _awardIndex;
    private int fixedAds;
    private bool isClose;


    private static string UIPath
    {
        get
        {
            return "Page_Fixed";
        }
    }
    public static Page_Fixed inst
    {
        get
        {
            if (_inst == null)
            {
                var go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = go.AddComponent<Page_Fixed>();
            }
            return _inst;
        }
    }
    /// <summary>
    /// Seconds since the last DoShow, advanced in Update.
    /// </summary>
    private float cd;
    protected override void DoInit()
    {
        base.DoInit();
        if (UIUtils.CanClose)
        {
            Shadow.OnClick = (GameObject _) =>
            {
                isClose = true;
                UIUtils.CloseWindows(Ts, this, Shadow2);
            };
        }

        Close.OnClick = (GameObject _) =>
        {
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2);

        };
        Ads.OnClick = (GameObject _) =>
        {
            // Marks the pending ad as Fixed before starting the video, then counts taps in the
            // fixedAds PlayerPrefs key, which starts from 0 when absent, and sends the total as a
            // statistics event.
            CacheDate.instance.adsType = CacheDate.AdsType.Fixed;
            Ads_Manager.instance.ShowRewardBasedVideo();
            fixedAds = PlayerPrefs.GetInt("fixedAds");
            fixedAds++;
            PlayerPrefs.SetInt("fixedAds", fixedAds);
            Sender_Statistics.instance.RecordCustomEvent("fixedAds", PlayerPrefs.GetInt("fixedAds"));

        };
        Diamond.OnClick = (GameObject _) =>
        {
            // The cost is checked before it is spent; with too few diamonds the shop window opens
            // and this window stays up.
            if (SingerObject<SLongMoneyManager>.inst.IsEnoughMoney(TableDiamondsExpendList.inst.list[0].diamonds_Spree.ToString(),
                SLongMoneyManager.MoneyType.Diamond))
            {
                SingerObject<SLongMoneyManager>.inst.UseMoney(TableDiamondsExpendList.inst.list[0].diamonds_Spree.ToString(),
                SLongMoneyManager.MoneyType.Diamond);
                GetAward(_awardIndex);
                isClose = true;
                UIUtils.CloseWindows(Ts, this, Shadow2);
            }
            else
            {
                Page_Diamonds.inst.Show();
                Debug.LogError("钻石不足");
            }

        };

        // The price label is set only here in DoInit, not on each show.
        SetText(diamond, TableDiamondsExpendList.inst.list[0].diamonds_Spree);

    }
    /// <summary>
    /// OneHourCoin pays the current map's money per second times award_value hours, e.g.
    /// award_value 2 gives 7200 seconds of income. OneMinueCoin uses minutes in the same way,
    /// Diamond pays award_value diamonds directly, and every other type goes to TimeAwardManager
    /// with the same index.
    /// </summary>
    public void GetAward(int index)
    {
        TableSpree ts = UtilsCollections.GetByIndex(TableSpreeList.inst.list, index);
        switch ((AwardManager.AwardType)ts.award_id)
        {
            case AwardManager.AwardType.OneHourCoin:
                var oneHourCoin = SLongNumberCalculator.multiply(SingerObject<GetMoneyManager>.inst.GetMoneyPerSecond(SingerObject<GameSceneManager>.inst.curMap, true),
                                                  ts.award_value * 60 * 60);
                GetMoneyWindow.inst.SetDataAndShow(oneHourCoin, SLongMoneyManager.MoneyType.Money1);
                break;
            case AwardManager.AwardType.OneMinueCoin:
                var oneMinueCoin = SLongNumberCalculator.multiply(SingerObject<GetMoneyManager>.inst.GetMoneyPerSecond(SingerObject<GameSceneManager>.inst.curMap, true),
                                                  ts.award_value * 60);
                GetMoneyWindow.inst.SetDataAndShow(oneMinueCoin, SLongMoneyManager.MoneyType.Money1);
                break;
            case AwardManager.AwardType.Diamond:

                GetMoneyWindow.inst.SetDataAndShow(ts.award_value.ToString(), SLongMoneyManager.MoneyType.Diamond);
                break;
            default:
                SingerObject<TimeAwardManager>.inst.GetAward(index);
                break;
        }
    }
    protected override void DoShow()
    {
        isClose = false;
        UIUtils.OpenWindows(Ts, this, Shadow2, () =>
        {
            EFF2.Init();
        });
        SetText(Title.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Title.key));
        SetText(AdsLan.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(AdsLan.key));
        // The award is rolled on each show and kept in _awardIndex so the ad and diamond paths grant what
        // was displayed.
        _awardIndex = RandomAward();
        SetSprite(Award, TableSpreeList.inst.list[_awardIndex].icon.ToString());
        SetText(Content, SingerObject<LanguageManager>.inst.GetTxt(TableSpreeList.inst.list[_awardIndex].desc2));
        // The level badge shows only for the box award, and its label combines the current map's
        // produce level with box_IncLv.
        if (TableSpreeList.inst.list[_awardIndex].award_id == GameSettingList.inst.list[0].box_award_id)
        {
            Level.SetActive(true);
            SetText(LevelLab, SingerObject<SceneThingManager>.inst.GetProduceLvl(SingerObject<GameSceneManager>.inst.curMap) + GameSettingList.inst.list[0].box_IncLv);
        }
        else
        {
            Level.SetActive(false);
        }
        cd = 0;
    }
    /// <summary>
    /// Closes the window by itself after spree_DisplayTime seconds; cd goes back to 0 both here and
    /// in DoShow.
    /// </summary>
    private void Update()
    {
        cd += Time.deltaTime;
        if (cd >= GameSettingList.inst.list[0].spree_DisplayTime)
        {
            isClose = true;
            cd = 0;
            UIUtils.CloseWindows(Ts, this, Shadow2);
        }
    }

    /// <summary>
    /// After the base hide, AwardManager.ShowEffect is called with type None and value 0.
    /// </summary>
    protected override void DoHide()
    {
        base.DoHide();
        SingerObject<AwardManager>.inst.ShowEffect(AwardManager.AwardType.None, 0);
    }

    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }
    /// <summary>
    /// 根据概率随机一个奖励
    /// </summary>
    public int RandomAward()
    {
        // Random.Range with ints excludes the upper bound, so the roll is 0 to 100. The first
        // entry whose rate is at least the roll wins, so the rates act as rising thresholds, e.g.
        // rates 30, 70 and 100 with a roll of 55 pick index 1. A roll above every rate falls back
        // to index 0.
        float ran = Random.Range(0, 101);

        for (int i = 0; i < TableSpreeList.inst.list.Count; i++)
        {
            if (ran <= TableSpreeList.inst.list[i].rate)
            {
                return i;
            }
        }
        return 0;
    }
    /// <summary>
    /// Grants the award picked at the last DoShow, clears the pending ad type and hides without the
    /// closing tween.
    /// </summary>
    public void AdsCallBack()
    {
        CacheDate.instance.adsType = CacheDate.AdsType.Null;
        GetAward(_awardIndex);
        Hide();
    }


    public override void DoPauseKey()
    {
        if (!isClose)
        {
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2);
        }

    }
}
