/*
 * Shop window that lists one buyable entry per combine level, from 1 up to the current map's
 * highest level. When an item is created, its child widgets are cached by key, and InitRole draws
 * each item from the price that CTBuyManager reports for it. A purchase goes through BuyRole to
 * CTBuyManager, whose OnBuySuccess event calls BuyCallBack to redraw the bought entry. While the
 * window is live, Update rechecks whether coin-priced entries are affordable every cd seconds. The
 * list's scroll position is saved when the window closes and put back the next time it is shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class Page_Shop : Page_ShopAutoProduce
{
	/// <summary>
	/// Seconds between coin-affordability refreshes; Update compares the cdTime accumulator against
	/// it.
	/// </summary>
	private float cd = 2f;

	private static Page_Shop _inst;

	/// <summary>
	/// Saved list position and clip offset, captured by CloseListView and restored by
	/// RefreshListView.
	/// </summary>
	private float transformY;

	private float offsetY;

	/// <summary>
	/// Maps each shown id to its list item so that Refresh can restyle items without going through
	/// the ListView; DoShow creates a fresh map on every show.
	/// </summary>
	private Dictionary<int, ListItem> roleD;

	private float cdTime;

	private bool isClose;

	/// <summary>
	/// Table ids for levels 1..max on the current map, handed to the ListView as its data.
	/// </summary>
	private List<int> roleValue;

	private static string UIPath => "Page_Shop";

	/// <summary>
	/// Loads the window prefab and attaches this component the first time it is read, then returns
	/// the same instance.
	/// </summary>
	public static Page_Shop inst
	{
		get
		{
			if (_inst == null)
			{
				GameObject go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath);
				_inst = go.AddComponent<Page_Shop>();
			}
			return _inst;
		}
	}

	protected override void DoInit()
	{
		base.DoInit();
		// Registered once at init, so every successful purchase redraws its entry through
		// BuyCallBack.
		SingerObject<CTBuyManager>.inst.OnBuySuccess += BuyCallBack;
		if (UIUtils.CanClose)
		{
			base.Shadow.OnClick = delegate
			{
				// Both close paths set isClose first, so DoPauseKey will not start a second close,
				// and pass CloseListView so the scroll position is saved.
				isClose = true;
				UIUtils.CloseWindows(base.Tp, this, base.Shadow2, CloseListView);
			};
		}
		base.Close.OnClick = delegate
		{
			isClose = true;
			UIUtils.CloseWindows(base.Tp, this, base.Shadow2, CloseListView);
		};
		// Runs once per created item and caches its widgets under string keys; InitRole and
		// Refresh depend on these exact keys.
		roleView.OnInitItemEvent = delegate(ListItem it)
		{
			it.AddCustomObj("role", it.transform.Find("role").GetComponent<UISprite>());
			it.AddCustomObj("sale", it.transform.Find("sale").GetComponent<Transform>());
			it.AddCustomObj("buy", it.transform.Find("buy").GetComponent<UISprite>());
			it.AddCustomObj("type", it.transform.Find("buy/type").GetComponent<UISprite>());
			it.AddCustomObj("money", it.transform.Find("buy/money").GetComponent<UILabel>());
			it.AddCustomObj("moneyLan", it.transform.Find("buy/money").GetComponent<LanguageComponent>());
			it.AddCustomObj("level", it.transform.Find("level").GetComponent<UILabel>());
			it.AddCustomObj("btn", it.transform.Find("buy").GetComponent<CKButton>());
			it.AddCustomObj("boxc", it.transform.Find("buy").GetComponent<BoxCollider>());
			it.AddCustomObj("atk", it.transform.Find("atk/progress").GetComponent<UISprite>());
			it.AddCustomObj("speed", it.transform.Find("speed/progress").GetComponent<UISprite>());
			it.AddCustomObj("atkLab", it.transform.Find("atk/Label").GetComponent<UILabel>());
			it.AddCustomObj("speedLab", it.transform.Find("speed/Label").GetComponent<UILabel>());
			it.AddCustomObj("atkLan", it.transform.Find("atk/Label").GetComponent<LanguageComponent>());
			it.AddCustomObj("speedLan", it.transform.Find("speed/Label").GetComponent<LanguageComponent>());
			it.AddCustomObj("eff", it.transform.Find("buy/EFF").GetComponent<UIeff>());
		};
		roleView.OnDisplayItemEvent = delegate(ListItem it, object obj)
		{
			int id = UtilsObjectTransform.TransformObj<object, int>(obj);
			// The item is named after its id because the buy click reads the id back from the
			// clicked object's parent name.
			it.name = id.ToString();
			it.GetCustomObj<CKButton>("btn").OnClick = delegate(GameObject go)
			{
				BuyRole(int.Parse(go.transform.parent.name));
				// After a purchase attempt every item is redrawn, treating list position i as id
				// i+1. BuyCallBack uses the same mapping with its id-1 lookup.
				for (int i = 0; i < roleView.GetLitems().Count; i++)
				{
					InitRole(roleView.GetLitems()[i], i + 1);
				}
			};
			// Dictionary.Add throws if the same id is displayed twice before DoShow creates the
			// map again.
			roleD.Add(id, it);
			InitRole(it, id);
		};
	}

	protected override void DoShow()
	{
		SetText(Title.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Title.key));
		cdTime = 0f;
		// Created before SetData, because the display callback adds items to this map.
		roleD = new Dictionary<int, ListItem>();
		SingerObject<CTBuyManager>.inst.ResetAdsBtn(SingerObject<GameSceneManager>.inst.curMap);
		int bigMapMaxLvl = SingerObject<SceneThingManager>.inst.GetBigMapMaxLvl(SingerObject<GameSceneManager>.inst.curMap);
		roleValue = new List<int>();
		// Builds one entry per level. For example, a max level of 3 gives the ids of thingData[1],
		// thingData[2] and thingData[3].
		for (int i = 1; i <= bigMapMaxLvl; i++)
		{
			roleValue.Add(SingerObject<CombineThingDataManager>.inst.thingData[i].tableData.id);
		}
		roleView.SetData(roleValue);
		isClose = false;
		UIUtils.OpenWindows(base.Tp, this, base.Shadow2);
		RefreshListView();
		// The list object is switched off and then on right after data and position are set.
		roleView.gameObject.SetActive(false);
		roleView.gameObject.SetActive(true);
	}

	protected override void ReLoad()
	{
		SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
	}

	/// <summary>
	/// Only diamond prices are checked here: a diamond shortage opens the diamond page instead of
	/// buying. Any other price goes straight to CTBuyManager.Buy, and a coin entry the player
	/// cannot afford already has its collider disabled.
	/// </summary>
	private void BuyRole(int id)
	{
		Money buyMoney = SingerObject<CTBuyManager>.inst.GetBuyMoney(SingerObject<GameSceneManager>.inst.curMap, id);
		if (buyMoney.moneyType == (int)SLongMoneyManager.MoneyType.Diamond && !SingerObject<SLongMoneyManager>.inst.IsEnoughMoney(buyMoney.moneyValue, (SLongMoneyManager.MoneyType)buyMoney.moneyType))
		{
			Page_Diamonds.inst.Show();
		}
		else
		{
			SingerObject<CTBuyManager>.inst.Buy(id, buyMoney, SingerObject<GameSceneManager>.inst.curMap);
		}
	}

	private void BuyCallBack(SceneThingManager.BigMapType bmt, int id)
	{
		InitRole(roleView.GetListItem(id - 1), id);
	}

	/// <summary>
	/// Draws one entry from its current price type. The sale badge is hidden and the portrait is
	/// reset to white first, because items are redrawn in place and would otherwise keep the black
	/// silhouette or badge from an earlier state.
	/// </summary>
	private void InitRole(ListItem it, int id)
	{
		Money buyMoney = SingerObject<CTBuyManager>.inst.GetBuyMoney(SingerObject<GameSceneManager>.inst.curMap, id);
		SLongMoneyManager.MoneyType moneyType = (SLongMoneyManager.MoneyType)buyMoney.moneyType;
		it.GetCustomObj<Transform>("sale").gameObject.SetActive(false);
		SetSprite(it.GetCustomObj<UISprite>("role"), "role_" + id);
		SetText(it.GetCustomObj<UILabel>("level"), SingerObject<CombineThingDataManager>.inst.thingData[id].tableData.name);
		it.GetCustomObj<UISprite>("atk").fillAmount = SingerObject<CombineThingDataManager>.inst.thingData[id].atkRate;
		it.GetCustomObj<UISprite>("speed").fillAmount = SingerObject<CombineThingDataManager>.inst.thingData[id].atkSpeedRate;
		SetText(it.GetCustomObj<UILabel>("atkLab"), SingerObject<LanguageManager>.inst.GetTxt(it.GetCustomObj<LanguageComponent>("atkLan").key));
		SetText(it.GetCustomObj<UILabel>("speedLab"), SingerObject<LanguageManager>.inst.GetTxt(it.GetCustomObj<LanguageComponent>("speedLan").key));
		it.GetCustomObj<UISprite>("role").color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
		switch (moneyType)
		{
		// Not yet reached: grey locked button, "???" price, black silhouette, and no clicks.
		case SLongMoneyManager.MoneyType.Unkonw:
			SetSprite(it.GetCustomObj<UISprite>("buy"), "ui_common_button_gray");
			SetSprite(it.GetCustomObj<UISprite>("type"), "ui_common_icon_Lock");
			SetText(it.GetCustomObj<UILabel>("money"), "???");
			it.GetCustomObj<UILabel>("money").effectColor = UIUtils.HexToColor("42404EFF");
			it.GetCustomObj<UISprite>("role").color = new Color32(0, 0, 0, byte.MaxValue);
			it.GetCustomObj<BoxCollider>("boxc").enabled = false;
			break;
		// Locked behind a level: moneyValue is shown as the required level, for example "LV 5",
		// and the button cannot be clicked.
		case SLongMoneyManager.MoneyType.Unlock:
			SetSprite(it.GetCustomObj<UISprite>("buy"), "ui_common_button_gray");
			SetSprite(it.GetCustomObj<UISprite>("type"), "ui_common_icon_Lock");
			SetText(it.GetCustomObj<UILabel>("money"), "LV " + buyMoney.moneyValue);
			it.GetCustomObj<UILabel>("money").effectColor = UIUtils.HexToColor("42404EFF");
			it.GetCustomObj<BoxCollider>("boxc").enabled = false;
			break;
		// Ad-unlocked entry: a free purple button with its effect started.
		case SLongMoneyManager.MoneyType.Ads:
			SetSprite(it.GetCustomObj<UISprite>("buy"), "ui_common_button_purple");
			SetSprite(it.GetCustomObj<UISprite>("type"), "ui_common_icon_tv");
			SetText(it.GetCustomObj<UILabel>("money"), SingerObject<LanguageManager>.inst.GetTxt("FREE"));
			it.GetCustomObj<UIeff>("eff").Init();
			it.GetCustomObj<UILabel>("money").effectColor = UIUtils.HexToColor("7B3D96FF");
			it.GetCustomObj<BoxCollider>("boxc").enabled = true;
			break;
		case SLongMoneyManager.MoneyType.Money1:
		{
			SetSprite(it.GetCustomObj<UISprite>("type"), "ui_common_icon_coin");
			SetText(it.GetCustomObj<UILabel>("money"), SingerObject<SLongUnitTransform>.inst.Transform(buyMoney.moneyValue));
			// Green and clickable only when coins suffice; otherwise grey with the collider off.
			if (SingerObject<SLongMoneyManager>.inst.IsEnoughMoney(buyMoney.moneyValue, SLongMoneyManager.MoneyType.Money1))
			{
				SetSprite(it.GetCustomObj<UISprite>("buy"), "ui_common_button_green");
				it.GetCustomObj<UILabel>("money").effectColor = UIUtils.HexToColor("237A5EFF");
				it.GetCustomObj<BoxCollider>("boxc").enabled = true;
			}
			else
			{
				SetSprite(it.GetCustomObj<UISprite>("buy"), "ui_common_button_gray");
				it.GetCustomObj<UILabel>("money").effectColor = UIUtils.HexToColor("42404EFF");
				it.GetCustomObj<BoxCollider>("boxc").enabled = false;
			}
			int discount = SingerObject<DiscountManager>.inst.GetDiscount(SingerObject<GameSceneManager>.inst.curMap);
			// The badge appears only for a positive map discount. For example, 20 shows "20%".
			if (discount > 0)
			{
				it.GetCustomObj<Transform>("sale").gameObject.SetActive(true);
				SetText(it.GetCustomObj<Transform>("sale").Find("Label").GetComponent<UILabel>(), discount + "%");
			}
			break;
		}
		case SLongMoneyManager.MoneyType.Diamond:
			SetSprite(it.GetCustomObj<UISprite>("buy"), "ui_common_button_blue");
			SetSprite(it.GetCustomObj<UISprite>("type"), "ui_common_icon_diamond");
			SetText(it.GetCustomObj<UILabel>("money"), SingerObject<SLongUnitTransform>.inst.Transform(buyMoney.moneyValue));
			it.GetCustomObj<UILabel>("money").effectColor = UIUtils.HexToColor("3C68CBFF");
			// Always clickable; a diamond shortage is handled in BuyRole.
			it.GetCustomObj<BoxCollider>("boxc").enabled = true;
			break;
		// Max leaves the entry exactly as the shared reset above drew it.
		case SLongMoneyManager.MoneyType.Max:
			break;
		}
	}

	private void Update()
	{
		// Frame time accumulates, and Refresh runs once it passes cd. With cd = 2, that is about
		// every two seconds.
		cdTime += Time.deltaTime;
		if (cdTime > cd)
		{
			cdTime = 0f;
			Refresh();
		}
	}

	/// <summary>
	/// Only coin-priced entries are restyled, since their affordability follows the coin balance.
	/// Other types, and the sale badge, stay as InitRole last drew them.
	/// </summary>
	public void Refresh()
	{
		foreach (KeyValuePair<int, ListItem> item in roleD)
		{
			Money buyMoney = SingerObject<CTBuyManager>.inst.GetBuyMoney(SingerObject<GameSceneManager>.inst.curMap, item.Key);
			SLongMoneyManager.MoneyType type = (SLongMoneyManager.MoneyType)buyMoney.moneyType;
			if (type == SLongMoneyManager.MoneyType.Money1)
			{
				if (SingerObject<SLongMoneyManager>.inst.IsEnoughMoney(buyMoney.moneyValue, SLongMoneyManager.MoneyType.Money1))
				{
					SetSprite(item.Value.GetCustomObj<UISprite>("buy"), "ui_common_button_green");
					item.Value.GetCustomObj<UILabel>("money").effectColor = UIUtils.HexToColor("237A5EFF");
					item.Value.GetCustomObj<BoxCollider>("boxc").enabled = true;
				}
				else
				{
					SetSprite(item.Value.GetCustomObj<UISprite>("buy"), "ui_common_button_gray");
					item.Value.GetCustomObj<UILabel>("money").effectColor = UIUtils.HexToColor("42404EFF");
					item.Value.GetCustomObj<BoxCollider>("boxc").enabled = false;
				}
			}
		}
	}

	/// <summary>
	/// Reads the list's current position so that RefreshListView can restore it on the next show.
	/// </summary>
	public void CloseListView()
	{
		transformY = roleView.gameObject.GetComponent<Transform>().localPosition.y;
		offsetY = roleView.gameObject.GetComponent<UIPanel>().clipOffset.y;
	}

	public void RefreshListView()
	{
		// Restores only when both saved values are nonzero, so a list that was never scrolled and
		// closed keeps its default position.
		if (transformY != 0f && offsetY != 0f)
		{
			roleView.gameObject.GetComponent<Transform>().localPosition = new Vector3(0f, transformY);
			roleView.gameObject.GetComponent<UIPanel>().clipOffset = new Vector2(0f, offsetY);
		}
	}

	public override void DoPauseKey()
	{
		// isClose stops a repeated key press from closing the window again while it is already
		// closing.
		if (!isClose)
		{
			isClose = true;
			UIUtils.CloseWindows(base.Tp, this, base.Shadow2, CloseListView);
		}
	}
}
