/*
 * Finds the shop window's widgets by fixed child paths under the window root and stores them in
 * public fields. Page_Shop calls this DoInit first, so the fields are set before it attaches
 * handlers to them.
 */
using UnityEngine;

public class Page_ShopAutoProduce : Window
{
	public CKButton Shadow;

	public GameObject Shadow2;

	public TweenPosition Tp;

	public LanguageComponent Title;

	public CKButton Close;

	public ListView roleView;

	public GameObject RoleContainer;

	protected override void DoInit()
	{
		Shadow = base.transform.Find("Shadow").GetComponent<CKButton>();
		Shadow2 = base.transform.Find("Shadow2").gameObject;
		Tp = base.transform.Find("GameObject").GetComponent<TweenPosition>();
		Title = base.transform.Find("GameObject/BG/Sprite/Title").GetComponent<LanguageComponent>();
		Close = base.transform.Find("GameObject/BG/Close").GetComponent<CKButton>();
		roleView = base.transform.Find("GameObject/roleView").GetComponent<ListView>();
		RoleContainer = base.transform.Find("GameObject/RoleContainer").gameObject;
	}
}
