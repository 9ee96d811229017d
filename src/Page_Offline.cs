/*
 * Popup that pays out offline earnings, held as the string amount _money passed to SetDataAndShow.
 * Close, the background and the pause key claim with mode 1 and then close. The diamond button
 * spends the diamond cost and claims with mode 3. The ads button starts a rewarded video, and
 * AdsCallBack later claims with mode 2 and hides. isClose stops any claim path from running again
 * once a close has started, and DoShow resets it.
 */
using UnityEngine;

public class Page_Offline : Page_OfflineAutoProduce
{
    #region 单例

    private static Page_Offline _inst;
    /// <summary>
    /// Working copy of the "offlineAds" PlayerPrefs counter, re-read before every increment.
    /// </summary>
    private int offlineAds;
    private bool isClose;
    private string _money;
    private static string UIPath
    {
        get
        {
            return "Page_Offline";
        }
    }

    public static Page_Offline inst
    {
        get
        {
            if (_inst == null)
            {
                var go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath);
                _inst = go.AddComponent<Page_Offline>();
            }
            return _inst;
        }
    }
    #endregion
    protected override void DoInit()
    {
        base.DoInit();
        // The background only closes the popup when UIUtils.CanClose is true at init time.
        if (UIUtils.CanClose)
        {
            Shadow.OnClick = (GameObject go) =>
            {
                if (isClose) return;
                SingerObject<OffLineMoneyManager>.inst.TakeOffLineMoneyKown(_money, 1);
                isClose = true;
                UIUtils.CloseWindows(Ts, this, Shadow2, null);
            };
        }
        Close.OnClick = (GameObject go) =>
        {
            if (isClose) return;
            SingerObject<OffLineMoneyManager>.inst.TakeOffLineMoneyKown(_money, 1);
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2, null);
        };
        Ads.OnClick = (GameObject go) =>
        { 
            if (isClose) return;

            // adsType tells the ad system which reward this video is for; AdsCallBack sets it back
            // to Null.
            CacheDate.instance.adsType = CacheDate.AdsType.Offline;
            Ads_Manager.instance.ShowRewardBasedVideo();
            // The ad button does not set isClose, so each press plays another video and bumps the
            // stored count, for example from 4 to 5, which is then reported.
            offlineAds = PlayerPrefs.GetInt("offlineAds");
            offlineAds++;
            PlayerPrefs.SetInt("offlineAds", offlineAds);
            Sender_Statistics.instance.RecordCustomEvent("offlineAds", PlayerPrefs.GetInt("offlineAds"));
        };
        Diamond.OnClick = (go) =>
        {
            if (isClose) return;
            // The cost comes from the first row of TableDiamondsExpendList and is passed as a
            // string to SLongMoneyManager.
            if (SingerObject<SLongMoneyManager>.inst.IsEnoughMoney(TableDiamondsExpendList.inst.list[0].dimands_OfflineEarnings.ToString(), SLongMoneyManager.MoneyType.Diamond))
            {
                SingerObject<SLongMoneyManager>.inst.UseMoney(TableDiamondsExpendList.inst.list[0].dimands_OfflineEarnings.ToString(), SLongMoneyManager.MoneyType.Diamond);
                SingerObject<OffLineMoneyManager>.inst.TakeOffLineMoneyKown(_money, 3);
                isClose = true;
                UIUtils.CloseWindows(Ts, this, Shadow2, null);
            }
            else
            {
                // With too few diamonds, the diamonds page opens and this popup stays open with
                // nothing claimed.
                Page_Diamonds.inst.Show();
                Debug.LogError("金币不足");
            }


        };

        // The cost label is written once at init, not on each show.
        SetText(diamond, TableDiamondsExpendList.inst.list[0].dimands_OfflineEarnings);
    }

    protected override void DoShow()
    {
        isClose = false;
        UIUtils.OpenWindows(Ts, this, Shadow2, () =>
        {
            EFF.Init();
        },true);
        SetText(Money, SingerObject<SLongUnitTransform>.inst.Transform(_money));
        SetText(Title.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Title.key));
        SetText(AdsLan.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(AdsLan.key));
        SetText(DiamondLan.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(DiamondLan.key));
    }

    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);


    }
    public void SetDataAndShow(string money)
    {
        _money = money;
        Show();
    }

    /// <summary>
    /// The reward uses mode 2 and then calls Hide directly, without the animated close.
    /// </summary>
    public void AdsCallBack() {
        CacheDate.instance.adsType = CacheDate.AdsType.Null;
        SingerObject<OffLineMoneyManager>.inst.TakeOffLineMoneyKown(_money, 2);
        Hide();
    }
    public override void DoPauseKey()
    {
        // Back/pause behaves like Close: claim with mode 1 once, then run the animated close.
        if (!isClose)
        {
            SingerObject<OffLineMoneyManager>.inst.TakeOffLineMoneyKown(_money, 1);
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2, null);
        }
    }

}
