/*
 * Looks up the tips popup's parts by path under the page's own transform when DoInit runs.
 * Page_Tips calls this base DoInit first, so the fields are filled before it attaches the button
 * handlers.
 */
using UnityEngine;

/// <summary>
/// Holds references to the tips page children; the paths must match the prefab hierarchy.
/// </summary>
public class Page_TipsAutoProduce : Window
{
    public CKButton Shadow;
    public GameObject Shadow2;
    public TweenScale Ts;
    public LanguageComponent Title;
    public CKButton Close;
    public UILabel Content;
    public CKButton Confirm;
    public LanguageComponent OK;

    protected override void DoInit()
    {
        Shadow = base.transform.Find("Shadow").GetComponent<CKButton>();
        Shadow2 = base.transform.Find("Shadow2").gameObject;
        Ts = base.transform.Find("GameObject").GetComponent<TweenScale>();
        Title = base.transform.Find("GameObject/BG/Title").GetComponent<LanguageComponent>();
        Close = base.transform.Find("GameObject/BG/Close").GetComponent<CKButton>();
        Content = base.transform.Find("GameObject/Content").GetComponent<UILabel>();
        Confirm = base.transform.Find("GameObject/Confirm").GetComponent<CKButton>();
        // OK holds the language key on the Confirm button's label; Page_Tips translates that key
        // into the UILabel on the same object.
        OK = base.transform.Find("GameObject/Confirm/Label").GetComponent<LanguageComponent>();
    }
}
