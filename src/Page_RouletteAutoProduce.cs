/*
 * Base window for the lucky-spin page. DoInit resolves every widget by its fixed child path under
 * this transform and stores it in a public field. A renamed or missing child in the prefab makes
 * Find return null, and the following GetComponent or gameObject call then throws. Page_Roulette
 * calls this before it attaches handlers and fills text, so every field it reads is set here
 * first.
 */
using UnityEngine;

public class Page_RouletteAutoProduce : Window
{
    public CKButton Shadow;
    public GameObject Shadow2;
    public TweenScale Ts;
    public LanguageComponent Title;
    public CKButton Close;
    /// <summary>
    /// Six prize labels under the wheel background. Page_Roulette fills award1 to award6 from table
    /// rows 0 to 5 in order.
    /// </summary>
    public UILabel award1;
    public UILabel award2;
    public UILabel award3;
    public UILabel award4;
    public UILabel award5;
    public UILabel award6;
    public UILabel Times;
    public CKButton Ads;
    public UIeff EFF;
    public LanguageComponent AdsLan;
    public CKButton Diamond;
    public UILabel diamond;
    public GameObject Award;
    public UILabel AwardLabel;
    public UISprite AwardIcon;
    public CKButton CloseAward;
    public CKButton Confirm;
    public AudioSource Sound;
    protected override void DoInit()
    {
        Shadow = transform.Find("Shadow").GetComponent<CKButton>();
        Shadow2 = transform.Find("Shadow2").gameObject;
        // Ts is the scale tween on the main panel that UIUtils.OpenWindows and CloseWindows
        // animate. Shadow2 is passed to both calls with it.
        Ts = transform.Find("GameObject").GetComponent<TweenScale>();
        Title = transform.Find("GameObject/BG/Sprite/Title").GetComponent<LanguageComponent>();
        Close = transform.Find("GameObject/BG/Close").GetComponent<CKButton>();
        award1 = transform.Find("GameObject/Roulette/bg/award1/Label").GetComponent<UILabel>();
        award2 = transform.Find("GameObject/Roulette/bg/award2/Label").GetComponent<UILabel>();
        award3 = transform.Find("GameObject/Roulette/bg/award3/Label").GetComponent<UILabel>();
        award4 = transform.Find("GameObject/Roulette/bg/award4/Label").GetComponent<UILabel>();
        award5 = transform.Find("GameObject/Roulette/bg/award5/Label").GetComponent<UILabel>();
        award6 = transform.Find("GameObject/Roulette/bg/award6/Label").GetComponent<UILabel>();
        Times = transform.Find("GameObject/Times").GetComponent<UILabel>();
        Ads = transform.Find("GameObject/Ads").GetComponent<CKButton>();
        EFF = transform.Find("GameObject/Ads/EFF").GetComponent<UIeff>();
        AdsLan = transform.Find("GameObject/Ads/Label").GetComponent<LanguageComponent>();
        Diamond = transform.Find("GameObject/Diamond").GetComponent<CKButton>();
        diamond = transform.Find("GameObject/Diamond/diamond").GetComponent<UILabel>();
        Award = transform.Find("GameObject/Award").gameObject;
        AwardLabel = transform.Find("GameObject/Award/AwardLabel").GetComponent<UILabel>();
        AwardIcon = transform.Find("GameObject/Award/AwardIcon").GetComponent<UISprite>();
        CloseAward = transform.Find("GameObject/Award/Close").GetComponent<CKButton>();
        Confirm = transform.Find("GameObject/Award/Confirm").GetComponent<CKButton>();
        Sound = transform.Find("GameObject/Sound").GetComponent<AudioSource>();
    }
}
