/*
 * Decides when to show an interstitial ad, either by chance or by elapsed time, gated by an
 * optional condition.
 */
using System;
using UnityEngine;


public class InsertAdsShowRule {
    public enum ShowType {
        Time = 0,       //按时间
        Rate            //概率
    }
    private Func<bool>      canShowInterCondition;
    private long            preShowTime;
    private int             param;
    public ShowType         showType;
    /// <summary>
    /// In Rate mode param is a percent chance; in Time mode it is a minimum gap in seconds. The
    /// clock starts at Init, so in Time mode the first ad waits param seconds.
    /// </summary>
    public void Init(ShowType _showType, int _param = 300, Func<bool> _canShowInterCondition = null) {
        showType = _showType;
        param     = _param;
        preShowTime = UtilsTime.GetNowSecond();
        canShowInterCondition = _canShowInterCondition;
    }

    public bool IsCanShowInter() {
        if (canShowInterCondition != null) {
            return canShowInterCondition();
        }
        return true;
    }

    public void ShowInsert() {
        if (showType == ShowType.Rate) {
            if (canShowInterCondition != null && !canShowInterCondition()) {
                return;
            }
            // Random.Range(0, 100) gives 0 to 99, so param 30 shows an ad about 30 times in 100. A
            // param of 0 never shows one and 100 always does.
            if (UnityEngine.Random.Range(0, 100) < param) {
                showAds();
            }
        } else {
            long    nTime = UtilsTime.GetNowSecond();
            // The gap must exceed param. The condition is checked only once it does, and the timer
            // restarts only when an ad is actually shown.
            if ((nTime - preShowTime) > param) {
                if (canShowInterCondition != null && !canShowInterCondition()) {
                    return;
                }
                showAds();
                preShowTime = nTime;
            }
        }
    }

    private void showAds() {
        Ads_Manager.instance.ShowInterstitial();
    }
}
