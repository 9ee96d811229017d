/*
 * Popup that offers one item at a given level, bought either with diamonds or by watching a
 * rewarded video. Callers set the level, price and two callbacks through SetDataAndShow, which
 * then calls Show; DoShow reads those fields, so they must be set before it runs. The isClose flag
 * is reset on each show and marks that a close path has already run, so the back key does not run
 * the close callback a second time. The ad path ends in AdsCallBack, which runs the buy callback
 * and hides the window.
 */
using System;
using UnityEngine;

public class Page_RareBox : Page_RareBoxAutoProduce
{
    static Page_RareBox _inst;
    private int level;
    private string txtdiamond;
    private int RareBoxAds;
    /// <summary>
    /// Run after a successful purchase, either with diamonds or through AdsCallBack.
    /// </summary>
    Action buyCallBack;
    Action closeCallBack;
    private bool isClose;
    static string UIPath { get { return "Page_RareBox"; } }
    public static Page_RareBox inst
    {
        get
        {
            if (_inst == null)
            {
                GameObject go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = go.AddComponent<Page_RareBox>();
            }
            return _inst;
        }
    }
    protected override void DoInit()
    {
        base.DoInit();

        Ads.OnClick = (go) =>
        {
            // Marks the pending ad as the Rare type before the video starts; AdsCallBack resets it
            // to Null.
            CacheDate.instance.adsType = CacheDate.AdsType.Rare;
            Ads_Manager.instance.ShowRewardBasedVideo();
            // Counts ad button presses in PlayerPrefs under "RareBoxAds" (an unset key reads 0, so
            // the first press stores 1) and sends the new total as a statistics event. The count
            // rises on the press, not on a finished video.
            RareBoxAds = PlayerPrefs.GetInt("RareBoxAds");
            RareBoxAds++;
            PlayerPrefs.SetInt("RareBoxAds", RareBoxAds);
            Sender_Statistics.instance.RecordCustomEvent("RareBoxAds", PlayerPrefs.GetInt("RareBoxAds"));
        };
        Diamond.OnClick = (go) =>
        {
            // The price is a string amount. Only when enough diamonds exist is it spent, the buy
            // callback run and the window closed with its tween. Otherwise the diamond shop opens
            // and this window stays open.
            if (SingerObject<SLongMoneyManager>.inst.IsEnoughMoney(txtdiamond, SLongMoneyManager.MoneyType.Diamond))
            {
                SingerObject<SLongMoneyManager>.inst.UseMoney(txtdiamond, SLongMoneyManager.MoneyType.Diamond);
                isClose = true;
                UtilsEvent.Excute(buyCallBack);
                UIUtils.CloseWindows(this.Ts, this, Shadow2, null);
            }
            else
            {
                Page_Diamonds.inst.Show();
                Debug.LogError("金币不足");
            }
        };
        Close.OnClick = (go) =>
        {
            isClose = true;
            UtilsEvent.Excute(closeCallBack);
            UIUtils.CloseWindows(this.Ts, this, Shadow2, null);
        };
    }

    protected override void DoShow()
    {
        isClose = false;
        // Plays the open tween and passes a callback that initialises the ad button effect.
        UIUtils.OpenWindows(this.Ts, this, Shadow2, () => { EFF.Init(); }, true);

        SetText(diamond, txtdiamond);
        SetText(Title.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Title.key));
        SetText(Level, level);
        SetSprite(Role, "role_" + level);
        // level is used directly as an index into thingData, so it must be a valid index. The
        // attack and speed rates become fill fractions of the two bars.
        Atk.fillAmount = SingerObject<CombineThingDataManager>.inst.thingData[level].atkRate;
        Speed.fillAmount = SingerObject<CombineThingDataManager>.inst.thingData[level].atkSpeedRate;
        SetText(ATKLan.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(ATKLan.key));
        SetText(SPEEDLan.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(SPEEDLan.key));
    }
    public void SetDataAndShow(int _lvl, string _diamond, Action _buyCallBack, Action _closeCallBack)
    {
        buyCallBack = _buyCallBack;
        closeCallBack = _closeCallBack;
        level = _lvl;
        txtdiamond = _diamond;
        Show();
    }
    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }

    /// <summary>
    /// Ends the ad path: clears the ad type, marks the window closed, grants the item through the
    /// buy callback and hides without the close tween.
    /// </summary>
    public void AdsCallBack()
    {
        CacheDate.instance.adsType = CacheDate.AdsType.Null;
        isClose = true;
        UtilsEvent.Excute(buyCallBack);
        Hide();
    }

    public override void DoPauseKey()
    {
        // The back key acts like the close button, but only if no close path has run since the
        // last show.
        if (!isClose)
        {
            isClose = true;
            UtilsEvent.Excute(closeCallBack);
            UIUtils.CloseWindows(this.Ts, this, Shadow2, null);
        }
    }
}
