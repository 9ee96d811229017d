/*
 * Holds the scene references for the diamond shop window and resolves them in DoInit from fixed
 * child paths; btn1 to btn6 are the buttons under Shop1 to Shop6, in that order.
 */
using UnityEngine;

public class Page_DiamondsAutoProduce : Window
{
    public CKButton Shadow;
    public GameObject Shadow2;
    public TweenScale Ts;
    public LanguageComponent Title;
    public CKButton Close;
    public CKButton btn1;
    public CKButton btn2;
    public CKButton btn3;
    public CKButton btn4;
    public CKButton btn5;
    public CKButton btn6;

    /// <summary>
    /// Transform.Find returns null for a missing child, so each path must exist in the prefab or
    /// the GetComponent call after it throws.
    /// </summary>
    protected override void DoInit()
    {
        Shadow = base.transform.Find("Shadow").GetComponent<CKButton>();
        Shadow2 = (base.transform.Find("Shadow2")).gameObject;
        Ts = base.transform.Find("GameObject").GetComponent<TweenScale>();
        Title = base.transform.Find("GameObject/BG/Sprite/Title").GetComponent<LanguageComponent>();
        Close = base.transform.Find("GameObject/BG/Close").GetComponent<CKButton>();
        btn1 = base.transform.Find("GameObject/Shop1/btn").GetComponent<CKButton>();
        btn2 = base.transform.Find("GameObject/Shop2/btn").GetComponent<CKButton>();
        btn3 = base.transform.Find("GameObject/Shop3/btn").GetComponent<CKButton>();
        btn4 = base.transform.Find("GameObject/Shop4/btn").GetComponent<CKButton>();
        btn5 = base.transform.Find("GameObject/Shop5/btn").GetComponent<CKButton>();
        btn6 = base.transform.Find("GameObject/Shop6/btn").GetComponent<CKButton>();
    }
}
