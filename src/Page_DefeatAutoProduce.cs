/*
 * Holds the scene references for the defeat window and resolves them in DoInit from fixed child
 * paths under the window's transform. Content groups four localized labels used for most
 * languages, while CN and HANT are separate objects that Page_Defeat toggles. Ads carries the EFF
 * effect and its label, and Drop has its own label.
 */
using UnityEngine;

public class Page_DefeatAutoProduce : Window
{
    public CKButton Shadow;
    public GameObject Shadow2;
    public TweenScale Ts;
    public LanguageComponent Title;
    public GameObject Content;
    public LanguageComponent Content1;
    public LanguageComponent Content2;
    public LanguageComponent Content3;
    public LanguageComponent Content4;
    public GameObject CN;
    public GameObject HANT;
    public CKButton Ads;
    public UIeff EFF;
    public LanguageComponent AdsLan;
    public CKButton Drop;
    public LanguageComponent DropLan;

    /// <summary>
    /// Transform.Find returns null for a missing path, so renaming a child in the prefab makes the
    /// next GetComponent call throw; Page_Defeat relies on every field being set before it attaches
    /// handlers.
    /// </summary>
    protected override void DoInit()
    {
        Shadow = base.transform.Find("Shadow").GetComponent<CKButton>();
        Shadow2 = (base.transform.Find("Shadow2")).gameObject;
        Ts = base.transform.Find("GameObject").GetComponent<TweenScale>();
        Title = base.transform.Find("GameObject/BG/Title").GetComponent<LanguageComponent>();
        Content = (base.transform.Find("GameObject/BG/Content")).gameObject;
        Content1 = base.transform.Find("GameObject/BG/Content/Content1").GetComponent<LanguageComponent>();
        Content2 = base.transform.Find("GameObject/BG/Content/Content2").GetComponent<LanguageComponent>();
        Content3 = base.transform.Find("GameObject/BG/Content/Content3").GetComponent<LanguageComponent>();
        Content4 = base.transform.Find("GameObject/BG/Content/Content4").GetComponent<LanguageComponent>();
        CN = (base.transform.Find("GameObject/BG/CN")).gameObject;
        HANT = (base.transform.Find("GameObject/BG/HANT")).gameObject;
        Ads = base.transform.Find("GameObject/Ads").GetComponent<CKButton>();
        EFF = base.transform.Find("GameObject/Ads/EFF").GetComponent<UIeff>();
        AdsLan = base.transform.Find("GameObject/Ads/Label").GetComponent<LanguageComponent>();
        Drop = base.transform.Find("GameObject/Drop").GetComponent<CKButton>();
        DropLan = base.transform.Find("GameObject/Drop/Label").GetComponent<LanguageComponent>();
    }
}
