/*
 * Base class for the menu window that binds the scene nodes under "Container" to public fields in
 * DoInit. Page_Menu calls base.DoInit first, so these fields exist before its click handlers and
 * sprite list use them. Each button node supplies both its CKButton and its UISprite from the same
 * transform, and the price label is the Label child of Buy.
 */
using UnityEngine;

public class Page_MenuAutoProduce : Window
{
	public CKButton Task;
	public UISprite TaskSprite;
	public CKButton Speed;
	public UISprite SpeedSprite;
	public CKButton Buy;
	public UISprite BuySprite;
	public UILabel Money;
	public CKButton Shop;
	public UISprite ShopSprite;
	public CKButton Upgrade;
	public UISprite UpgradeSprite;

    /// <summary>
    /// Transform.Find yields null for a missing path, so a renamed node fails here at GetComponent.
    /// </summary>
    protected override void DoInit()
    {
		this.Task = base.transform.Find("Container/Task").GetComponent<CKButton>();
		this.TaskSprite = base.transform.Find("Container/Task").GetComponent<UISprite>();
		this.Speed = base.transform.Find("Container/Speed").GetComponent<CKButton>();
		this.SpeedSprite = base.transform.Find("Container/Speed").GetComponent<UISprite>();
		this.Buy = base.transform.Find("Container/Buy").GetComponent<CKButton>();
		this.BuySprite = base.transform.Find("Container/Buy").GetComponent<UISprite>();
		this.Money = base.transform.Find("Container/Buy/Label").GetComponent<UILabel>();
		this.Shop = base.transform.Find("Container/Shop").GetComponent<CKButton>();
		this.ShopSprite = base.transform.Find("Container/Shop").GetComponent<UISprite>();
		this.Upgrade = base.transform.Find("Container/Upgrade").GetComponent<CKButton>();
		this.UpgradeSprite = base.transform.Find("Container/Upgrade").GetComponent<UISprite>();
		
    }
}
