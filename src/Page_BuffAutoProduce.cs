/*
 * Holds every widget of the buff window and finds each one by a fixed child path under the
 * window's transform. Page_Buff derives from this class, calls this DoInit first, and then
 * attaches handlers and text to these fields. The paths must match the prefab hierarchy.
 * Transform.Find returns null for a missing child, and the GetComponent call after it then throws,
 * ending DoInit early and leaving the later fields unset. Renaming or moving a node in the prefab
 * therefore means changing its path here too.
 */
using UnityEngine;
using UITools;

public class Page_BuffAutoProduce : Window
{
    /// <summary>
    /// Shadow2 and Tp are the objects Page_Buff passes to UIUtils.OpenWindows and CloseWindows.
    /// </summary>
    public CKButton Shadow;
    public GameObject Shadow2;
    public TweenPosition Tp;
    public CKButton Close;
    public LanguageComponent Title;
    /// <summary>
    /// IncomeProps and TimeProps are the two tab buttons. Page_Buff finds each one's Label child to
    /// change its outline colour.
    /// </summary>
    public CKButton IncomeProps;
    public LanguageComponent IncomePropsLan;
    public CKButton TimeProps;
    public LanguageComponent TimePropsLan;
    /// <summary>
    /// Income tab widgets. For each buff there is an ad button with its effect and label, a diamond
    /// button with a price label, a fill sprite and label for the remaining time, and a text.
    /// </summary>
    public GameObject IncomeWindow;
    public CKButton Ads1;
    public LanguageComponent AdsLan1;
    public CKButton Ads2;
    public LanguageComponent AdsLan2;
    public CKButton IncomeDiamond1;
    public UILabel IncomeDiamondnNum1;
    public CKButton IncomeDiamond2;
    public UILabel IncomeDiamondnNum2;
    /// <summary>
    /// Time tab widgets. For each of the three shop slots there is a text, a diamond button with a
    /// price label, and a label for the money amount.
    /// </summary>
    public GameObject TimeWindow;
    public LanguageComponent TimeLan1;
    public CKButton TimeDiamond1;
    public UILabel TimeDiamondNum1;
    public UILabel money1;
    public LanguageComponent TimeLan2;
    public CKButton TimeDiamond2;
    public UILabel TimeDiamondNum2;
    public UILabel money2;
    public LanguageComponent TimeLan3;
    public CKButton TimeDiamond3;
    public UILabel TimeDiamondNum3;
    public UILabel money3;
    public UIeff EFF1;
    public UIeff EFF2;
    public UISprite BuffTime1;
    public UILabel TimeLabel1;

    public UISprite BuffTime2;
    public UILabel TimeLabel2;

