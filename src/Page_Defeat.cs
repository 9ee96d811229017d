/*
 * Drives the defeat window, where the player can watch a rewarded video to restart the battle with
 * an attack-speed buff, or give up and go back to the first enemy of the current map. Ads.OnClick
 * marks the pending ad as Defeat and starts the video; AdsCallBack performs the restart and hides
 * the window. Closing by the shadow, the Drop button or the pause key runs retoFirstMonster before
 * the closing tween, and isClose keeps the pause key from doing this twice.
 */
using UnityEngine;

public class Page_Defeat : Page_DefeatAutoProduce
{
    private static Page_Defeat _inst;
    private int defeatAds;
    private bool isClose;

    private static string UIPath
    {
        get
        {
            return "Page_Defeat";
        }
    }
    public static Page_Defeat inst
    {
        get
        {
            if (_inst == null)
            {
                var go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = go.AddComponent<Page_Defeat>();
            }
            return _inst;
        }
    }

    protected override void DoInit()
    {
        base.DoInit();

        // The shadow is wired only when UIUtils.CanClose is true at init time; otherwise tapping
        // outside the window does nothing.
        if (UIUtils.CanClose)
        {
            Shadow.OnClick = (GameObject _) =>
            {
                retoFirstMonster();
                isClose = true;
                UIUtils.CloseWindows(Ts, this, Shadow2);
            };
        }
        Ads.OnClick = (GameObject _) =>
        {

            if (CTProjectEntry.inst.IsTest)
            {
                AdsCallBack();
            }
            CacheDate.instance.adsType = CacheDate.AdsType.Defeat;
            Ads_Manager.instance.ShowRewardBasedVideo();
            // PlayerPrefs.GetInt yields 0 for a missing key, so the first tap stores 1; the
            // running total is then sent as a custom statistics event.
            defeatAds = PlayerPrefs.GetInt("defeatAds");
            defeatAds++;
            PlayerPrefs.SetInt("defeatAds", defeatAds);
            Sender_Statistics.instance.RecordCustomEvent("defeatAds", PlayerPrefs.GetInt("defeatAds"));
        };
        Drop.OnClick = (GameObject _) =>
        {
            retoFirstMonster();
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2);
        };
    }
    /// <summary>
    /// Clears the pending ad type, restarts the battle, adds an AtkSpeed buff with value 15 and
    /// shows the tip text of description entry 6. It then hides without the closing tween and sets
    /// isClose so the pause key will not act.
    /// </summary>
    public void AdsCallBack()
    {

        CacheDate.instance.adsType = CacheDate.AdsType.Null;

        SingerMonoObject<BattleManager>.inst.ReStartBattle();

        SingerObject<BuffManager>.inst.AddBuff(BuffManager.BuffType.AtkSpeed, 15);

        TableDescription td = TableDescriptionList.inst.list[6];
        SingerObject<CTMessageManager>.inst.ShowTip(SingerObject<LanguageManager>.inst.GetTxt(td.desc), td);
        isClose = true;
        Hide();
    }
    /// <summary>
    /// Resets to the first enemy, then re-enters battle on the current map with -1 as the second
    /// argument.
    /// </summary>
    private void retoFirstMonster()
    {
        SingerMonoObject<BattleManager>.inst.ReturnFirstEnemy();

        SingerMonoObject<BattleManager>.inst.EnterBattle((int)SingerObject<GameSceneManager>.inst.curMap, -1);
    }
    protected override void DoShow()
    {
        isClose = false;
        // EFF.Init is handed to OpenWindows as its callback rather than run here.
        UIUtils.OpenWindows(Ts, this, Shadow2, () =>
        {
            EFF.Init();
        });
        SetText(Title.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Title.key));
        SetText(AdsLan.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(AdsLan.key));
        SetText(DropLan.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(DropLan.key));
        // CN and HANT each show their own prebuilt object; every other language hides both and
        // fills the four Content labels from their keys.
        if (SingerObject<LanguageManager>.inst.languageType == LanguageManager.LanguageType.CN)
        {
            Content.gameObject.SetActive(false);
            CN.SetActive(true);
            HANT.SetActive(false);
        }
        else if (SingerObject<LanguageManager>.inst.languageType == LanguageManager.LanguageType.HANT)
        {
            Content.gameObject.SetActive(false);
            CN.SetActive(false);
            HANT.SetActive(true);
        }
        else
        {
            Content.gameObject.SetActive(true);
            SetText(Content1.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Content1.key));
            SetText(Content2.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Content2.key));
            SetText(Content3.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Content3.key));
            SetText(Content4.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Content4.key));
        }
    }


    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }
    public override void DoPauseKey()
    {
        if (!isClose)
        {
            retoFirstMonster();
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2);
        }
    }
}
