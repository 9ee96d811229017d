/*
 * Shows a settings and profile window with sound effect and music toggles, the player's name,
 * money earned per second and a Facebook share button that carries a one-time diamond reward.
 * DoInit wires the buttons, and DoShow refreshes the text and toggle sprites from the sound
 * manager and player data. FBCallBack pays the share reward only while CacheDate's FB flag is 0,
 * then sets it to 1.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class Page_Information : Page_InformationAutoProduce
{
    private static Page_Information _inst;
    private bool isClose = false;
    /// <summary>
    /// Local y position of the share label while the reward badge is showing; _awardNo is its y
    /// once the badge is hidden.
    /// </summary>
    private float _award = 19f;
    private float _awardNo = 3f;
    /// <summary>
    /// Index 0 is the off sprite and index 1 the on sprite, so Convert.ToInt32 of a sound flag
    /// (false gives 0, true gives 1) picks the matching one.
    /// </summary>
    private List<string> _onoff = new List<string>(){ "ui_information_button_off" , "ui_information_button_on" };
    private static string UIPath
    {
        get
        {
            return "Page_Information";
        }
    }
    public static Page_Information inst
    {
        get
        {
            if (_inst == null)
            {
                GameObject go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = go.AddComponent<Page_Information>();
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
                isClose = true;
                UIUtils.CloseWindows(Ts, this, Shadow2, null);
            };
        }
        Close.OnClick = delegate (GameObject go)
        {
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2, null);
        };
        Music.OnClick = delegate (GameObject go)
        {
            // The flag is flipped first, so the sprite below shows the new state: turning music
            // off shows ui_information_button_off.
            SingerMonoObject<SoundManager>.inst.IsOpenBGM = !SingerMonoObject<SoundManager>.inst.IsOpenBGM;
            SetSprite(Music.gameObject.GetComponent<UISprite>(), _onoff[Convert.ToInt32(SingerMonoObject<SoundManager>.inst.IsOpenBGM)]);
        };
        Sound.OnClick = delegate (GameObject go)
        {
            SingerMonoObject<SoundManager>.inst.IsOpenSe = !SingerMonoObject<SoundManager>.inst.IsOpenSe;
            SetSprite(Sound.gameObject.GetComponent<UISprite>(), _onoff[Convert.ToInt32(SingerMonoObject<SoundManager>.inst.IsOpenSe)]);
        };
        FB.OnClick = delegate (GameObject go)
        {
            DalnobexAdsMain.instance.FaceBook_Share();
        };
    }
    protected override void DoShow()
    {
        isClose = false;
        UIUtils.OpenWindows(Ts, this, Shadow2, null, true);
        SetText(Title.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Title.key));
        SetText(SoundLan.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(SoundLan.key));
        SetText(MusicLan.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(MusicLan.key));
        SetText(LabelLan.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(LabelLan.key));
        SetText(SECLan.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(SECLan.key));
        SetText(FBLab.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(FBLab.key));
        SetSprite(Sound.gameObject.GetComponent<UISprite>(), _onoff[Convert.ToInt32(SingerMonoObject<SoundManager>.inst.IsOpenSe)]);
        SetSprite(Music.gameObject.GetComponent<UISprite>(), _onoff[Convert.ToInt32(SingerMonoObject<SoundManager>.inst.IsOpenBGM)]);

        SetText(Name, SingerObject<PlayerInfo>.inst.GetName());
        // Income per second is converted to a display string by SLongUnitTransform and followed by
        // a slash.
        SetText(Money, (SingerObject<SLongUnitTransform>.inst.Transform(SingerObject<GetMoneyManager>.inst.GetMoneyPerSecond(false))) + "/");
        // FB 0 means the share reward is unclaimed, so the badge shows the amount from the first
        // settings row and the label sits at _award; otherwise the badge is hidden and the label
        // moves to _awardNo.
        if (CacheDate.instance.FB == 0)
        {
            Award.SetActive(true);
            SetText(Award.transform.Find("Label").GetComponent<UILabel>(), "x" + GameSettingList.inst.list[0].shareDiamonsd);
            FBLab.gameObject.transform.localPosition = new Vector3(30.2f, _award, 0);
        }
        else
        {
            Award.SetActive(false);
            FBLab.gameObject.transform.localPosition = new Vector3(30.2f, _awardNo, 0);
        }
    }
    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }

    public override void DoPauseKey()
    {
        if(!isClose)
        {
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2, null);
        }
    }
    /// <summary>
    /// Does nothing once FB is nonzero; otherwise it marks the reward claimed before opening the
    /// diamond reward window, then hides the badge and moves the label as DoShow does for a claimed
    /// reward.
    /// </summary>
    public void FBCallBack()
    {
        if (CacheDate.instance.FB == 0)
        {
            CacheDate.instance.FB = 1;
            GetMoneyWindow.inst.SetDataAndShow(GameSettingList.inst.list[0].shareDiamonsd.ToString(), SLongMoneyManager.MoneyType.Diamond);
            Award.SetActive(false);
            FBLab.gameObject.transform.localPosition = new Vector3(30.2f, _awardNo, 0);
        }
    }
}
