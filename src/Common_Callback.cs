/*
 * Holds two shared Action hooks on a static instance set in Start. OnRankinglistCallback is raised
 * once a ranking list has been stored. OnCallback is wired to OnCall, which hands out the rewards
 * for finished ads.
 */
using UnityEngine;
using System;

public class Common_Callback : MonoBehaviour
{
    public static Common_Callback instance;

    public Action OnRankinglistCallback;

    public Action OnCallback;

    private void Start()
    {
        // instance is assigned in Start rather than Awake, so other objects' Awake code that runs
        // first sees it unset.
        instance = this;
        OnCallback = OnCall;
    }

    private void Update()
    {

    }

    // A finished rewarded video: the reward goes to the page that asked for it (by adsType), and
    // the daily Ads task counts it.
    void OnCall()
    {
        // An adsType with no matching case gives no page reward, but the daily Ads task below
        // still counts it.
        switch (CacheDate.instance.adsType)
        {
            case CacheDate.AdsType.Buff: Page_Buff.inst.AdsCallBack(); break;
            case CacheDate.AdsType.Defeat: Page_Defeat.inst.AdsCallBack(); break;
            case CacheDate.AdsType.Fixed: Page_Fixed.inst.AdsCallBack(); break;
            case CacheDate.AdsType.LevelUp: Page_LevelUp.inst.AdsCallBack(); break;
            case CacheDate.AdsType.Offline: Page_Offline.inst.AdsCallBack(); break;
            case CacheDate.AdsType.Rare: Page_RareBox.inst.AdsCallBack(); break;
            case CacheDate.AdsType.Roulette: Roulette.instance.AdsCallBack(); break;
            case CacheDate.AdsType.Shop: SingerObject<CTBuyManager>.inst.LookAdsCallBack(); break;
        }
        CacheDate.instance.UpdateDailyTask(CacheDate.DailyTask.Ads);
    }

}
