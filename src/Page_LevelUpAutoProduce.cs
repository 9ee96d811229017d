/*
 * Holds the level-up window's widget references, bound in DoInit from fixed child paths under the
 * window; Page_LevelUp runs this before wiring its handlers. role and roleLevel show the current
 * character and roleUp and roleUpLevel the upgraded one. EFF2 is the effect under the ad button,
 * which Page_LevelUp initializes after the opening animation finishes.
 */
using UnityEngine;

public class Page_LevelUpAutoProduce : Window
{
    public CKButton Shadow;
    public GameObject Shadow2;
    public TweenScale Ts;
    public UIeff EFF;
    public LanguageComponent Title;
    public CKButton Close;
    public UISprite roleUp;
    public UILabel roleUpLevel;
    public UISprite role;
    public UILabel roleLevel;
    public CKButton Ads;
    public UIeff EFF2;
    public UILabel AdsLabel;
    public LanguageComponent AdsLan;
    public CKButton Diamond;
    public UILabel diamond;
    protected override void DoInit()
    {
        Shadow = transform.Find("Shadow").GetComponent<CKButton>();
        Shadow2 = transform.Find("Shadow2").gameObject;
        Ts = transform.Find("GameObject").GetComponent<TweenScale>();
        EFF = transform.Find("GameObject/EFF").GetComponent<UIeff>();
        Title = transform.Find("GameObject/BG/Sprite/Title").GetComponent<LanguageComponent>();
        Close = transform.Find("GameObject/BG/Close").GetComponent<CKButton>();
        roleUp = transform.Find("GameObject/roleUp").GetComponent<UISprite>();
        roleUpLevel = transform.Find("GameObject/roleUp/Sprite/roleUpLevel").GetComponent<UILabel>();
        role = transform.Find("GameObject/role").GetComponent<UISprite>();
        roleLevel = transform.Find("GameObject/role/Sprite/roleLevel").GetComponent<UILabel>();
        Ads = transform.Find("GameObject/Ads").GetComponent<CKButton>();
        EFF2 = transform.Find("GameObject/Ads/EFF").GetComponent<UIeff>();
        AdsLabel = transform.Find("GameObject/Ads/Label").GetComponent<UILabel>();
        // AdsLabel and AdsLan both come from the same Label child, one as the label and one as its
        // localization component.
        AdsLan = transform.Find("GameObject/Ads/Label").GetComponent<LanguageComponent>();
        Diamond = transform.Find("GameObject/Diamond").GetComponent<CKButton>();
        diamond = transform.Find("GameObject/Diamond/diamond").GetComponent<UILabel>();
    }
}
