/*
 * Base window for the ranking page. DoInit looks up each widget by a fixed path under this
 * object's transform and stores it in a public field. The paths must match the prefab: a missing
 * child makes Find return null, and the GetComponent or gameObject call on it then throws.
 * Page_Rank calls this through base.DoInit before it uses any field.
 */
using UnityEngine;
public class Page_RankAutoProduce : Window
{
    public GameObject Shadow2;
    public TweenPosition Tp;
    public LanguageComponent Title;
    public CKButton Close;
    public UILabel PlayerRank;
    public LanguageComponent Content;
    public ListView listView;
    public UILabel Rank;
    public GameObject NoDIY;
    public UITexture DIY;
    public UILabel Money;
    protected override void DoInit()
    {
        Shadow2 = transform.Find("Shadow2").gameObject;
        Tp = transform.Find("GameObject").GetComponent<TweenPosition>();
        Title = transform.Find("GameObject/BG/Sprite/Title").GetComponent<LanguageComponent>();
        Close = transform.Find("GameObject/BG/Close").GetComponent<CKButton>();
        PlayerRank = transform.Find("GameObject/BG/Sprite (2)/Sprite/Label").GetComponent<UILabel>();
        Content = transform.Find("GameObject/BG/Content").GetComponent<LanguageComponent>();
        listView = transform.Find("GameObject/listView").GetComponent<ListView>();
        Rank = transform.Find("GameObject/Player/rank").GetComponent<UILabel>();
        // NoDIY is the default role sprite of the player's own row and DIY is its custom avatar
        // texture. Page_Rank shows one and hides the other.
        NoDIY = transform.Find("GameObject/Player/role/Sprite").gameObject;
        DIY = transform.Find("GameObject/Player/role/DIY").GetComponent<UITexture>();
        Money = transform.Find("GameObject/Player/money/money").GetComponent<UILabel>();
    }
}
