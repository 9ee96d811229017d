/*
 * Reports whether a rewarded video ad is loaded by asking the Ads_Manager instance.
 */
using UnityEngine;

public class TempAdsManager : SingerObject<TempAdsManager>
{
    /// <summary>
    /// 临时广告是否有可播放得视频广告
    /// </summary>
    /// <returns></returns>
    public bool IsReadyVideo()
    {
        return Ads_Manager.instance.RewardBasedVideoIsLoaded();
    }
}
