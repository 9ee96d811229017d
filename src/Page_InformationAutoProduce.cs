/*
 * Holds the settings window's widget references and fills them in DoInit from fixed child paths
 * under the window. Page_Information runs this before wiring its handlers, so every path must
 * resolve. A missing child makes Find return null and the GetComponent call on it fail.
 */
using UnityEngine;

public class Page_InformationAutoProduce : Window
{
    public CKButton Shadow;
    public GameObject Shadow2;
    public TweenScale Ts;
    public CKButton Close;
    public LanguageComponent Title;
    public CKButton FB;
    public LanguageComponent FBLab;
    public GameObject Award;
    public UILabel Name;
    public LanguageComponent SoundLan;
    public CKButton Sound;
    public LanguageComponent MusicLan;
    public CKButton Music;
    public UILabel Money;
    public LanguageComponent SECLan;
    public LanguageComponent LabelLan;
    protected override void DoInit()
    {
        Shadow = transform.Find("Shadow").GetComponent<CKButton>();
        Shadow2 = transform.Find("Shadow2").gameObject;
        Ts = transform.Find("GameObject").GetComponent<TweenScale>();
        Close = transform.Find("GameObject/BG/Close").GetComponent<CKButton>();
        Title = transform.Find("GameObject/BG/Title").GetComponent<LanguageComponent>();
        FB = transform.Find("GameObject/Window/FB").GetComponent<CKButton>();
        FBLab = transform.Find("GameObject/Window/FB/Label").GetComponent<LanguageComponent>();
        Award = transform.Find("GameObject/Window/FB/Award").gameObject;
        Name = transform.Find("GameObject/Window/Name/Label").GetComponent<UILabel>();
        // SoundLan and MusicLan sit on the row objects, while Sound and Music are their Btn
        // children, whose UISprite shows the on or off state.
        SoundLan = transform.Find("GameObject/Window/Sound").GetComponent<LanguageComponent>();
        Sound = transform.Find("GameObject/Window/Sound/Btn").GetComponent<CKButton>();
        MusicLan = transform.Find("GameObject/Window/Music").GetComponent<LanguageComponent>();
        Music = transform.Find("GameObject/Window/Music/Btn").GetComponent<CKButton>();
        // The three money labels are bound separately: Label1 receives the income text set in
        // code, while Label2 and Label3 receive localized strings.
        Money = transform.Find("GameObject/Money/Label1").GetComponent<UILabel>();
        SECLan = transform.Find("GameObject/Money/Label2").GetComponent<LanguageComponent>();
        LabelLan = transform.Find("GameObject/Money/Label3").GetComponent<LanguageComponent>();
    }
}
