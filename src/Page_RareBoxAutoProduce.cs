/*
 * Base window for the item popup. DoInit binds each widget by its fixed child path under this
 * transform and stores it in a public field, so the prefab hierarchy must keep these names.
 * Page_RareBox calls this first and then attaches handlers to Ads, Diamond and Close and fills the
 * labels. Ts is the scale tween that UIUtils open and close calls animate, and Shadow2 is the
 * backdrop object passed along with it.
 */
using UnityEngine;
public class Page_RareBoxAutoProduce : Window
{
    public CKButton Shadow;
    public GameObject Shadow2;
    public TweenScale Ts;
    public CKButton Close;
    public LanguageComponent Title;
    public UISprite Role;
    public UILabel Level;
    public UISprite Atk;
    public LanguageComponent ATKLan;
    public UISprite Speed;
    public LanguageComponent SPEEDLan;
    public CKButton Ads;
    public UIeff EFF;
    public UILabel AdsLabel;
    public LanguageComponent AdsLan;
    public CKButton Diamond;
    public UILabel diamond;
    protected override void DoInit()
    {
        Shadow = transform.Find("Shadow").GetComponent<CKButton>();
        Shadow2 = transform.Find("Shadow2").gameObject;
        Ts = transform.Find("GameObject").GetComponent<TweenScale>();
        Close = transform.Find("GameObject/BG/Close").GetComponent<CKButton>();
        Title = transform.Find("GameObject/BG/Title").GetComponent<LanguageComponent>();
        Role = transform.Find("GameObject/Award/Role").GetComponent<UISprite>();
        Level = transform.Find("GameObject/Award/Data/Level/Label").GetComponent<UILabel>();
        Atk = transform.Find("GameObject/Award/Data/Atk/Sprite").GetComponent<UISprite>();
        ATKLan = transform.Find("GameObject/Award/Data/Atk/Label").GetComponent<LanguageComponent>();
        Speed = transform.Find("GameObject/Award/Data/Speed/Sprite").GetComponent<UISprite>();
        SPEEDLan = transform.Find("GameObject/Award/Data/Speed/Label").GetComponent<LanguageComponent>();
        Ads = transform.Find("GameObject/Ads").GetComponent<CKButton>();
        // EFF sits under the Ads button. Page_RareBox initialises it from the open-window
        // callback.
        EFF = transform.Find("GameObject/Ads/EFF").GetComponent<UIeff>();
        AdsLabel = transform.Find("GameObject/Ads/Label").GetComponent<UILabel>();
        // AdsLabel and AdsLan come from the same child: one is its label component and the other
        // holds its language key.
        AdsLan = transform.Find("GameObject/Ads/Label").GetComponent<LanguageComponent>();
        Diamond = transform.Find("GameObject/Diamond").GetComponent<CKButton>();
        diamond = transform.Find("GameObject/Diamond/diamond").GetComponent<UILabel>();
    }
}
