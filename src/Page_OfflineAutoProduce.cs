/*
 * Base class for the offline-earnings popup that binds its scene nodes to public fields in DoInit.
 * Page_Offline calls base.DoInit before attaching handlers. Ts and Shadow2 drive the open/close
 * animation. The Ads and Diamond buttons each carry localized labels, "diamond" shows the diamond
 * cost, and EFF under Ads is started when the window opens. AdsLabel and AdsLan come from the same
 * node.
 */
using UnityEngine;

public class Page_OfflineAutoProduce : Window
{
	public CKButton Shadow;
	public GameObject Shadow2;
	public TweenScale Ts;
	public LanguageComponent Title;
	public CKButton Close;
	public UILabel Money;
	public CKButton Ads;
	public UIeff EFF;
	public UILabel AdsLabel;
	public LanguageComponent AdsLan;
	public CKButton Diamond;
	public LanguageComponent DiamondLan;
	public UILabel diamond;

    protected override void DoInit()
    {
		this.Shadow = base.transform.Find("Shadow").GetComponent<CKButton>();
		this.Shadow2 = base.transform.Find("Shadow2").gameObject;
		this.Ts = base.transform.Find("GameObject").GetComponent<TweenScale>();
		this.Title = base.transform.Find("GameObject/BG/Sprite/Title").GetComponent<LanguageComponent>();
		this.Close = base.transform.Find("GameObject/BG/Close").GetComponent<CKButton>();
		this.Money = base.transform.Find("GameObject/Money").GetComponent<UILabel>();
		this.Ads = base.transform.Find("GameObject/Ads").GetComponent<CKButton>();
		this.EFF = base.transform.Find("GameObject/Ads/EFF").GetComponent<UIeff>();
		this.AdsLabel = base.transform.Find("GameObject/Ads/Label").GetComponent<UILabel>();
		this.AdsLan = base.transform.Find("GameObject/Ads/Label").GetComponent<LanguageComponent>();
		this.Diamond = base.transform.Find("GameObject/Diamond").GetComponent<CKButton>();
		this.DiamondLan = base.transform.Find("GameObject/Diamond/Label").GetComponent<LanguageComponent>();
		this.diamond = base.transform.Find("GameObject/Diamond/diamond").GetComponent<UILabel>();
    }
}
