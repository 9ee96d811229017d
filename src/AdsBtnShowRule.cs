/*
 * Times a cooldown on the watch-ad button: the last ad use is stored in seconds under SAVE_KEY,
 * and the button shows once ads_BuyTime seconds have passed and a video is ready.
 */
using UnityEngine;

/// <summary>
/// 看广告按钮的规范
/// </summary>
public class AdsBtnShowRule : SingerObject<AdsBtnShowRule>
{
    public string SAVE_KEY = Application.productName + "AdsBtnShowRule";
    public void Init()
    {
        ads_BuyTime = CTProjectEntry.gameSetting.ads_BuyTime;
        prevShow = 0;
        // TryParse leaves prevShow at 0 when nothing is stored, so nextShowTime equals
        // ads_BuyTime, which is already past, and the button can show at once.
        long.TryParse(PlayerPrefs.GetString(SAVE_KEY), out prevShow);
        nextShowTime = prevShow + ads_BuyTime;
    }
    public long prevShow;
    int ads_BuyTime;
    private long nextShowTime;
    private bool canShow = false;
    public void UseAdsTimes()
    {
        prevShow = UtilsTime.GetNowSecond();
        nextShowTime = prevShow + ads_BuyTime;
        canShow = false;
    }
    public bool CanShowAdsBtn()
    {
        // Once true, canShow stays latched until UseAdsTimes resets it, so the clock is not read
        // again.
        if (!canShow)
        {
            canShow = UtilsTime.GetNowSecond() >= nextShowTime;
        }

        return canShow && SingerObject<TempAdsManager>.inst.IsReadyVideo();
    }

    public void Save()
    {
        PlayerPrefs.SetString(SAVE_KEY, string.Empty + prevShow);
    }
}
