using UnityEngine;

public class Page_VipAutoProduce : Window
{
    public CKButton Shadow ;
    public GameObject Shadow2 ;
    public TweenScale Ts ;
    public UIeff EFF ;
    public LanguageComponent Title ;
    public CKButton Close ;
    public LanguageComponent Label1 ;
    public LanguageComponent Label2 ;
    public LanguageComponent Label3 ;
    public LanguageComponent Label4 ;
    public LanguageComponent Label5 ;
    public LanguageComponent Label6 ;
    public CKButton Buy ;
    public LanguageComponent Btn1 ;
    public LanguageComponent Btn2 ;


	protected override void DoInit ()
	{
        Shadow = transform.Find("Shadow").GetComponent<CKButton>();
        Shadow2 = transform.Find("Shadow2").gameObject;
        Ts = transform.Find("GameObject").GetComponent<TweenScale>();
        EFF = transform.Find("GameObject").GetComponent<UIeff>();
        Title = transform.Find("GameObject/BG/Sprite/Title").GetComponent<LanguageComponent>();
        Close = transform.Find("GameObject/BG/Close").GetComponent<CKButton>();
        Label1 = transform.Find("GameObject/Content/Sprite (1)/Label").GetComponent<LanguageComponent>();
        Label2 = transform.Find("GameObject/Content/Sprite (2)/Label").GetComponent<LanguageComponent>();
        Label3 = transform.Find("GameObject/Content/Sprite (3)/Label").GetComponent<LanguageComponent>();
        Label4 = transform.Find("GameObject/Content/Sprite (4)/Label").GetComponent<LanguageComponent>();
        Label5 = transform.Find("GameObject/Content/Sprite (5)/Label").GetComponent<LanguageComponent>();
        Label6 = transform.Find("GameObject/Content/Sprite (6)/Label").GetComponent<LanguageComponent>();
        Buy = transform.Find("GameObject/Buy").GetComponent<CKButton>();
        Btn1 = transform.Find("GameObject/Buy/Label").GetComponent<LanguageComponent>();
        Btn2 = transform.Find("GameObject/Buy/Label (1)").GetComponent<LanguageComponent>();

	}
	
}
