/*
 * Looks up the victory popup's parts by path under its transform when DoInit runs. Page_Victory
 * calls this base first, then hooks Shadow, Close and Confirm to its close step, and in DoShow
 * writes the level, gems and coins into Level, Gem and Coin.
 */
using UnityEngine;

/// <summary>
/// Holds references to the victory page children; the paths must match the prefab hierarchy.
/// </summary>
public class Page_VictoryAutoProduce : Window
{
    public CKButton Shadow;
    public GameObject Shadow2;
    public TweenScale Ts;
    public LanguageComponent Title;
    public CKButton Close;
    public UILabel Level;
    public UILabel Gem;
    public UILabel Coin;
    public CKButton Confirm;
    public LanguageComponent OK;

    protected override void DoInit()
    {
        Shadow = base.transform.Find("Shadow").GetComponent<CKButton>();
        Shadow2 = base.transform.Find("Shadow2").gameObject;
        // Ts scales the GameObject child that holds the popup; UIUtils plays it forward to open
        // the page and back to close it.
        Ts = base.transform.Find("GameObject").GetComponent<TweenScale>();
        Title = base.transform.Find("GameObject/BG/Title").GetComponent<LanguageComponent>();
        Close = base.transform.Find("GameObject/BG/Close").GetComponent<CKButton>();
        Level = base.transform.Find("GameObject/BG/Level").GetComponent<UILabel>();
        Gem = base.transform.Find("GameObject/Gem/num").GetComponent<UILabel>();
        Coin = base.transform.Find("GameObject/Coin/num").GetComponent<UILabel>();
        Confirm = base.transform.Find("GameObject/Confirm").GetComponent<CKButton>();
        OK = base.transform.Find("GameObject/Confirm/Label").GetComponent<LanguageComponent>();
    }
}
