/*
 * Fronts rewarded and interstitial ads through a static instance set in Awake, passing calls to an
 * AdMob wrapper and a Vungle wrapper. Rewarded videos alternate which network is tried first. When
 * neither network has a video ready, a loading view opens and both networks are asked to load
 * again. Interstitials go to AdMob only.
 */
using System;
using UnityEngine;

public class Ads_Manager : MonoBehaviour
{
	public static Ads_Manager instance;

    public Admob_Main admob_Main;
    public Vungle_Main vungle_Main;
    /// <summary>
    /// Counts ShowRewardBasedVideo calls; its parity picks which network is tried first.
    /// </summary>
    int count;
    void Awake()
    {
        instance = this;
    }
    // 激励广告是否准备就绪(已经下载)
    public bool RewardBasedVideoIsLoaded()
    {
        // Reports only AdMob's state; Vungle readiness is checked inside ShowRewardBasedVideo.
        return admob_Main.RewardBasedVideoIsLoaded();
    }
    // 请求一条新的激励广告(下载广告)
    public void RequestRewardBasedVideo()
    {
        admob_Main.RequestRewardBasedVideo();
        vungle_Main.onLoadPlacement3();
    }

    public static bool IsOdd(int n)
    {
        // Tests the lowest bit, so 3 gives true and 4 gives false; -3 & 1 is also 1, so negatives
        // work too.
        return Convert.ToBoolean(n & 1);
    }
    // 展示激励广告
    public void ShowRewardBasedVideo()
    {
        count++;
        // Odd calls (1st, 3rd, ...) prefer AdMob; even calls prefer the Vungle placement at index
        // 2, the one onPlayPlacement3 plays.
        if (IsOdd(count))
        {
            if (admob_Main.RewardBasedVideoIsLoaded())
            {
                admob_Main.ShowRewardBasedVideo();
            }
            else if (vungle_Main.isAdReady(vungle_Main.placementIdList[2]))
            {
                vungle_Main.onPlayPlacement3();
            }
            else
            {
                UI_Loading.inst.Show();

                UI_Loading.inst.count = 0;
                UI_Loading.inst.Loading.gameObject.SetActive(true);
                admob_Main.RequestRewardBasedVideo();
                vungle_Main.onLoadPlacement3();
            }
        }
        else
        {
            if (vungle_Main.isAdReady(vungle_Main.placementIdList[2]))
            {
                vungle_Main.onPlayPlacement3();
            }
            else if (admob_Main.RewardBasedVideoIsLoaded())
            {
                admob_Main.ShowRewardBasedVideo();
            }
            else
            {
                UI_Loading.inst.Show();

                UI_Loading.inst.count = 0;
                UI_Loading.inst.Loading.gameObject.SetActive(true);

                admob_Main.RequestRewardBasedVideo();
                vungle_Main.onLoadPlacement3();
            }
        }
    }
    //请求一条插屏广告
    public void RequestInterstitial()
    {
        admob_Main.RequestInterstitial();
    }
    //　展示插页式广告
    public void ShowInterstitial()
    {
        admob_Main.ShowInterstitial();
    }
}
