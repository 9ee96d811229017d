using UnityEngine;

//tips老虎机界面
public class Page_AwardAutoProduce : Window
{
    //自动重写开始 Do Not Edit
    public CKButton Shadow;
    public GameObject Shadow2;
    public TweenScale Ts;
    public UIeff EFF;
    public CKButton Close;
    public LanguageComponent Title;
    public Transform Award1;
    public UILabel AwardLevel;
    public UILabel AwardLabel;
    public UISprite AwardIcon;
    public Transform Award2;
    public UISprite Role;
    public UILabel Level;
    public UISprite Atk;
    public LanguageComponent ATKLan;
    public UISprite Speed;
    public LanguageComponent SPEEDLan;
    public CKButton Confirm;
    public LanguageComponent OK;
    public AudioSource Sound;
    protected override void DoInit()
    {
        Shadow = transform.Find("Shadow").GetComponent<CKButton>();
        Shadow2 = transform.Find("Shadow2").gameObject;
        Ts = transform.Find("GameObject").GetComponent<TweenScale>();
        EFF = transform.Find("GameObject/EFF").GetComponent<UIeff>();
        Close = transform.Find("GameObject/BG/Close").GetComponent<CKButton>();
        Title = transform.Find("GameObject/BG/Title").GetComponent<LanguageComponent>();
        Award1 = transform.Find("GameObject/Award1").GetComponent<Transform>();
        AwardLevel = transform.Find("GameObject/Award1/Level").GetComponent<UILabel>();
        AwardLabel = transform.Find("GameObject/Award1/AwardLabel").GetComponent<UILabel>();
        AwardIcon = transform.Find("GameObject/Award1/AwardIcon").GetComponent<UISprite>();
        Award2 = transform.Find("GameObject/Award2").GetComponent<Transform>();
        Role = transform.Find("GameObject/Award2/Role").GetComponent<UISprite>();
        Level = transform.Find("GameObject/Award2/Data/Label").GetComponent<UILabel>();
        Atk = transform.Find("GameObject/Award2/Data/Atk/Sprite").GetComponent<UISprite>();
        ATKLan = transform.Find("GameObject/Award2/Data/Atk/Label").GetComponent<LanguageComponent>();
        Speed = transform.Find("GameObject/Award2/Data/Speed/Sprite").GetComponent<UISprite>();
        SPEEDLan = transform.Find("GameObject/Award2/Data/Speed/Label").GetComponent<LanguageComponent>();
        Confirm = transform.Find("GameObject/Confirm").GetComponent<CKButton>();
        OK = transform.Find("GameObject/Confirm/Label").GetComponent<LanguageComponent>();
        Sound = transform.Find("GameObject/Sound").GetComponent<AudioSource>();
    }
}