    public LanguageComponent Content1;
    public LanguageComponent Content2;
    /// <summary>
    /// DoInit overwrites whatever these public fields held before, so the paths below, not editor
    /// assignments, decide which objects are used.
    /// </summary>
    protected override void DoInit()
    {
        // Shadow and Shadow2 sit directly under the root. Everything else is under the GameObject
        // child, whose TweenPosition becomes Tp.
        Shadow = base.transform.Find("Shadow").GetComponent<CKButton>();
        Shadow2 = base.transform.Find("Shadow2").gameObject;
        Tp = this.transform.Find("GameObject").GetComponent<TweenPosition>();
        Close = this.transform.Find("GameObject/BG/Close").GetComponent<CKButton>();
        Title = this.transform.Find("GameObject/BG/Title").GetComponent<LanguageComponent>();
        IncomeProps = this.transform.Find("GameObject/IncomeProps").GetComponent<CKButton>();
        IncomePropsLan = this.transform.Find("GameObject/IncomeProps/Label").GetComponent<LanguageComponent>();
        TimeProps = this.transform.Find("GameObject/TimeProps").GetComponent<CKButton>();
        TimePropsLan = this.transform.Find("GameObject/TimeProps/Label").GetComponent<LanguageComponent>();
        IncomeWindow = this.transform.Find("GameObject/IncomeWindow").gameObject;
        // Buff1 widgets serve the AtkSpeed buff and Buff2 widgets the Three buff in Page_Buff's
        // handlers and UpdateBuff.
        Ads1 = this.transform.Find("GameObject/IncomeWindow/Buff1/Ads").GetComponent<CKButton>();
        EFF1 = this.transform.Find("GameObject/IncomeWindow/Buff1/Ads/EFF").GetComponent<UIeff>();
        AdsLan1 = this.transform.Find("GameObject/IncomeWindow/Buff1/Ads/Label").GetComponent<LanguageComponent>();
        IncomeDiamond1 = this.transform.Find("GameObject/IncomeWindow/Buff1/Diamond").GetComponent<CKButton>();
        IncomeDiamondnNum1 = this.transform.Find("GameObject/IncomeWindow/Buff1/Diamond/num").GetComponent<UILabel>();
        BuffTime1 = this.transform.Find("GameObject/IncomeWindow/Buff1/Time/Time").GetComponent<UISprite>();
        TimeLabel1 = this.transform.Find("GameObject/IncomeWindow/Buff1/Label").GetComponent<UILabel>();
        Content1 = this.transform.Find("GameObject/IncomeWindow/Buff1/Content").GetComponent<LanguageComponent>();
        Ads2 = this.transform.Find("GameObject/IncomeWindow/Buff2/Ads").GetComponent<CKButton>();
        EFF2 = this.transform.Find("GameObject/IncomeWindow/Buff2/Ads/EFF").GetComponent<UIeff>();
        AdsLan2 = this.transform.Find("GameObject/IncomeWindow/Buff2/Ads/Label").GetComponent<LanguageComponent>();
        IncomeDiamond2 = this.transform.Find("GameObject/IncomeWindow/Buff2/Diamond").GetComponent<CKButton>();
        IncomeDiamondnNum2 = this.transform.Find("GameObject/IncomeWindow/Buff2/Diamond/num").GetComponent<UILabel>();
        BuffTime2 = this.transform.Find("GameObject/IncomeWindow/Buff2/Time/Time").GetComponent<UISprite>();
        TimeLabel2 = this.transform.Find("GameObject/IncomeWindow/Buff2/Label").GetComponent<UILabel>();
        Content2 = this.transform.Find("GameObject/IncomeWindow/Buff2/Content").GetComponent<LanguageComponent>();
        TimeWindow = this.transform.Find("GameObject/TimeWindow").gameObject;
        // shop1 to shop3 match rows 0 to 2 of the time props table, which Page_Buff uses for
        // prices and multipliers.
        TimeLan1 = this.transform.Find("GameObject/TimeWindow/shop1/bg/Sprite/Label").GetComponent<LanguageComponent>();
        TimeDiamond1 = this.transform.Find("GameObject/TimeWindow/shop1/diamond").GetComponent<CKButton>();
        TimeDiamondNum1 = this.transform.Find("GameObject/TimeWindow/shop1/diamond/num").GetComponent<UILabel>();
        money1 = this.transform.Find("GameObject/TimeWindow/shop1/money").GetComponent<UILabel>();
        TimeLan2 = this.transform.Find("GameObject/TimeWindow/shop2/bg/Sprite/Label").GetComponent<LanguageComponent>();
        TimeDiamond2 = this.transform.Find("GameObject/TimeWindow/shop2/diamond").GetComponent<CKButton>();
        TimeDiamondNum2 = this.transform.Find("GameObject/TimeWindow/shop2/diamond/num").GetComponent<UILabel>();
        money2 = this.transform.Find("GameObject/TimeWindow/shop2/money").GetComponent<UILabel>();
        TimeLan3 = this.transform.Find("GameObject/TimeWindow/shop3/bg/Sprite/Label").GetComponent<LanguageComponent>();
        TimeDiamond3 = this.transform.Find("GameObject/TimeWindow/shop3/diamond").GetComponent<CKButton>();
        TimeDiamondNum3 = this.transform.Find("GameObject/TimeWindow/shop3/diamond/num").GetComponent<UILabel>();
        money3 = this.transform.Find("GameObject/TimeWindow/shop3/money").GetComponent<UILabel>();
    }
}
