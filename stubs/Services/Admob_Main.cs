// Stand-in for the AdMob ad network (rewarded video and interstitial): a requested ad is ready at
// once; a shown rewarded video finishes on the next frame and hands its reward to the game through
// Common_Callback.OnCallback; a shown interstitial closes on the next frame. After either closes the
// next one is requested, so an ad is ready again.
using UnityEngine;

public class Admob_Main : MonoBehaviour
{
    bool videoLoaded;
    bool interstitialLoaded;
    // The frame a shown ad started on, or -1 when none is showing.
    int videoShownFrame = -1;
    int interstitialShownFrame = -1;

    public bool RewardBasedVideoIsLoaded()
    {
        return videoLoaded;
    }

    public void RequestRewardBasedVideo()
    {
        videoLoaded = true;
    }

    public void ShowRewardBasedVideo()
    {
        if (!videoLoaded)
        {
            Debug.Log("AdMob: no rewarded video loaded");
            return;
        }
        videoLoaded = false;
        videoShownFrame = Time.frameCount;
        Debug.Log("AdMob: rewarded video showing");
    }

    public void RequestInterstitial()
    {
        interstitialLoaded = true;
    }

    public void ShowInterstitial()
    {
        if (!interstitialLoaded)
        {
            Debug.Log("AdMob: no interstitial loaded");
            return;
        }
        interstitialLoaded = false;
        interstitialShownFrame = Time.frameCount;
        Debug.Log("AdMob: interstitial showing");
    }

    void Update()
    {
        if (videoShownFrame >= 0 && Time.frameCount > videoShownFrame)
        {
            videoShownFrame = -1;
            Debug.Log("AdMob: rewarded video finished");
            // As the network's wrapper does when a video closes, the next one is requested at once.
            RequestRewardBasedVideo();
            // The reward goes to the game through its ad-reward hook.
            Common_Callback game = Common_Callback.instance;
            if (game != null && game.OnCallback != null)
            {
                game.OnCallback();
            }
            else
            {
                Debug.LogWarning("AdMob: nothing receives the reward (Common_Callback.OnCallback is unset)");
            }
        }
        if (interstitialShownFrame >= 0 && Time.frameCount > interstitialShownFrame)
        {
            interstitialShownFrame = -1;
            Debug.Log("AdMob: interstitial closed");
            RequestInterstitial();
        }
    }
}
