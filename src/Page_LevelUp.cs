/*
 * Offers a level-up choice for one character. Closing keeps the current level, while watching a
 * rewarded ad or paying diamonds grants the upgraded level. SetDataAndShow stores the levels and
 * position ids before Show, because DoShow draws both role sprites from them. Each outcome reports
 * through callback with (level, mapId, sceneId, index), so callback must be assigned before the
 * window closes. GameSceneManager.IsUpgrading is set in DoShow and cleared in DoHide.
 */
using UnityEngine;
using System;

public class Page_LevelUp : Page_LevelUpAutoProduce
{
    private static Page_LevelUp _inst;
    /// <summary>
    /// Running count of ad button presses, kept in PlayerPrefs under levelUpAds and sent to
    /// statistics.
    /// </summary>
    private int levelUpAds;
    private bool isClose = false;
    public Action<int, int, int, int> callback;

    private int _curLvl;
    private int _upLvl;
    private int _mapId;
    private int _sceneId;
    private int _index;
    private static string UIPath
    {
        get
        {
            return "Page_LevelUp";
        }
    }
    public static Page_LevelUp inst
    {
        get
        {
            if (_inst == null)
            {
                GameObject go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = go.AddComponent<Page_LevelUp>();
            }
            return _inst;
        }
    }

    protected override void DoInit()
    {
        base.DoInit();
        if (UIUtils.CanClose)
        {
            Shadow.OnClick = delegate (GameObject go)
            {
                callback(_curLvl, _mapId, _sceneId, _index);
                isClose = true;
                UIUtils.CloseWindows(Ts, this, Shadow2, null);
            };
        }
        Close.OnClick = delegate (GameObject go)
        {
            callback(_curLvl, _mapId, _sceneId, _index);
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2, null);
        };
        // Only starts the video and marks the pending ad as a level-up ad; the upgrade itself is
        // reported in AdsCallBack. The press count goes up on every press, whether or not the
        // video finishes.
        Ads.OnClick = delegate (GameObject go)
        {
            CacheDate.instance.adsType = CacheDate.AdsType.LevelUp;
            Ads_Manager.instance.ShowRewardBasedVideo();
            levelUpAds = PlayerPrefs.GetInt("levelUpAds");
            levelUpAds += 1;
            PlayerPrefs.SetInt("levelUpAds", levelUpAds);
            Sender_Statistics.instance.RecordCustomEvent("levelUpAds", PlayerPrefs.GetInt("levelUpAds"));
        };
        Diamond.OnClick = delegate (GameObject go)
        {
            // The price comes from the first row of the diamond cost table. If the player can
            // afford it, the price is spent and the upgraded level is reported; otherwise the
            // diamond shop opens and this window stays up.
            if (SingerObject<SLongMoneyManager>.inst.IsEnoughMoney(TableDiamondsExpendList.inst.list[0].diamonds_ShopFreeUpgrade.ToString(), SLongMoneyManager.MoneyType.Diamond))
            {
                SingerObject<SLongMoneyManager>.inst.UseMoney(TableDiamondsExpendList.inst.list[0].diamonds_ShopFreeUpgrade.ToString(), SLongMoneyManager.MoneyType.Diamond);
                callback(_upLvl, _mapId, _sceneId, _index);
                isClose = true;
                UIUtils.CloseWindows(Ts, this, Shadow2, null);
            }
            else
            {
                //推送钻石不足
                Page_Diamonds.inst.Show();
                Debug.LogError("钻石不足");
            }
        };
        // The price label is set once at init, not on each show.
        SetText(diamond, TableDiamondsExpendList.inst.list[0].diamonds_ShopFreeUpgrade);
    }
    protected override void DoShow()
    {
        SingerObject<GameSceneManager>.inst.IsUpgrading = true;
        isClose = false;
        UIUtils.OpenWindows(Ts, this, Shadow2, () =>
        {
            EFF2.Init();
        }, true);
        SetText(Title.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Title.key));
        SetText(AdsLan.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(AdsLan.key));
        SetText(roleLevel, _curLvl);
        SetText(roleUpLevel, _upLvl);
        SetSprite(role, "role_" + _curLvl);
        SetSprite(roleUp, "role_" + _upLvl);
    }

    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }

    public void SetDataAndShow(int curLvl,int upLvl,int mapId, int sceneId,int index)
    {
        _curLvl = curLvl;
        _upLvl = upLvl;
        _mapId = mapId;
        _sceneId = sceneId;
        _index = index;
        Show();
    }
    /// <summary>
    /// Clears the pending ad type, reports the upgraded level and hides directly instead of going
    /// through UIUtils.CloseWindows.
    /// </summary>
    public void AdsCallBack()
    {
        CacheDate.instance.adsType = CacheDate.AdsType.Null;
        callback(_upLvl, _mapId, _sceneId, _index);
        Hide();
    }
    /// <summary>
    /// Clears the upgrading flag that DoShow set.
    /// </summary>
    protected override void DoHide()
    {
        base.DoHide();
        SingerObject<GameSceneManager>.inst.IsUpgrading = false;
    }

    /// <summary>
    /// Reports the current level, as the Close button does, unless a close is already under way.
    /// </summary>
    public override void DoPauseKey()
    {
        if (!isClose)
        {
            isClose = true;
            callback(_curLvl, _mapId, _sceneId, _index);
            UIUtils.CloseWindows(Ts, this, Shadow2, null);
        }
    }
}
