/*
 * Holds the scene references for the timed reward window and resolves them in DoInit from fixed
 * child paths. Award, Level, LevelLab and Content show the picked reward, Ads with EFF2 and AdsLan
 * is the video option, and Diamond with its diamond label is the paid option.
 */
using UnityEngine;

public class Page_FixedAutoProduce : Window
{
    public CKButton Shadow;
    public GameObject Shadow2;
    public TweenScale Ts;
    public UIeff EFF;
    public LanguageComponent Title;
    public CKButton Close;
    public UISprite Award;
    public GameObject Level;
    public UILabel LevelLab;
    public UILabel Content;
    public CKButton Ads;
    public UIeff EFF2;
    public LanguageComponent AdsLan;
    public CKButton Diamond;
    public UILabel diamond;

    /// <summary>
    /// Find returns null for a missing child, so these paths must match the prefab; Page_Fixed sets
    /// the diamond label from these fields right after base.DoInit.
    /// </summary>
    protected override void DoInit()
    {
        Shadow = base.transform.Find("Shadow").GetComponent<CKButton>();
        Shadow2 = (base.transform.Find("Shadow2")).gameObject;
        Ts = base.transform.Find("GameObject").GetComponent<TweenScale>();
        EFF = base.transform.Find("GameObject/EFF").GetComponent<UIeff>();
        Title = base.transform.Find("GameObject/BG/Sprite/Title").GetComponent<LanguageComponent>();
        Close = base.transform.Find("GameObject/BG/Close").GetComponent<CKButton>();
        Award = base.transform.Find("GameObject/Award").GetComponent<UISprite>();

        Level = (base.transform.Find("GameObject/Award/Level")).gameObject;
        LevelLab = base.transform.Find("GameObject/Award/Level/Label").GetComponent<UILabel>();
        Content = base.transform.Find("GameObject/Content").GetComponent<UILabel>();
        Ads = base.transform.Find("GameObject/Ads").GetComponent<CKButton>();
        EFF2 = base.transform.Find("GameObject/Ads/EFF").GetComponent<UIeff>();
        AdsLan = base.transform.Find("GameObject/Ads/Label").GetComponent<LanguageComponent>();
        Diamond = base.transform.Find("GameObject/Diamond").GetComponent<CKButton>();
        diamond = base.transform.Find("GameObject/Diamond/diamond").GetComponent<UILabel>();
    }
}
