/*
 * Bottom menu bar window, created lazily as a singleton, whose five buttons open the task, buff
 * and shop pages or run a quick buy. The field `type` records which tab is selected. UpdateSprite
 * puts the old tab's sprite back to its "01" name and gives the new tab its "02" name.
 * CloseWindows clears the tab, re-enables Buy and restores the panel depth. A top-window listener
 * raises the panel depth to 9999 while a shop, task or buff page is on top, and otherwise puts
 * back the depth saved when this window was on top.
 */
using System.Collections.Generic;
using UnityEngine;

public class Page_Menu : Page_MenuAutoProduce {
	public enum Type
	{
		task,speed,buy,shop,upgrade,none
	}
	private static Page_Menu _inst;
	/// <summary>
	/// Panel depth captured when this window becomes the top window; ResetDepth writes it back.
	/// </summary>
	private int curDe;
	private string _spritePrefix = "ui_main_button_";
	/// <summary>
	/// Filled in Type enum order (task=0 … upgrade=4), so spriteList[(int)type] is that tab's
	/// sprite.
	/// </summary>
	private List<UISprite> spriteList = new List<UISprite>();
	public Type type = Type.none;
	#region 单例
    private static string UIPath {
        get {
            return "Page_Menu";
        }
    }

    /// <summary>
    /// First access loads the prefab through AssetsManager and attaches this component to it; later
    /// calls reuse the same instance.
    /// </summary>
    public static Page_Menu inst {
        get {
            if (_inst == null) {
                GameObject go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath);
                _inst = go.AddComponent<Page_Menu>();
            }
            return _inst;
        }
    }
	#endregion

    bool HasTabWindowTop() {
        return
        SingerObject<WindowManager>.inst.IsWindowTop<Page_Shop>() ||
        SingerObject<WindowManager>.inst.IsWindowTop<Page_Task>() ||
        SingerObject<WindowManager>.inst.IsWindowTop<Page_Buff>();
    }

    protected override void DoInit() {
        base.DoInit();
		// Keeps the quick-buy price label current whenever the price changes, not only on DoShow.
		SingerObject<QuickBuyManager>.inst.OnQuickBuyMoneyChange += UpdateMoney;
		spriteList.Add(TaskSprite);
		spriteList.Add(SpeedSprite);
		spriteList.Add(BuySprite);
		spriteList.Add(ShopSprite);
		spriteList.Add(UpgradeSprite);
        // Runs on every top-window change. If this menu is on top, its depth is saved. If another
        // window is on top, depth goes to 9999 only while a tab page is on top.
        SingerObject<WindowManager>.inst.OnTopWindowChange += (Window win) =>
        {
            if (win == this)
            {
                curDe = contentPanel.depth;
            }
            else
            {
                if (HasTabWindowTop())
                {
                    SetTopDepth();
                }
                else
                {
                    ResetDepth();
                }
            }
        };
		// Tab buttons ignore a click on the tab that is already selected; a new tab disables Buy,
		// highlights itself and shows its page.
		Task.OnClick = (GameObject go)=>{
			if(type != Type.task) {
				ChangeWindows();
				UpdateSprite(Type.task);
				Page_Task.inst.Show();
			}
		};

		Speed.OnClick = (GameObject go)=>{
			if(type != Type.speed) {
				ChangeWindows();
				UpdateSprite(Type.speed);
				Page_Buff.inst.Show();
			}
		};

		// Buy has no guard and quick-buys on every click. UpdateSprite(Type.buy) resets the
		// previous tab's sprite and sets type to buy without highlighting Buy.
		Buy.OnClick = (GameObject go)=>{
			UpdateSprite(Type.buy);
			SingerObject<QuickBuyManager>.inst.QuickBuy();
		};

		Shop.OnClick = (GameObject go)=>{
			if(type != Type.shop) {
				ChangeWindows();
				UpdateSprite(Type.shop);
				Page_Shop.inst.Show();
			}
		};
		Upgrade.OnClick = (GameObject go)=>{
			if(type != Type.upgrade) {
				ChangeWindows();
				UpdateSprite(Type.upgrade);
				Page_Shop.inst.Show();
			}
		};
    }

    void SetTopDepth() {
        contentPanel.depth = 9999;
    }

    public void ResetDepth() {
        contentPanel.depth = curDe;
    }

	protected override void DoShow() {
		Init();
		UpdateMoney();
	}
    protected override void ReLoad() {
		SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }
    public override void DoPauseKey() {
    }

	/// <summary>
	/// Example: type=task, _type=shop sets TaskSprite to "ui_main_button_task01" and ShopSprite to
	/// "ui_main_button_shop02", then type becomes shop. The none check also keeps index 5 out of
	/// spriteList.
	/// </summary>
	private void UpdateSprite(Type _type) {
		if(type!=Type.none && type!=Type.buy) {
			SetSprite(spriteList[(int)type],_spritePrefix+type.ToString()+"01");
		}
		if(_type!=Type.buy) {
			SetSprite(spriteList[(int)_type],_spritePrefix+_type.ToString()+"02");
		}
		type = _type;
	}

	/// <summary>
	/// Task is enabled only when the Achievement unlock is reached at the map's maximum level.
	/// </summary>
	private void Init() {
		Task.GetComponent<UIButton>().isEnabled = SingerObject<LevelUnlockMananger>.inst.IsUnlock(LevelUnlockMananger.UnlockFunction.Achievement,SingerObject<GameSceneManager>.inst.GetMapMaxLvl());
		SetSprite(SpeedSprite,_spritePrefix+"speed01");
		SetSprite(BuySprite,_spritePrefix+"buy01");
		SetSprite(ShopSprite,_spritePrefix+"shop01");
		SetSprite(UpgradeSprite,_spritePrefix+"upgrade01");
	}
	/// <summary>
	/// The shop case resets both the Shop and Upgrade sprites. Every case then clears the tab,
	/// re-enables Buy and restores the saved depth.
	/// </summary>
	public void CloseWindows(Type _type) {
		switch(_type) {
			case Type.task: SetSprite(TaskSprite,_spritePrefix+"task01");break;
			case Type.speed: SetSprite(SpeedSprite, _spritePrefix + "speed01"); break;
			case Type.shop: 
				SetSprite(ShopSprite, _spritePrefix + "shop01"); 
				SetSprite(UpgradeSprite, _spritePrefix + "upgrade01"); 
				break;
			case Type.upgrade: SetSprite(UpgradeSprite, _spritePrefix + "upgrade01"); break;
			default : break;
		}
		type = Type.none;
		UnLockBuy(true);
		ResetDepth();
	}
	public void ChangeWindows() {
		// Buy stays disabled while a tab page is open, until CloseWindows enables it again.
		UnLockBuy(false);
		switch(type) {
			case Type.task: break;
			case Type.speed: break;
			case Type.buy: break;
			case Type.shop: break;
			case Type.upgrade: break;
			case Type.none: break;
			default: break;
		}
	}
	public void UnLockTask() {
		Task.GetComponent<UIButton>().isEnabled = true;
	}
	public void UpdateMoney(){
		// The quick-buy amount is formatted through SLongUnitTransform before it is written to the
		// Money label.
		SetText(Money,SingerObject<SLongUnitTransform>.inst.Transform(SingerObject<QuickBuyManager>.inst.GetQuickBuyMoney())); 
	}
	public void UnLockBuy(bool _unLock) {
		Buy.GetComponent<UIButton>().isEnabled = _unLock;
	}
}
