/*
 * Manages the VIP offer page as a single instance that is created from its prefab the first time
 * inst is read. Each show sets the localized title and six labels from their language keys. It
 * then plays scale tweens on the six label containers and on the buy button. The Close button and
 * the pause key both stop those tweens, hide EFF and hide the page. The Buy button only calls
 * IAPManager. The reward is applied in BuyCallBack, which makes the player a VIP, adds diamonds
 * and hides the page.
 */
using UnityEngine;
using System.Collections.Generic;

public class Page_Vip : Page_VipAutoProduce
{

    static Page_Vip _inst;
    public static Page_Vip inst
    {
        get
        {
            if (_inst == null)
            {
                GameObject containerObject = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = containerObject.AddComponent<Page_Vip>();
            }
            return _inst;
        }
    }

    static string UIPath { get { return "Page_Vip"; } }
    /// <summary>
    /// DoShow resets this flag, and both close paths set it. Only DoPauseKey checks it, so repeated
    /// pause presses after closing do not run CloseTw and Hide again.
    /// </summary>
    private bool isClose;
    public Page_Vip()
    {

    }

    protected override void DoInit()
    {
        // The base DoInit assigns Close, Buy and the labels. Without it, the handler assignments
        // below would run on null fields.
        base.DoInit();
        Close.OnClick = (go) =>
          {
              isClose = true;
              CloseTw();
              Hide();
          };

        Buy.OnClick = (go) =>
        {
            // This handler grants nothing by itself; the rewards are applied in BuyCallBack.
            IAPManager.inst.OnBuyCoins(6);
        };
    }
    protected override void DoShow()
    {
        isClose = false;

        // The text is fetched by key on every show, not cached, so each opening uses the language
        // that is current at that moment.
        SetText(Title.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Title.key));
        SetText(Label1.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Label1.key));
        SetText(Label2.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Label2.key));
        SetText(Label3.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Label3.key));
        SetText(Label4.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Label4.key));
        SetText(Label5.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Label5.key));
        SetText(Label6.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Label6.key));
      

        // Each label's TweenScale sits on its parent "Sprite (n)" object, not on the label itself.
        UtilsNGUI.PlayTween(Label1.transform.parent.gameObject.GetComponent<TweenScale>(), false);
        UtilsNGUI.PlayTween(Label2.transform.parent.gameObject.GetComponent<TweenScale>(), false);
        UtilsNGUI.PlayTween(Label3.transform.parent.gameObject.GetComponent<TweenScale>(), false);
        UtilsNGUI.PlayTween(Label4.transform.parent.gameObject.GetComponent<TweenScale>(), false);
        UtilsNGUI.PlayTween(Label5.transform.parent.gameObject.GetComponent<TweenScale>(), false);
        UtilsNGUI.PlayTween(Label6.transform.parent.gameObject.GetComponent<TweenScale>(), false);
        UtilsNGUI.PlayTween(Buy.gameObject.GetComponent<TweenScale>(), false);
    }

    public void CloseTw()
    {
        // The list names the same seven tweens that DoShow starts, so every tween started there
        // gets disabled here.
        UtilsNGUI.DisabledTweens(new List<UITweener>() {
                        Label1.transform.parent.gameObject.GetComponent<TweenScale>(),
                        Label2.transform.parent.gameObject.GetComponent<TweenScale>(),
                        Label3.transform.parent.gameObject.GetComponent<TweenScale>(),
                        Label4.transform.parent.gameObject.GetComponent<TweenScale>(),
                        Label5.transform.parent.gameObject.GetComponent<TweenScale>(),
                        Label6.transform.parent.gameObject.GetComponent<TweenScale>(),
                        Buy.gameObject.GetComponent<TweenScale>()
        });

        EFF.Hide();
    }

    protected override void ReLoad()
    {
        // This reloads the prefab path without storing the result, so _inst is unchanged.
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }

    public void BuyCallBack()
    {
        // The diamond amount is passed as the string "10". This path does not call CloseTw or set
        // isClose.
        SingerObject<PlayerInfo>.inst.OnBeComeVip(true);
        SingerObject<SLongMoneyManager>.inst.AddMoney("10", SLongMoneyManager.MoneyType.Diamond);
        Hide();
    }
    public override void DoPauseKey()
    {
        // The pause key closes the page only while it is still open since the last DoShow.
        if (!isClose)
        {
            isClose = true;
            CloseTw();
            Hide();
        }
    }
}
