/*
 * Runs the main merge-and-battle screen as a lazily created singleton: DoInit wires callbacks into
 * the shared singleton managers (battle, drag, scene things, money, ads, windows, effects), and
 * DoShow enters a normal battle and refreshes every widget. Scene slots are list items in
 * actorView, addressed by grid position, and deployed fighters are items in battleView. Ending a
 * drag deploys, sells, merges or swaps a thing, and the manager callbacks then redraw the affected
 * slots. Two shared lists, openings and backings, block dragging a slot while its open or fly-home
 * animation runs, and a one-second timer releases stuck openings. The refresh helpers read the
 * custom objects ("ani", "drag", "unDrag", ...) that the item-init handlers register, so those
 * handlers must have run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameWindow:GameWindowAutoProduce
{
	/// <summary>
	/// Cached instance that the inst getter fills on first access.
	/// </summary>
	static GameWindow _inst;
	Dictionary<int,GameObject> sceneList;
	/// <summary>
	/// Sequence number given to each actorView item as it is initialised, so the n-th created item
	/// gets drag and animation intData n; initView resets it to 0.
	/// </summary>
	int curActorInd = 0;

	#region close
	/// <summary>
	/// Interstitial and rewarded ads are requested first. The ranking callback is then assigned,
	/// and the init steps follow. initManager creates insertRule, which initEff's combine-end
	/// callback and the money-award click use later.
	/// </summary>
	protected override void DoInit()
	{
		Ads_Manager.instance.RequestInterstitial();
		Ads_Manager.instance.RequestRewardBasedVideo();

		// The ranking reply reloads both JSON sets, and Page_Rank opens only outside the guide,
		// while this window is on top and the list has at least one entry.
		Common_Callback.instance.OnRankinglistCallback = ()=> {
			Tools_JsonUtility.instance.GetJsonInfo();
			Tools_JsonUtility.instance.GetOwnJsonInfo();
			if(!CTProjectEntry.inst.IsGuiding&&isTop&&Tools_JsonUtility.instance.GetRankingListInfo.rankingLists.Count>0)
			{
				Page_Rank.inst.Show();
			}
		};

		base.DoInit();
		initManager();
		initDrag();
		initEff();
		initView();
		initBattle();
		initSceneManager();
		initBuff();
		initBtn();
		initShowVipCd();
		initIdleComponent();
		initUnlockFunc();
		initCheckRp();
		initOpenEgg();
	}

	void FreshQbuyBtn()
	{
		// The sprite name is "role_" followed by the quick-buy level, so level 3 selects "role_3";
		// the price label shows the quick-buy money in unit-formatted text.
		UtilsNGUI.SetSprite(btn_qBuy, actor + SingerObject<QuickBuyManager>.inst.GetQuickBuyLvl());
		UtilsNGUI.SetText(txt_qBuy, SingerObject<SLongUnitTransform>.inst.Transform(SingerObject<QuickBuyManager>.inst.GetQuickBuyMoney()));
	}

	void ApacheIphoneXScreen()
	{
		// For the three exact width/height pairs listed, the money and time buttons are lowered to
		// local y = -60; on every other screen they sit at y = -10. Only y changes, so x and z are
		// kept.
		if((Screen.height== 1792 && Screen.width == 828)||
			(Screen.height == 2688 && Screen.width == 1242)||
			(Screen.height == 2436 && Screen.width == 1125))
		{
			Vector3 p = btn_money2.transform.localPosition;
			p.y = -60;
			btn_money2.transform.localPosition = p;

			p = btn_time.transform.localPosition;
			p.y = -60;
			btn_time.transform.localPosition = p;
		}
		else
		{
			Vector3 p = btn_money2.transform.localPosition;
			p.y = -10;
			btn_money2.transform.localPosition = p;

			p = btn_time.transform.localPosition;
			p.y = -10;
			btn_time.transform.localPosition = p;
		}
	}


	protected override void DoShow()
	{
		// The scene manager is initialised before the battle starts, because EnterBattle reads
		// curMap from it; -1 and Normal start an ordinary battle rather than a specific one.
		SingerObject<GameSceneManager>.inst.Init();
		SingerMonoObject<BattleManager>.inst.EnterBattle((int)SingerObject<GameSceneManager>.inst.curMap, -1, false, BattleManager.BattleType.Normal, false);
		List<int> t = new List<int>();
		for(int i = 0, cnt = 1; i < cnt; i++)
		{
			t.Add(i);
		}

		ApacheIphoneXScreen();
		FreshPlayerIcon();
		FreshScene();
		FreshBattle();
		FreshMoney();
		FreshLockUI();
		FreshVIPBtn();
		FreshCoinRate();
		ResetIdleComponent();

		// The offline-earnings check starts after the 0.2 s WaitToDo delay, and its CanShow
		// predicate keeps the popup away while a boss battle runs.
		StartCoroutine(WaitToDo(() =>
		{

			SingerMonoObject<OffLineCheckComponent>.inst.CanShow = () =>
			{
				return !SingerMonoObject<BattleManager>.inst.IsBossBattle();
			};
			SingerMonoObject<OffLineCheckComponent>.inst.StartCheck(EarningsKindManager.EarningsKindType.Max);
		}));

		FreshQbuyBtn();

		// The timed money award stays hidden until TimeAwardNewManager reports its timer end,
		// which shows the button with a drop animation.
		UtilsGameObject.SetActive(btn_moneyAward, false);
	}

	void FreshCoinRate()
	{
		// The ".00" format always gives two decimals but no leading zero below 1, so a rate of 1.5
		// reads "1.50" and 0.5 reads ".50".
		UtilsNGUI.SetText(lab_buffTime, SingerObject<LanguageManager>.inst.GetTxt("coins x") + SingerObject<GameSceneManager>.inst.GetMoneyRate(true).ToString(".00"));

		UtilsNGUI.SetText(lab_speedBuffTime, SingerObject<LanguageManager>.inst.GetTxt("speed x") + SingerObject<AtkSpeedManager>.inst.curSpeed.ToString(".00"));

		freshMoneyPerSecond();
	}

	/// <summary>
	/// Per-second income comes as a big-number string. At speed exactly 1 it is shown as is;
	/// otherwise it is first scaled by the current attack speed through SLongNumberCalculator.
	/// </summary>
	void freshMoneyPerSecond()
	{
		if(SingerObject<AtkSpeedManager>.inst.curSpeed == 1)
		{
			SetText(lab_moneyPerS, SingerObject<SLongUnitTransform>.inst.Transform(SingerObject<GetMoneyManager>.inst.GetMoneyPerSecond(true)));
		}
		else
		{
			SetText(lab_moneyPerS, SingerObject<SLongUnitTransform>.inst.Transform(SLongNumberCalculator.multiply(SingerObject<GetMoneyManager>.inst.GetMoneyPerSecond(true), SingerObject<AtkSpeedManager>.inst.curSpeed)));
		}
	}

	void FreshBattle()
	{
		// Rebinds the battle list to the manager's current fighter array and then syncs the enemy
		// HP bar.
		battleView.SetData<BattleActor>(SingerMonoObject<BattleManager>.inst.curFigther);
		freshBossHp();
	}

	void FreshPlayerIcon()
	{
		// The second player button is hidden whenever iconpath is null.
		if(iconpath==null)
		{
			UtilsGameObject.SetActive(btn_player2, false);
		}
	}

	/// <summary>
	/// Rebuilds the whole scene grid for the current map and scene. Any drag reference is dropped
	/// first so no half-finished drag survives the rebind, and grid sprites follow the current
	/// battle level and the unlocked grid level.
	/// </summary>
	void FreshScene()
	{
		UtilsGameObject.SetActive(maskGo, false);
		SingerObject<DragManager>.inst.curDrag = null;
		actorView.SetData<int>(SingerObject<SceneThingManager>.inst.GetThingsByType(SingerObject<GameSceneManager>.inst.curMap, SingerObject<GameSceneManager>.inst.curScene));
		sceneType.SetType(SingerMonoObject<BattleManager>.inst.curBattle.lvl, SingerObject<GameSceneManager>.inst.GetGridUnlockLvl());
		HideCanCombineEff();

		SingerObject<CombineEffectManager>.inst.RemoveAllEff();
	}

	/// <summary>
	/// Cancels a drag that is in progress, for example when another window covers this one or the
	/// app resumes. The list is rebound only when a drag existed, which sends the dragged item back
	/// to its slot.
	/// </summary>
	public void ResetDragger()
	{
		UtilsGameObject.SetActive(maskGo, false);

		if(SingerObject<DragManager>.inst.curDrag!=null)
		{
			SingerObject<DragManager>.inst.curDrag = null;
			actorView.SetData<int>(SingerObject<SceneThingManager>.inst.GetThingsByType(SingerObject<GameSceneManager>.inst.curMap, SingerObject<GameSceneManager>.inst.curScene));
		}

		HideCanCombineEff();
	}

	/// <summary>
	/// Scene slots use the level stored at that slot as the display id, and they clear the slot's
	/// opening and backing flags so it becomes draggable again. Battle slots use the fighter id, or
	/// 0 for an empty slot.
	/// </summary>
	void FreshActor(int ind, bool isScene = true)
	{
		ListItem it = null;
		if(isScene)
		{
			it = actorView.GetListItem(ind);
			FreshActor(it, SingerObject<GameSceneManager>.inst.GetLvlByIndex(ind), ind, isScene);
			RemoveFromOpening(ind);
			RemoveFromBacking(ind);
		}
		else
		{
			it = battleView.GetListItem(ind);
			if(SingerMonoObject<BattleManager>.inst.curFigther[ind] == null)
			{
				FreshActor(it, 0, ind, isScene);
			}
			else
			{
				FreshActor(it, SingerMonoObject<BattleManager>.inst.curFigther[ind].id, ind, isScene);
			}
		}
	}

	/// <summary>
	/// Switches the animation to the given id. Scene items also switch to their in-battle look when
	/// their actor is deployed, and battle items take their platform depth plus battleDepth (-29).
	/// Items facing Right are mirrored with x scale -1, while negative ids keep their current
	/// scale.
	/// </summary>
	void FreshActor(ListItem it, int id, int ind, bool isScene = true)
	{
		try
		{
			ThingAnimationComponent ani = it.GetCustomObj<ThingAnimationComponent>("ani");
			ani.ChangeStatus(id);
			if(isScene)
			{
				ani.ToBattle(SingerMonoObject<BattleManager>.inst.IsInBattle((int)SingerObject<GameSceneManager>.inst.curScene, ind));
			}
			else
			{
				ani.SetDepth(platformPosManager.GetDepth(ind) + battleDepth);
			}
			PosManager pos = isScene ? posManager : platformPosManager;
			DirComponent.DirType dir = pos.GetDir(ind);
			if(id < 0)
			{
				  
			}
			else
			{
				ani.transform.localScale = dir == DirComponent.DirType.Right ? new Vector3(-1, 1, 1) : Vector3.one;
			}
		}
		catch(Exception e)
		{

		}
	}

	/// <summary>
	/// Hides or shows a scene slot; combining hides the target slot until CombineEffectManager
	/// reports that the effect ended.
	/// </summary>
	void ShowActor(int ind, bool show)
	{
		ListItem it = actorView.GetListItem(ind);
		UtilsGameObject.SetActive(it, show);
	}

	/// <summary>
	/// Places an item at the world position of slot ind; with no manager given, the scene grid's
	/// posManager is used.
	/// </summary>
	void ResetPos(GameObject go, int ind, PosManager _posManager = null)
	{
		if(_posManager == null)
		{
			_posManager = posManager;
		}
		go.transform.position = _posManager.GetPos(ind);
	}

	void ResetPos(int ind)
	{
		ListItem it = actorView.GetListItem(ind);
		ResetPos(it.gameObject, ind);
	}

	/// <summary>
	/// The raw money strings are cached in tempMoney1/2 and fed to the number tweeners, so later
	/// money-change tweens count from these values and not from stale ones.
	/// </summary>
	void FreshMoney()
	{
		tempMoney1 = SingerObject<SLongMoneyManager>.inst.GetMoney(SLongMoneyManager.MoneyType.Money1);
		tempMoney2 = SingerObject<SLongMoneyManager>.inst.GetMoney(SLongMoneyManager.MoneyType.Diamond);
		UtilsNGUI.SetText(lab_money1, SingerObject<SLongUnitTransform>.inst.Transform(tempMoney1));
		UtilsNGUI.SetText(lab_money2, SingerObject<SLongUnitTransform>.inst.Transform(tempMoney2));
		tsn_money1.number = tempMoney1;
		tsn_money2.number = tempMoney2;
	}

	void FreshLockUI()
	{
		// Visits every unlock function from 0 up to Max - 1, then repositions the right-side grid
		// so that hidden buttons leave no gaps.
		for(int i = 0, cnt = (int)LevelUnlockMananger.UnlockFunction.Max; i < cnt; i++)
		{
			ShowLockUI((LevelUnlockMananger.UnlockFunction)i);
		}
		rightGrid.Reposition();
	}

	void FreshVIPBtn()
	{
		// The VIP purchase button is shown only to players who are not VIP.
		UtilsGameObject.SetActive(btn_vip, !SingerObject<PlayerInfo>.inst.IsVip);
        rightGrid.Reposition();
	}

	private void ShowLockUI(LevelUnlockMananger.UnlockFunction func)
	{
		// TimeTool changes nothing here, because btn_time stays visible and ClickUnlockFunc checks
		// the lock when it is clicked. Achievement is disabled rather than hidden, and the daily
		// button is always shown.
		bool isUnlocked = SingerObject<GameSceneManager>.inst.IsUnlockFunction(func);
		switch(func)
		{
			case LevelUnlockMananger.UnlockFunction.LuckSpin:
				UtilsGameObject.SetActive(btn_spin, isUnlocked);
				break;
			case LevelUnlockMananger.UnlockFunction.Rank:
				UtilsGameObject.SetActive(btn_rank, isUnlocked);
				break;
			case LevelUnlockMananger.UnlockFunction.TimeTool:
				break;
			case LevelUnlockMananger.UnlockFunction.Achievement:
				btn_achievement.isEnabled = isUnlocked;
				UtilsGameObject.SetActive(btn_daily, true);
				break;
		}
	}

	/// <summary>
	/// Right after a function unlocks, its spin or rank button is hidden again so that
	/// PlayUnlockFunc's flying copy can reveal it when it lands.
	/// </summary>
	void HideHasActionFuncIcon(LevelUnlockMananger.UnlockFunction _type)
	{
		switch(_type)
		{
			case LevelUnlockMananger.UnlockFunction.LuckSpin:
				UtilsGameObject.SetActive(btn_spin, false);
				break;
			case LevelUnlockMananger.UnlockFunction.Rank:
				UtilsGameObject.SetActive(btn_rank, false);
				break;
		}
	}

	void initUnlockFunc()
	{
		UtilsGameObject.SetActive(temp_rank, false);
		UtilsGameObject.SetActive(temp_spin, false);
	}

	/// <summary>
	/// A temporary copy flies in world space from pos to the real button. When the tween finishes,
	/// the button appears and the copy is hidden. Functions other than LuckSpin and Rank play
	/// nothing.
	/// </summary>
	void PlayUnlockFunc(LevelUnlockMananger.UnlockFunction _type, Vector3 pos)
	{
		TweenPosition tp = null;
		UISprite sp = null;
		switch(_type)
		{
			case LevelUnlockMananger.UnlockFunction.LuckSpin:
              	sp = btn_spin;      
				tp = temp_spin;
				break;
			case LevelUnlockMananger.UnlockFunction.Rank:
              	sp = btn_rank;    
				tp = temp_rank;
				break;
		}
		if(tp!=null)
		{
			UtilsGameObject.SetActive(tp, true);
			tp.to = sp.transform.position;
			tp.from = pos;
			tp.worldSpace = true;
			UtilsNGUI.SetTweenFinishEvent(tp, (_tw) =>
			{
				UtilsGameObject.SetActive(sp, true);
				UtilsGameObject.SetActive(tp, false);
			});
			UtilsNGUI.PlayTween(tp);
		}
	}

	void initCheckRp()
	{
		// A three-second CutDown whose end callback refreshes the shop red point, but only while
		// this window is on top.
		CutDown cd = gameObject.AddComponent<CutDown>();
		cd.StartCutDown(3, true);
		cd.OnTimeEnd = (_cd) =>
		{
			if(isTop)
			{
				UtilsGameObject.SetActive(redPointShop, canShowShopRedP());
			}
		};
	}

	/// <summary>
	/// Seconds a slot stays in the opening state before the timer in initOpenEgg frees it.
	/// </summary>
	float openSec = 3;
	/// <summary>
	/// cd_opening holds the remaining seconds per slot. cd_opening2 holds the same keys and is the
	/// one walked during the tick, so the dictionary being changed is not the one being enumerated.
	/// </summary>
	Dictionary<int, float> cd_opening = new Dictionary<int, float>();
	Dictionary<int, float> cd_opening2 = new Dictionary<int, float>();
	/// <summary>
	/// Expired keys are collected here and removed after the walk, again to avoid changing a
	/// dictionary while it is being enumerated.
	/// </summary>
	List<int> cd_delKey = new List<int>();

	/// <summary>
	/// Opening a slot again restarts its countdown at openSec in both dictionaries.
	/// </summary>
	void recordOpen(int ind)
	{
		cd_opening2[ind] = openSec;
		cd_opening[ind] = openSec;
	}

	/// <summary>
	/// On each one-second tick every opening countdown drops by 1. For example, a slot recorded at
	/// 3 goes 3 → 2 → 1 → 0, and on the third tick it is removed and RemoveFromOpening frees it for
	/// dragging even if the "open" animation never reported completion.
	/// </summary>
	void initOpenEgg()
	{
		CutDown cd = gameObject.AddComponent<CutDown>();
		cd.StartCutDown(1, true);

		cd.OnTimeEnd = (_cd) =>
		{
			cd_delKey.Clear();
			UtilsCollections.DicDoSomething(cd_opening2, (k, v) =>
			{
				if(cd_opening.ContainsKey(k))
				{
					cd_opening[k] = cd_opening[k] - 1;
					if(cd_opening[k] <= 0)
					{
						cd_delKey.Add(k);
					}
				}
			});
			UtilsCollections.ListDoSomething(cd_delKey, (ke, ind) =>
			{
				if(cd_opening.ContainsKey(ke))
				{
					cd_opening.Remove(ke);
				}
				if(cd_opening2.ContainsKey(ke))
				{
					cd_opening2.Remove(ke);
				}

				RemoveFromOpening(ke);
			});
		};
	}

	/// <summary>
	/// The idle hint runs only while this window is on top. When it fires, it looks for a merge the
	/// player could make and animates a pointer between the two slots.
	/// </summary>
	void initIdleComponent()
	{
		UtilsGameObject.SetActive(sp_move, false);
		idleCom.CanUpdate = () =>
		{
			return isTop;
		};
		idleCom.ExcuteEvent = () =>
		{
			// Candidate slots have a value above 0 and are not deployed; empty slots and eggs (0
			// or less) are skipped.
			List<int> needs = SingerObject<GameSceneManager>.inst.GetThingsByType();
			List<int> rets = new List<int>();
			if(needs != null)
			{
				UtilsCollections.ListDoSomething(needs, (t, ind) =>
				{
					if(
					!SingerMonoObject<BattleManager>.inst.IsInBattle(curSceneInt, ind) &&
					t > 0)
					{
						rets.Add(ind);
					}
				});
			}

			int open1 = 0; int open2 = -1;
			// Finds the first pair, in index order, with the same thing id. For example, rets
			// [0,2,5] with ids [7,3,7] pairs slots 0 and 5, and the method returns right after
			// starting that hint.
			for(int i = 0, cnt = rets.Count; i < cnt - 1; i++)
			{
				for(int j = i + 1; j < cnt; j++)
				{
					if(SingerObject<GameSceneManager>.inst.GetThingId(rets[i]) == SingerObject<GameSceneManager>.inst.GetThingId(rets[j]))
					{
						UtilsGameObject.SetActive(sp_move, true);
						open1 = i;
						open2 = j;

						// Each slot's world position is converted to the tweener's local space by
						// placing the tweener there and reading localPosition back, then
						// offsetPosManager (20,-40) is added; this is done once for the start
						// point and once for the end point.
						Vector3 pos = posManager.GetPos(rets[i]);
						tw_move.transform.position = pos;
						tw_move.transform.localPosition += offsetPosManager;
						tw_move.from = tw_move.transform.localPosition;

						pos = posManager.GetPos(rets[j]);
						tw_move.transform.position = pos;
						tw_move.transform.localPosition += offsetPosManager;

						tw_move.to = tw_move.transform.localPosition;

						tw_move.worldSpace = false;

						UtilsNGUI.PlayTween(tw_move);
						return;
					}
				}
			}

			// With no matching pair the hint stays hidden and the idle timer restarts.
			ResetIdleComponent();
		};
	}

	/// <summary>
	/// Hides the hint and restarts the idle timer. Every click, drag start, drag end and top-window
	/// change calls this, so the hint appears only after real inactivity.
	/// </summary>
	void ResetIdleComponent()
	{
		UtilsGameObject.SetActive(sp_move, false);
		idleCom.Reset();
	}

	void PlayGetMoneyEff(int ind, string money)
	{
		SingerObject<GetMoneyEffectManager>.inst.PlayEffect(posManager.GetPos(ind), money);
	}

	void HideCanCombineEff()
	{
		List<ListItem> its = actorView.GetLitems();
		UtilsCollections.ListDoSomething(its, (it, _ind) =>
		{
			showCanCombineEff(it, false, _ind);
		});
	}

	/// <summary>
	/// Highlights every slot that the thing at ind could merge with. Empty slots and eggs (level 0
	/// or below) highlight nothing, and old highlights are always cleared first.
	/// </summary>
	void ShowCanCombineEff(int ind)
	{
		HideCanCombineEff();
		int lvl = UtilsCollections.GetByIndex(SingerObject<SceneThingManager>.inst.GetThingsByType(SingerObject<GameSceneManager>.inst.curMap
			, SingerObject<GameSceneManager>.inst.curScene), ind);
		if(lvl <= 0)
		{
			return;
		}
		List<int> idxes = SingerObject<SceneThingManager>.inst.GetLvlThing(SingerObject<GameSceneManager>.inst.curMap, SingerObject<GameSceneManager>.inst.curScene, lvl,ind);
		UtilsCollections.ListDoSomething(idxes, (_ind, j) =>
		{
			ListItem it = actorView.GetListItem(_ind);
			showCanCombineEff(it,true,_ind);
		});
	}

	/// <summary>
	/// Hiding is always allowed, but a highlight is never shown on a slot whose actor is deployed
	/// in battle.
	/// </summary>
	void showCanCombineEff(ListItem it,bool show, int ind)
	{
		if(it != null)
		{
			if(show && SingerMonoObject<BattleManager>.inst.IsInBattle(curSceneInt,ind))
			{
				return;
			}
			UtilsGameObject.SetActive(it.GetCustomObj<GameObject>("combineEff"), show);
		}
	}

	void initTopDepth()
	{
		// Raises the top panel to topTopSort (20).
		topPanel.sortingOrder = topTopSort;
	}

	/// <summary>
	/// The top panel drops to topDefaultSort while a window listed in TableFullScreenList is on
	/// top, and goes back to topTopSort (20) for other windows.
	/// </summary>
	int topDefaultSort;
	int topTopSort = 20;

	bool canShowShopRedP()
	{
		// The shop red point needs both an ad button that is currently allowed and the ShopBuyAds
		// function unlocked.
		return SingerObject<AdsBtnShowRule>.inst.CanShowAdsBtn() && SingerObject<GameSceneManager>.inst.IsUnlockFunction(LevelUnlockMananger.UnlockFunction.ShopBuyAds);
	}

	/// <summary>
	/// Added to this GameObject in initManager; OnProduceNewThing hands it each new egg to open
	/// automatically.
	/// </summary>
	AutoOpenEggCtrl autoOpenCtrl;

	void initManager()
	{
		// The task red point follows only whether Achievement is unlocked; the event payload is
		// ignored.
		SingerObject<EventDispatcher>.inst.AddEvent(EventKey.NotifyTaskComplete, (obj) =>
		{
			UtilsGameObject.SetActive(redPointTask, SingerObject<GameSceneManager>.inst.IsUnlockFunction(LevelUnlockMananger.UnlockFunction.Achievement));
		});

		CacheDate.instance.OnDailyCompleted = () =>
		{
			UtilsGameObject.SetActive(redPointDaily, CacheDate.instance.HaveCompleted());
		};

		SingerObject<FontManager>.inst.ChangeAllLabel(gameObject, new List<UILabel>() { lab_money1, lab_money2 });

		SingerObject<PlayerInfo>.inst.OnBecomeVipEvent = (flag) =>
		{
			FreshScene();
			FreshCoinRate();
			FreshVIPBtn();
		};

		// When another window comes on top, its labels get the game font and any running drag is
		// cancelled. A full-screen window from the table returns early with the default sort
		// order, which also skips the idle reset below.
		SingerObject<WindowManager>.inst.OnTopWindowChange = (win) =>
		{
			if(win != null && win != this)
			{
				if(SingerObject<WindowManager>.inst.IsWindowTop<Page_NewRole>())
				{
					SingerObject<FontManager>.inst.ChangeAllLabel(win.gameObject, new List<UILabel>() { (win as Page_NewRole).Level });
				}
				else if(SingerObject<WindowManager>.inst.IsWindowTop<Page_Award>())
				{
					SingerObject<FontManager>.inst.ChangeAllLabel(win.gameObject, new List<UILabel>() { (win as Page_Award).Level,(win as Page_Award).AwardLevel });
				}
				else if(SingerObject<WindowManager>.inst.IsWindowTop<Page_Fixed>())
				{
					SingerObject<FontManager>.inst.ChangeAllLabel(win.gameObject, new List<UILabel>() { (win as Page_Fixed).LevelLab });
				}
				else
				{
					SingerObject<FontManager>.inst.ChangeAllLabel(win.gameObject, null);
				}
				ResetDragger();

				string name = win.GetType().ToString();
				for(int i = 0; i < TableFullScreenList.inst.list.Count; i++)
				{
					if(name == TableFullScreenList.inst.list[i].panel_Name)
					{
						topPanel.sortingOrder = topDefaultSort;
						return;
					}
				}
			}
			else if(win == this)
			{
				// When this window is on top again, a VIP popup deferred by vipCd is shown once,
				// still only for non-VIP players with VIPAutoShow unlocked, and the three red
				// points are recomputed.
				if(!CTProjectEntry.inst.IsGuiding && isNeedShowVip)
				{
					isNeedShowVip = false;
					if(!SingerObject<PlayerInfo>.inst.IsVip&&SingerObject<GameSceneManager>.inst.IsUnlockFunction(LevelUnlockMananger.UnlockFunction.VIPAutoShow))
					{
						Page_Vip.inst.Show();
					}
				}

				bool achievementUnlocked = SingerObject<GameSceneManager>.inst.IsUnlockFunction(LevelUnlockMananger.UnlockFunction.Achievement);
				UtilsGameObject.SetActive(redPointTask, SingerObject<TaskManager>.inst.HasCanGetAwardTask() && achievementUnlocked);
				UtilsGameObject.SetActive(redPointDaily, CacheDate.instance.HaveCompleted());
				UtilsGameObject.SetActive(redPointShop, canShowShopRedP());
			}


			topPanel.sortingOrder = topTopSort;
			ResetIdleComponent();
		};

		// On a balance change the matching icon pulses and the number tween runs from its last
		// value to the new balance; only Money1 and Diamond have widgets here.
		SingerObject<SLongMoneyManager>.inst.OnMoneyChange +=
			((SLongMoneyManager.MoneyType mt, string mv) =>
			{
				TweenScale tw_icon = null;
				TweenSLongNumber tsn = null;
				string newValue = null;
				switch(mt)
				{
					case SLongMoneyManager.MoneyType.Money1:
						tw_icon = ts_money1;
						tsn = tsn_money1;
						newValue = SingerObject<SLongMoneyManager>.inst.GetMoney(SLongMoneyManager.MoneyType.Money1);
						break;
					case SLongMoneyManager.MoneyType.Diamond:
						tw_icon = ts_money2;
						tsn = tsn_money2;
						newValue = SingerObject<SLongMoneyManager>.inst.GetMoney(SLongMoneyManager.MoneyType.Diamond);
						break;
				}
				UtilsNGUI.PlayTween(tw_icon);
				if(tsn != null)
				{
					tsn.PlayTween(newValue);
				}
			});

		autoOpenCtrl = gameObject.AddComponent<AutoOpenEggCtrl>();
		autoOpenCtrl.Init();

		// Only EarningRate upgrades change the shown coin multiplier and income, so other skill
		// types are ignored.
		UtilsCollections.ListDoSomething(SingerObject<SceneThingManager>.inst.skillManagers, (SkillManager sm, int ind) =>
		{
			sm.OnSkillUpgrade = (st) =>
			{
				if(st == SkillManager.SkillType.EarningRate)
				{
					FreshCoinRate();
				}
			};
		});
		insertRule = new InsertAdsShowRule();
		// Interstitials follow a rate rule with the configured interval, and they are allowed only
		// when InsertAds is unlocked, no guide is running and the player is not VIP.
		insertRule.Init(InsertAdsShowRule.ShowType.Rate, CTProjectEntry.gameSetting.interstitialAds_Time, () =>
		{
			return SingerObject<GameSceneManager>.inst.IsUnlockFunction(LevelUnlockMananger.UnlockFunction.InsertAds) && !SingerObject<GuideManager>.inst.IsGuiding && !SingerObject<PlayerInfo>.inst.IsVip;
		});

		// The timed awards get two predicates: one for whether UFO is unlocked and one for whether
		// Spree is unlocked.
		SingerMonoObject<TimeAwardNewManager>.inst.Init(() =>
		{
			return SingerObject<GameSceneManager>.inst.IsUnlockFunction(LevelUnlockMananger.UnlockFunction.UFO);
		}, () =>
		{
			return SingerObject<GameSceneManager>.inst.IsUnlockFunction(LevelUnlockMananger.UnlockFunction.Spree);
		});

		SingerMonoObject<TimeAwardNewManager>.inst.OnAwardMoneyTimeEnd = () =>
		{
			// If the award button is already showing, a second timer end is ignored; otherwise the
			// button drops in and the open guard is cleared.
			if(btn_moneyAward.gameObject.activeSelf)
			{
				return;
			}
			UtilsGameObject.SetActive(btn_moneyAward, true);
			btn_moneyAward.Play("drop",false);
			isOpening = false;
		};

		SingerMonoObject<TimeAwardNewManager>.inst.OnAwardPackageTimeEnd = () =>
		{
			if(!CTProjectEntry.inst.IsGuiding && !SingerMonoObject<BattleManager>.inst.IsBossBattle())
			{
				TableDescription t = TableDescriptionList.inst.list[2];
				// The guide and boss conditions are checked again when the tip is confirmed,
				// because either can change while the tip is open.
				SingerObject<CTMessageManager>.inst.ShowTip(t,()=> 
				{
					if(!CTProjectEntry.inst.IsGuiding && !SingerMonoObject<BattleManager>.inst.IsBossBattle())
					{
						Page_Fixed.inst.Show();									
					}
				});
			}
		};

		SingerObject<EventDispatcher>.inst.AddEvent("GetNewThing", (obj) =>
		{
			// The "GetNewThing" payload must be a boxed int level, or the cast throws.
			int lvl = (int)obj;
			SingerObject<CombineTaskManager>.inst.UpdateTimes(lvl);
		});
	}

	/// <summary>
	/// Waits sec seconds and then passes ba to callBack. It is used for the one-second boss reward
	/// delay and for the 1.2-second money award, which passes a null battle.
	/// </summary>
	IEnumerator WaitToDo(float sec, Action<Battle> callBack, Battle ba)
	{
		yield return new WaitForSeconds(sec);
		UtilsEvent.Excute(callBack, ba);
	}

	void initBattle()
	{
		lvlCom.Init();
		bossCd.game = CTProjectEntry.inst.game;


		SingerObject<BattleWrap>.inst.SetComponent(enemyZone, bossCd);

		// Battle input reacts only while this window, the guide window or the boss warning window
		// is on top.
		SingerObject<BattleWrap>.inst.bce.CanTrigger = () =>
		{
			return isTop || SingerObject<WindowManager>.inst.IsWindowTop<GuideWindow>() || SingerObject<WindowManager>.inst.IsWindowTop<BossWarningWindow>();
		};

		battleView.OnInitItemEvent = (it) =>
		{
			it.AddCustomObj<ThingAnimationComponent>("ani", it.GetComponent<ThingAnimationComponent>());
		};

		// An empty battle slot is drawn with id 0 and index -1. Its position always comes from the
		// item's own list index on the platform positions.
		battleView.OnDisplayItemEvent = (it, data) =>
		{
			BattleActor bt = (BattleActor)data;
			int id = bt == null ? 0 : bt.id;
			FreshActor(it, id, bt == null ? -1 : bt.battleIndex, false);
			ResetPos(it.gameObject, battleView.GetItemIndex(it), platformPosManager);
		};

		SingerMonoObject<BattleManager>.inst.IsStopCondition = () =>
		{
			return false;
		};

		SingerMonoObject<BattleManager>.inst.OnClickAttack = (mon) =>
		{
			// Click-attack rewards arrive as strings, and the literal "0" means no reward, so no
			// coins, effect or sound follow.
			if(mon!=zero)
			{
				SingerObject<GetMoneyEffectManager>.inst.PlayEffect(enemyAni.transform.position, mon);
				SingerObject<SLongMoneyManager>.inst.AddMoney(mon, SLongMoneyManager.MoneyType.Money1);
				freshBossHp();

				SingerObject<EventDispatcher>.inst.DispatchEvent("OnSliderEnd", string.Empty);

				enemyAni.Play("be_attack");
				EffectLife el = SingerObject<EffectManager>.inst.PlayEffectOnece(SingerObject<EffectManager>.inst.jinbiEff, monsterMoneyEff.gameObject, Vector3.zero);
				el.transform.localPosition = Vector3.zero;
				SingerMonoObject<SoundManager>.inst.PlaySe(SoundClassify.SeType.Slider);

			}		
		};

		SingerMonoObject<BattleManager>.inst.OnAttack = (actor, ene, isDead) =>
		{
			// Coins per hit are the attacker's attack value times the current money rate, both as
			// big-number strings. They are credited to Money1, and the hit effect appears only if
			// the fighter's list item exists. The enemy plays "be_attack" only when it survived
			// the hit.
			if(actor != null)
			{
				string money = SLongNumberCalculator.multiply(actor.Attack, SingerObject<GameSceneManager>.inst.GetMoneyRate(true));
				GameObject go = getBattleActor(actor.battleIndex);
				if(go!=null)
				{
					SingerObject<GetMoneyEffectManager>.inst.PlayEffect(go.transform.position, money);
				}
				SingerObject<SLongMoneyManager>.inst.AddMoney(money, SLongMoneyManager.MoneyType.Money1);

				if(!isDead)
				{
					enemyAni.Play("be_attack");
				}					
				ListItem it = battleView.GetListItem(actor.battleIndex);
				if(it != null)
				{
					ThingAnimationComponent ani = it.GetCustomObj<ThingAnimationComponent>("ani");
					if(ani != null)
					{
						ani.Play("attack");
					}
				}
				freshBossHp();
				SingerMonoObject<SoundManager>.inst.PlaySe(SoundClassify.SeType.Attack);
			}
		};

		SingerMonoObject<BattleManager>.inst.OnEnterBattle = (battle, isChangeBmt) =>
		{
			// Normal battles show the level panel with the current and next level, the enemy count
			// and the times counter for curBimMap; boss battles hide the panel.
			if(battle.isBossBattle)
			{
				UtilsGameObject.SetActive(lvlCom, false);
			}
			else
			{
				UtilsGameObject.SetActive(lvlCom, true);
				lvlCom.SetData(battle.lvl, battle.lvl + 1, SingerObject<BattleWrap>.inst.GetEnemyCount(battle.lvl), SingerMonoObject<BattleManager>.inst.curTimes[SingerMonoObject<BattleManager>.inst.curBimMap]);
			}
			
			UtilsGameObject.SetActive(enemyAni, true);
			enemyAni.ChangeStatus(battle.enemy.id, null, true);
			
			SingerObject<EffectManager>.inst.PlayEffectOnece(SingerObject<EffectManager>.inst.bossApearEff,idlePanel.gameObject,enemyAni.transform.position);

			freshBossHp();

			if(battle.isBossBattle)
			{
				SingerObject<EventDispatcher>.inst.DispatchEvent("OnEnterBossBattle", battle.lvl);
				BossWarningWindow.inst.ShowBossWarning();

				// An already active boss effect is reset before the tween replays, so a second
				// boss battle restarts it instead of continuing the old one.
				if(tw_bossEff.gameObject.activeSelf)
				{
					el_bossEff.Reset();
					UtilsNGUI.PlayTween(tw_bossEff,false);
				}
				else
				{
					UtilsGameObject.SetActive(tw_bossEff, true);
					UtilsNGUI.PlayTween(tw_bossEff,false);
				}
			}

		};

		// After a boss win the enemy plays "dead", and one second later the game grants boss skill
		// points (Sp), coins equal to income per second times victory_coins, the victory page and
		// one KillBoss task count. A boss loss shakes the screen and shows the defeat page, unless
		// isSecond re-enters a normal battle. A normal battle simply continues to the next one.
		SingerMonoObject<BattleManager>.inst.OnBattleEnd = (battle, isWin) =>
		{
			freshBossHp();

			UtilsGameObject.SetActive(enemyAni, false);
			if(battle.isBossBattle)
			{
				if(isWin)
				{
					UtilsGameObject.SetActive(enemyAni, true);
					enemyAni.Play("dead");
					StartCoroutine(WaitToDo(1, (_ba) =>
					{
						if(_ba != null)
						{
							string gemCount = SingerObject<BattleWrap>.inst.GetBossSkillPoint(_ba.lvl, curMapInt);
							SingerObject<SLongMoneyManager>.inst.AddMoney(gemCount, SLongMoneyManager.MoneyType.Sp);

							string moneyCount = SLongNumberCalculator.multiply(SingerObject<GetMoneyManager>.inst.GetMoneyPerSecond(true), CTProjectEntry.gameSetting.victory_coins);

							SingerObject<SLongMoneyManager>.inst.AddMoney(moneyCount, SLongMoneyManager.MoneyType.Money1);

							Page_Victory.inst.SetDataAndShow(gemCount,moneyCount,_ba.lvl);

							SingerObject<TaskManager>.inst.NotifyCheckCanComplete((int)Task.TaskType.KillBoss, SingerObject<TaskManager>.inst.GetTypeValue((int)Task.TaskType.KillBoss) + 1);

						}
					}, battle));

					SingerMonoObject<SoundManager>.inst.PlaySe(SoundClassify.SeType.Win);
				}
				else
				{
					SingerObject<ShakeManager>.inst.Shake();
					if(!SingerMonoObject<BattleManager>.inst.isSecond)
					{
						Page_Defeat.inst.Show();
					}
					else
					{
						SingerMonoObject<BattleManager>.inst.EnterBattle(curMapInt, -1, false, BattleManager.BattleType.Normal,false);
					}
					SingerMonoObject<SoundManager>.inst.PlaySe(SoundClassify.SeType.Fail);
				}				
			}
			else
			{
				SingerMonoObject<BattleManager>.inst.ToNextBattle();
			}
		};

		// Only actors from the visible small scene are redrawn. Their grid slot switches to the
		// battle look, snaps back and updates its badge, and the platform slot shows the fighter.
		SingerMonoObject<BattleManager>.inst.OnGoToBattle = (actor) =>
		{
			if(actor != null)
			{
				if(actor.smallScene == (int)SingerObject<GameSceneManager>.inst.curScene)
				{
					freshMoneyPerSecond();
					FreshActor(actor.index);
					ResetPos(actor.index);
					FreshActor(actor.battleIndex, false);
					ResetUnDragDisplay(actor.index);
					SingerObject<EventDispatcher>.inst.DispatchEvent("OnActorEnterBattle", actor.index);
				}
			}
		};

		// A recalled actor is added to backings, so its slot cannot be dragged until
		// BackHomeEffectManager finishes the flight and its OnBackHome removes it.
		SingerMonoObject<BattleManager>.inst.OnBackHome = (scene, index, bIndex) =>
		{
			freshMoneyPerSecond();
			ResetPos(index);
			FreshActor(bIndex, false);
			AddToBacking(index);
			SingerObject<BackHomeEffectManager>.inst.PlayEffect(platformPosManager.GetPos(bIndex), posManager.GetPos(index), SingerObject<GameSceneManager>.inst.GetLvlByIndex(index), index);
		};
	}

	/// <summary>
	/// Returns null when the battle item cannot be found, because any exception from the lookup is
	/// caught.
	/// </summary>
	GameObject getBattleActor(int battleIndex)
	{
		try
		{
			return battleView.GetListItem(battleIndex).gameObject;
		}
		catch(Exception e)
		{
			return null;
		}
	}

	/// <summary>
	/// Boss battles use bossHp2 together with the eff_xthy fill, and normal battles use bossHp; the
	/// unused bar is hidden. With no enemy both read 0; otherwise the bar shows Hp over MaxHp as
	/// computed by SLongNumberRate.
	/// </summary>
	void freshBossHp()
	{
		BattleActor actor = SingerMonoObject<BattleManager>.inst.curBattle.enemy;
		UISlider hp;

		if(SingerMonoObject<BattleManager>.inst.curBattle.isBossBattle)
		{
			hp = bossHp2;
			UtilsGameObject.SetActive(bossHp, false);
			UtilsGameObject.SetActive(bossHp2, true);
			eff_xthy.fillAmount = hp.value;
		}
		else
		{
			hp = bossHp;
			UtilsGameObject.SetActive(bossHp2, false);
			UtilsGameObject.SetActive(bossHp, true);
		}

		if(actor == null)
		{
			hp.value = 0;
			if(SingerMonoObject<BattleManager>.inst.curBattle.isBossBattle)
			{
				eff_xthy.fillAmount =0;
			}

		}
		else
		{
			hp.value = SLongNumberRate.GetRate(actor.Hp, actor.MaxHp);
		}
	}

	int curSceneInt
	{
		get
		{
			return (int)SingerObject<GameSceneManager>.inst.curScene;
		}
	}

	int curMapInt
	{
		get
		{
			return (int)SingerObject<GameSceneManager>.inst.curMap;
		}
	}

	/// <summary>
	/// Maps each position tweener to the slot it is returning. The finish handler reads this map
	/// when it fires, so a reused tweener redraws the slot it was last assigned.
	/// </summary>
	Dictionary<UITweener, int> posTwes = new Dictionary<UITweener, int>();

	/// <summary>
	/// The finish event is attached only the first time a tweener is seen, which keeps repeated
	/// drags of one item from stacking handlers, while the index is updated on every call.
	/// </summary>
	void AddTw(TweenPosition tp, int ind)
	{
		if(!posTwes.ContainsKey(tp))
		{
			UtilsNGUI.SetTweenFinishEvent(tp, (_tw) =>
			{
				if(posTwes.ContainsKey(_tw))
				{
					ResetUnDragDisplay(posTwes[_tw]);
				}
			});
		}
		posTwes[tp] = ind;
	}

	/// <summary>
	/// Slots whose actor is flying home from battle; CanDragLogic refuses to drag them.
	/// </summary>
	List<int> backings = new List<int>();

	void AddToBacking(int ind)
	{
		if(!backings.Contains(ind))
		{
			backings.Add(ind);
		}
	}

	void RemoveFromBacking(int ind)
	{
		if(backings.Contains(ind))
		{
			backings.Remove(ind);
		}
	}

	/// <summary>
	/// Slots playing their egg-open animation. Adding a slot starts its openSec countdown only the
	/// first time, and duplicates are ignored.
	/// </summary>
	List<int> openings = new List<int>();
	void AddToOpening(int ind)
	{
		if(!openings.Contains(ind))
		{
			openings.Add(ind);
			recordOpen(ind);
		}
	}

	void RemoveFromOpening(int ind)
	{
		if(openings.Contains(ind))
		{
			openings.Remove(ind);
		}
	}

	void initDrag()
	{
		UtilsGameObject.SetActive(maskGo, false);

		SingerObject<DragManager>.inst.CanDragLogic = (drag) =>
		{
			// A slot can be dragged only when it holds thing data, its actor is not deployed and
			// it is in neither the opening nor the backing list.
			return SingerObject<GameSceneManager>.inst.GetThingData(drag.intData) != null && !SingerMonoObject<BattleManager>.inst.IsInBattle(curSceneInt,drag.intData) && !openings.Contains(drag.intData) && ! backings.Contains(drag.intData);
		};

		SingerObject<DragManager>.inst.OnInit = (drag) =>
		{
			drag.zone = dragZone;
		};

		// A drop is tested in a fixed order: the battle platform, then the trash can, then the
		// nearest grid slot. While a guide runs, a zone acts only when it matches the guided
		// action; otherwise the drop falls through to the next test.
		SingerObject<DragManager>.inst.OnEndDrag = (drag) =>
		 {
			 ResetIdleComponent();
			 HideCanCombineEff();
			 TweenPosition tp = null;

			 UtilsGameObject.SetActive(maskGo, false);

			 if(platformZone.IsInZone(drag.transform.localPosition))
			 {
				 if(!CTProjectEntry.inst.IsGuiding || (CTProjectEntry.inst.IsGuiding && SingerObject<GuideManager>.inst.GetCurGuideType() == GuideType.HandleType.DragToBattle))
				 {
					 // GoToBattle returns -1 when no battle place is free; the item then tweens
					 // back and tip row 5 is shown. On success OnGoToBattle does the redraw.
					 int battleInd = SingerMonoObject<BattleManager>.inst.GoToBattle((int)SingerObject<GameSceneManager>.inst.curScene, drag.intData, SingerObject<GameSceneManager>.inst.GetLvlByIndex(drag.intData), -1);
					 if(battleInd == -1)
					 {
						 tp = TweenPosition.Begin(drag.gameObject, tweenTransformDuration, posManager.GetPos(drag.intData));
						 AddTw(tp, drag.intData);

						 TableDescription td = TableDescriptionList.inst.list[5];
						 SingerObject<CTMessageManager>.inst.ShowTip(SingerObject<LanguageManager>.inst.GetTxt(td.desc), td);
					 }
					 return;
				 }
			 }

			 if(trashCanZone.IsInZone(drag.transform.localPosition))
			 {
				 if(!CTProjectEntry.inst.IsGuiding || (CTProjectEntry.inst.IsGuiding && SingerObject<GuideManager>.inst.GetCurGuideType() == GuideType.HandleType.Delete))
				 {
					 CombineThingData ctd = SingerObject<GameSceneManager>.inst.GetThingData(drag.intData);

					 if(ctd != null)
					 {
						 SingerObject<GameSceneManager>.inst.DeleteThing(drag.intData);
						 // The sale price is pro_salePrice percent of the thing's start buy price.
						 // For example, 50 gives a rate of 0.5, so a start price of "1000" sells
						 // for "500".
						 float rate = CTProjectEntry.gameSetting.pro_salePrice / 100f ;
						 string money = SLongNumberCalculator.multiply(ctd.moneyBuyStart,rate);
						 SingerObject<SLongMoneyManager>.inst.AddMoney(money, SLongMoneyManager.MoneyType.Money1);
						 SingerObject<GetMoneyEffectManager>.inst.PlayEffect(trashCanZone.transform.position, money);

						 SingerObject<EffectManager>.inst.PlayEffectOnece(SingerObject<EffectManager>.inst.deleteEff, trashCanZone.gameObject, trashCanZone.transform.position);
					}

					 // The slot is redrawn and snapped back even when no thing data was found.
					 FreshActor(drag.intData);
					 ResetPos(drag.intData);
					 ResetUnDragDisplay(drag.intData);
					 return;
				 }
				
			 }

			// Finds the grid slot within offsetCheck (60) of the drop point after subtracting
			// offsetDrag; -1 means none is close enough.
			int dragTargetInd = posManager.GetNearPosIndex(drag.transform.localPosition - offsetDrag, offsetCheck);
			if(dragTargetInd == -1 || !SingerObject<GameSceneManager>.inst.IsUnlockGrid(dragTargetInd))
			{
				tp = TweenPosition.Begin(drag.gameObject, tweenTransformDuration, posManager.GetPos(drag.intData));
				AddTw(tp, drag.intData);
			}
			else
			{
				// During the DragToBattle guide step, drops on the grid are refused so the player
				// must use the platform.
				if(CTProjectEntry.inst.IsGuiding && SingerObject<GuideManager>.inst.GetCurGuideType() == GuideType.HandleType.DragToBattle)
				{
					tp = TweenPosition.Begin(drag.gameObject, tweenTransformDuration, posManager.GetPos(drag.intData));
					AddTw(tp, drag.intData);
					return;
				}
				if(SingerMonoObject<BattleManager>.inst.IsInBattle(curSceneInt, dragTargetInd))
				{
					tp = TweenPosition.Begin(drag.gameObject, tweenTransformDuration, posManager.GetPos(drag.intData));
					AddTw(tp, drag.intData);
					return;
				}

				// Merging passes !IsGuiding as the third argument, so guided merges run with that
				// flag false.
				var combineType = SingerObject<GameSceneManager>.inst.CombineThing(drag.intData, dragTargetInd, !CTProjectEntry.inst.IsGuiding);
				switch(combineType)
				{
					case SceneThingManager.CombineType.Combine:
					case SceneThingManager.CombineType.CombineToNextScene:
						FreshActor(drag.intData);
						ResetPos(drag.intData);
						ResetUnDragDisplay(drag.intData);
						FreshActor(dragTargetInd);
						ShowActor(dragTargetInd, false);
						ResetUnDragDisplay(dragTargetInd);
						// The effect level comes from the target after merging. If the target is
						// now empty (level 0 or below), the result moved to the next scene, so the
						// scene's max level + 1 and the next scene index are used. For example, a
						// target now at level 5 plays the effect with 4, 4 and -1.
						int curLvl = SingerObject<GameSceneManager>.inst.GetLvlByIndex(dragTargetInd);
						int sceneLvl = -1;
						if(curLvl <= 0)
						{
							curLvl = SingerObject<GameSceneManager>.inst.GetSceneMaxLvl() + 1;
							sceneLvl = (int)SingerObject<GameSceneManager>.inst.curScene + 1;
						}
						SingerObject<CombineEffectManager>.inst.PlayEffect(posManager.GetPos(dragTargetInd), dragTargetInd, curLvl - 1, curLvl - 1, sceneLvl);
						break;
					// No merge or a full scene sends both items back to their slots, and only Full
					// shows tip row 1.
					case SceneThingManager.CombineType.None:
					case SceneThingManager.CombineType.Full:
						tp = TweenPosition.Begin(drag.gameObject, tweenTransformDuration, posManager.GetPos(drag.intData));
						AddTw(tp, drag.intData);
						tp = TweenPosition.Begin(actorView.GetListItem(dragTargetInd).GetCustomObj<DragComponent>("drag").gameObject, tweenTransformDuration, posManager.GetPos(dragTargetInd));
						AddTw(tp, dragTargetInd);

						TableDescription t = TableDescriptionList.inst.list[1];
						if(combineType == SceneThingManager.CombineType.Full)
						{
							SingerObject<CTMessageManager>.inst.ShowTip(t);
						}
						break;
					// The redraw happens before the tweens, so each item flies to its new slot
					// already showing the swapped thing.
					case SceneThingManager.CombineType.Swap:
						FreshActor(drag.intData);
						FreshActor(dragTargetInd);
						tp = TweenPosition.Begin(drag.gameObject, tweenTransformDuration, posManager.GetPos(drag.intData));
						AddTw(tp, drag.intData);
						tp = TweenPosition.Begin(actorView.GetListItem(dragTargetInd).GetCustomObj<DragComponent>("drag").gameObject, tweenTransformDuration, posManager.GetPos(dragTargetInd));
						AddTw(tp, dragTargetInd);
						break;
				}
			}

		 };

		// Starting a drag restarts the idle timer, plays the trash-can tween, hides the dragged
		// slot's badge, highlights merge partners and shows the mask.
		SingerObject<DragManager>.inst.OnStartDrag = (drag) =>
		{
			ResetIdleComponent();
			UtilsNGUI.PlayTween(trashCanTw);
			ListItem it = actorView.GetListItem(drag.intData);
			if(it != null)
			{
				UtilsGameObject.SetActive(it.GetCustomObj<GameObject>("unDrag"), false);
			}
			ShowCanCombineEff(drag.intData);
			UtilsGameObject.SetActive(maskGo, true);
		};
	}

	public void PlayNewSceneEff()
	{
		UtilsGameObject.SetActive(eff_hechengtexiao_2, true);
	}

	/// <summary>
	/// Effect objects start hidden, and the effect managers get their prefab and panel roots here
	/// before any effect is played.
	/// </summary>
	void initEff()
	{
		UtilsGameObject.SetActive(eff_hechengtexiao_2, false);

		UtilsGameObject.SetActive(tw_bossEff, false);


		SingerObject<CombineEffectManager>.inst.Init(combineAni.gameObject);
		// The merged target reappears when the merge effect ends, and the interstitial rule then
		// decides whether to show an ad.
		SingerObject<CombineEffectManager>.inst.OnCombineEnd = (ind, sceneInd) =>
		{
			ShowActor(ind, true);
			if(sceneInd != -1)
			{
				long secondsSinceSetup = UtilsTime.GetNowSecond() - CTProjectEntry.inst.setupTime;
			}
			insertRule.ShowInsert();
		};

		SingerObject<GetMoneyEffectManager>.inst.Init(moneyEffs, moneyEff);

		SingerObject<BackHomeEffectManager>.inst.Init(backHomePanel, backHomeEff);
		// When the fly-home effect lands, the slot is freed from backings and redrawn with its
		// badge.
		SingerObject<BackHomeEffectManager>.inst.OnBackHome = (_ind) =>
		{
			RemoveFromBacking(_ind);
			FreshActor(_ind);
			ResetUnDragDisplay(_ind);
		};

		//切换场景动画
		sceneChangeEff.OnTweenInEvent = () =>
		{
			Debug.LogError("tween in end");
			// The scene is rebuilt while the transition covers the screen, and only then does the
			// out tween start.
			FreshScene();
			sceneChangeEff.PlayTweenOut();
		};
		sceneChangeEff.OnTweenOutEvent = () =>
		{
			UtilsGameObject.SetActive(sceneChangeEff, false);
		};
		UtilsGameObject.SetActive(sceneChangeEff, false);

		//解锁新功能
		SingerObject<EventDispatcher>.inst.AddEvent("OnShowUnlockFunc", (param) =>
		{
			// The payload is an object array of the unlocked function followed by the world
			// position the flying icon starts from.
			object[] obs = (object[])param;
			LevelUnlockMananger.UnlockFunction type = (LevelUnlockMananger.UnlockFunction)obs[0];
			Vector3 pos = (Vector3)obs[1];
			PlayUnlockFunc(type, pos);
		});

		//新棋格解锁
		SingerObject<EventDispatcher>.inst.AddEvent("OnClosePage_NewRole", (param) =>
		{
			// The level is first converted to a scene level. For players who were never VIP and at
			// scene level 2 or above, each newly unlocked grid sprite pops from scale 0 to 1 over
			// 0.4 s.
			object[] obs = (object[])param;
			int lvl = (int)obs[0];
			lvl = SingerObject<SceneThingManager>.inst.LvlToSceneLvl(lvl);
			if(!SingerObject<PlayerInfo>.inst.IsVipEver && lvl > 1)
			{
				List<int> inds = SingerObject<SceneThingManager>.inst.unlockGridLvl.GetNewUnlockGridIndexs(lvl);
				UtilsCollections.ListDoSomething(inds, (g, ind) =>
				{
					UISprite grid = sceneType.sp_grids[g];
					grid.gameObject.transform.localScale = Vector3.zero;
					float duration = 0.4f;
					TweenScale.Begin(grid.gameObject, duration, Vector3.one);
				});
			}
		});
	}

	void initView()
	{
		curActorInd = 0;
		// Tapping an occupied slot whose actor is deployed recalls it. Tapping a slot with no
		// thing data but a negative level opens it as an egg, marked as a click.
		actorView.OnClickEvent = (ind) =>
		{
			CombineThingData ctd = SingerObject<GameSceneManager>.inst.GetThingData(ind);
			if(ctd != null)
			{
				if(SingerMonoObject<BattleManager>.inst.IsInBattle(curSceneInt, ind))
				{
					SingerMonoObject<BattleManager>.inst.BackHome(curSceneInt, ind);
				}
			}
			else
			{
				int lvl = SingerObject<GameSceneManager>.inst.GetLvlByIndex(ind);
				if(lvl < 0)
				{
					SingerObject<GameSceneManager>.inst.OpenEgg(ind, true);
				}
			}
		};

		// Registers each item's components under fixed keys that the rest of the class looks up.
		// The drag and animation intData come from curActorInd, so they match grid positions only
		// if the items are initialised in position order.
		actorView.OnInitItemEvent = (it) =>
		 {
			 ThingAnimationComponent ani = it.GetComponent<ThingAnimationComponent>();
			 it.AddCustomObj<ThingAnimationComponent>("ani", ani);
			 it.AddCustomObj<GameObject>("combineEff", it.transform.Find("eff_xuanzhon_1").gameObject);
			 if(ani != null)
			 {
				 ani.OnComplectedEvent = (_tac, aniName) =>
				 {
					 // When the "open" animation finishes, the slot is redrawn with its new thing
					 // and badge.
					 if(aniName=="open")
					 {
						 FreshActor(_tac.intData);
						 ResetUnDragDisplay(_tac.intData);
					 }
				 };
			 }
			 DragComponent drag = SingerObject<DragManager>.inst.CreateDragComponent(it.gameObject, offsetDrag);
			 drag.intData = curActorInd;
			 ani.intData = curActorInd;
			 it.gameObject.name = string.Empty + curActorInd;
			 curActorInd++;
			 it.AddCustomObj<DragComponent>("drag", drag);

			 it.AddCustomObj<GameObject>("unDrag", it.transform.Find("unDrag").gameObject);
			 it.AddCustomObj<GameObject>("lvl", it.transform.Find("unDrag/lvl").gameObject);
			 it.AddCustomObj<UILabel>("labLvl", it.transform.Find("unDrag/lvl/labLvl").GetComponent<UILabel>());
			 UtilsGameObject.SetActive(it.GetCustomObj<GameObject>("unDrag"), false);
		 };

		// The bound data is the slot's level int; it drives the badge and the animation, and the
		// item is then placed by its list index.
		actorView.OnDisplayItemEvent = (it, data) =>
		{
			DragComponent drag = it.GetCustomObj<DragComponent>("drag");
			int id = (int)data;
			ResetUnDragDisplay(it, id);
			FreshActor(it, id, drag.intData);
			ResetPos(it.gameObject, actorView.GetItemIndex(it));
		};
	}

	void ResetUnDragDisplay(int posInd)
	{
		ListItem it = actorView.GetListItem(posInd);
		if(it != null)
		{
			// The badge for a slot is driven by the level stored at that slot.
			ResetUnDragDisplay(it, SingerObject<GameSceneManager>.inst.GetLvlByIndex(posInd));
		}
	}

	void ResetUnDragDisplay(ListItem it, int _id)
	{
		if(it != null)
		{
			DragComponent drag = it.GetCustomObj<DragComponent>("drag");
			// A positive id shows the level number, 0 (empty) hides the whole badge, and a
			// negative id shows the badge frame without a number.
			if(_id > 0)
			{
				UtilsGameObject.SetActive(it.GetCustomObj<GameObject>("lvl"), true);
				UtilsNGUI.SetText(it.GetCustomObj<UILabel>("labLvl"), _id);
				UtilsGameObject.SetActive(it.GetCustomObj<GameObject>("unDrag"), true);
			}
			else if(_id == 0)
			{
				UtilsGameObject.SetActive(it.GetCustomObj<GameObject>("unDrag"), false);
			}
			else
			{
				UtilsGameObject.SetActive(it.GetCustomObj<GameObject>("unDrag"), true);
				UtilsGameObject.SetActive(it.GetCustomObj<GameObject>("lvl"), false);
			}
		}
	}

	void initSceneManager()
	{
		SingerObject<SceneThingManager>.inst.OnDeleteThing = (bmt, sst, ind) =>
		{
			FreshActor(ind);
		};

		SingerObject<SceneThingManager>.inst.OnPosCountChange = (bmt, sst, count) =>
		{
			// A negative count change on the current map spawns the award plane.
			if(bmt == SingerObject<GameSceneManager>.inst.curMap && count < 0)
			{
				SingerObject<AwardPlaneManager>.inst.CreateToGame();
			}
		};

		SingerObject<SceneThingManager>.inst.OnProduceNewThing = (bmt, sst, ind) =>
		{
			if(bmt == SingerObject<GameSceneManager>.inst.curMap && sst == SingerObject<GameSceneManager>.inst.curScene)
			{
				FreshActor(ind);
				ResetUnDragDisplay(ind);
			}
			// Outside the guide each produced egg is queued for auto-opening, except when the
			// slot's value equals -100000.
			if(!CTProjectEntry.inst.IsGuiding)
			{
				if(UtilsCollections.GetByIndex(SingerObject<SceneThingManager>.inst.GetThingsByType(bmt, sst), ind) != -100000)
				{
					autoOpenCtrl.AddEgg(bmt, sst, ind);
				}
			}
			SingerObject<QuickBuyManager>.inst.DoQuickBuyMoneyChange();
		};


		// New functions get their buttons shown and the grid is repositioned; spin and rank are
		// then hidden again so their flying icons can reveal them. The grid is reset for the scene
		// after the current one, and the new-role page opens.
		SingerObject<SceneThingManager>.inst.OpenNewLvl = (bmt, lvl) =>
		{
			var newFuncs = SingerObject<GameSceneManager>.inst.UnlockNewFunction();

			UtilsCollections.ListDoSomething(newFuncs, (f, ind) =>
			{
				ShowLockUI(f);
			});
			rightGrid.Reposition();

			UtilsCollections.ListDoSomething(newFuncs, (f, ind) =>
			{
				HideHasActionFuncIcon(f);
			});

			sceneType.ResetGrid((int)SingerObject<GameSceneManager>.inst.curScene + 1, SingerObject<GameSceneManager>.inst.GetGridUnlockLvl());

			Page_NewRole.inst.SetDataAndShow(SingerObject<NewLevelDataManager>.inst.GetNewLevelIconData(newFuncs, lvl), lvl);

			SingerObject<QuickBuyManager>.inst.DoQuickBuyMoneyChange();

			// Only levels 10, 20, 30 and 40 send the "Level" statistics event.
			if(lvl == 10 || lvl == 20 || lvl == 30 || lvl == 40)
			{
				Sender_Statistics.instance.RecordCustomEvent("Level", lvl);
			}
		};

		SingerObject<SceneThingManager>.inst.OnCombineThing = (bmt, lvl) =>
		{
			CacheDate.instance.UpdateDailyTask(CacheDate.DailyTask.Synthesis);
			SingerObject<CombineTaskManager>.inst.UpdateTimes(lvl);
			SingerObject<EventDispatcher>.inst.DispatchEvent("OnCombineThing", lvl);
		};

		SingerObject<SceneThingManager>.inst.OnOpenEgg = (bmt, sst, ind, isClick) =>
		{
			// Only the visible scene animates. Its slot joins the opening list, which blocks
			// dragging until the animation or the timer clears it.
			if(bmt == SingerObject<GameSceneManager>.inst.curMap && sst == SingerObject<GameSceneManager>.inst.curScene)
			{
				ListItem it = actorView.GetListItem(ind);
				if(it != null)
				{
					ThingAnimationComponent ani = it.GetCustomObj<ThingAnimationComponent>("ani");
					if(ani != null)
					{
						ani.Play("open");
						AddToOpening(ind);
					}
				}

				SingerMonoObject<SoundManager>.inst.PlaySe(SoundClassify.SeType.OpenEgg);

				if(isClick)
				{
					if(!SingerMonoObject<BattleManager>.inst.IsBossBattle())
					{
						// A tapped egg outside a boss battle has a P_adsUpgrade chance of offering
						// a level-up. The bonus levels come from the table row of the big map's
						// highest level. For example, an egg at level 2 with a bonus of 3 is
						// offered 2 → 5, and a bonus of 0 offers nothing.
						if(UnityEngine.Random.Range(0f, 1f) < CTProjectEntry.gameSetting.P_adsUpgrade)
						{
							int lvl = SingerObject<GameSceneManager>.inst.GetLvlByIndex(ind);
							int bigMapMaxLvl = SingerObject<SceneThingManager>.inst.GetBigMapMaxLvl(bmt);
							int uLvl = SingerObject<CombineThingDataManager>.inst.GetThingData(bigMapMaxLvl).tableData.gameScene_AdsUpgradeLv;
							if(uLvl > 0)
							{
								Page_LevelUp.inst.callback = UpLvlCallBack;
								Page_LevelUp.inst.SetDataAndShow(lvl, uLvl + lvl, (int)bmt, (int)sst, ind);
							}
						}
					}
				}
			}
		};

		SingerObject<SceneThingManager>.inst.OnUpgradeThingLvl = (bmt, sst, ind) =>
		{
			if(bmt == SingerObject<GameSceneManager>.inst.curMap && sst == SingerObject<GameSceneManager>.inst.curScene)
			{
				FreshActor(ind);
				ResetUnDragDisplay(ind);
			}
		};

		SingerObject<SceneThingManager>.inst.OnOpenRareEgg = (bmt, sst, ind) =>
		{
			int id = SingerObject<SceneThingManager>.inst.GetRareEggId(bmt);
			CombineThingData ctd = SingerObject<CombineThingDataManager>.inst.GetThingData(id);
			if(ctd != null)
			{
				// Diamond price = diamond_coin × preRareBoxDiamCount / 100, truncated and raised
				// to rareBoxMinDiam. For example, 200 × 30 / 100 = 60, and with a minimum of 80
				// the price becomes 80.
				int diaCount = (int)(ctd.tableData.diamond_coin * CTProjectEntry.gameSetting.preRareBoxDiamCount / 100f);
				if(diaCount < CTProjectEntry.gameSetting.rareBoxMinDiam)
				{
					diaCount = CTProjectEntry.gameSetting.rareBoxMinDiam;
				}
				rareBoxIndex = ind;
				Page_RareBox.inst.SetDataAndShow(id, diaCount + string.Empty, buyRareBoxCb, closeRareBoxCb);
			}
			else
			{
				// A rare egg with no thing data is simply removed.
				SingerObject<GameSceneManager>.inst.DeleteThing(ind);
			}
		};
	}

	/// <summary>
	/// Slot of the most recently offered rare box, read by the buy and close callbacks.
	/// </summary>
	int rareBoxIndex;

	void closeRareBoxCb()
	{
		SingerObject<GameSceneManager>.inst.DeleteThing(rareBoxIndex);
	}

	void buyRareBoxCb()
	{
		// Buying opens the rare egg in the current map and scene with the false flag.
		SingerObject<SceneThingManager>.inst.OpenRareEgg(SingerObject<GameSceneManager>.inst.curMap, SingerObject<GameSceneManager>.inst.curScene, rareBoxIndex, false);
	}

	void UpLvlCallBack(int uLvl, int bmp, int sst, int ind)
	{
		// Page_LevelUp hands back plain ints, which are cast back to the map and scene enums.
		SingerObject<SceneThingManager>.inst.UpgradeThingLvl((SceneThingManager.BigMapType)bmp, (SceneThingManager.SmallSceneType)sst, ind, uLvl);
	}

	void initBuff()
	{
		// A buff's start and end are both forwarded to the battle component by type and refresh
		// the rate labels; the buff duration comes from lim_Buff_Time.
		SingerObject<BuffManager>.inst.Init((_cd) =>
		{
			SingerObject<BattleWrap>.inst.bce.OnStartBuff(_cd.buffType);
			FreshCoinRate();
		}, (_cd) =>
		{
			SingerObject<BattleWrap>.inst.bce.OnEndBuff(_cd.buffType);
			FreshCoinRate();
		}, CTProjectEntry.gameSetting.lim_Buff_Time, CTProjectEntry.inst.game);
	}

	/// <summary>
	/// Set when the VIP timer ended while the popup could not be shown; OnTopWindowChange consumes
	/// it once.
	/// </summary>
	bool isNeedShowVip;
	CutDown vipCd;
	/// <summary>
	/// The timer is created only once. When VIP_PopUp_CD ends, the popup shows right away if
	/// possible, otherwise it is deferred through isNeedShowVip.
	/// </summary>
	void initShowVipCd()
	{
		if(vipCd == null)
		{
			vipCd = gameObject.AddComponent<CutDown>();
			vipCd.OnTimeEnd = (_cd) =>
			{
				if(!CTProjectEntry.inst.IsGuiding && isTop)
				{
					if(!SingerObject<PlayerInfo>.inst.IsVip&&SingerObject<GameSceneManager>.inst.IsUnlockFunction(LevelUnlockMananger.UnlockFunction.VIPAutoShow))
					{
						Page_Vip.inst.Show();
					}
				}
				else
				{
					isNeedShowVip = true;
				}
			};
			vipCd.StartCutDown(CTProjectEntry.gameSetting.VIP_PopUp_CD, false);
		}
	}

	/// <summary>
	/// Blocks a second tap on the money award during its 1.2-second open animation, and is cleared
	/// when the reward is paid or the button drops again.
	/// </summary>
	bool isOpening;

	void initBtn()
	{
		// Every change to the quick-buy price redraws the button's sprite and price.
		SingerObject<QuickBuyManager>.inst.OnQuickBuyMoneyChange += (() =>
		  {
			  FreshQbuyBtn();
		  });

		setOnClick(bg.transform, (go) =>
		{
		});

		setOnClick(btn_handbook, (go) =>
		{
			btnBehaviour();
			Page_Illustration.inst.Show();
		});

		// An optional interstitial may show first, with ProRewardInterstitial chance. The award
		// timer resets immediately, and after 1.2 s the reward is paid as the best thing's income
		// per second times timedReward.
		setOnClick(btn_moneyAward, (go) =>
		 {
			 if(!isOpening)
			 {
				 if(SingerObject<GameSceneManager>.inst.IsUnlockFunction(LevelUnlockMananger.UnlockFunction.InsertAds) && insertRule.IsCanShowInter())
				 {
					 if(UtilsNumber.GetRandomRate(CTProjectEntry.gameSetting.ProRewardInterstitial))
					 {
						 Ads_Manager.instance.ShowInterstitial();
					 }
				 }
				 isOpening = true;
				 btn_moneyAward.Play("open");

				 SingerMonoObject<TimeAwardNewManager>.inst.ResetMoneyAward();

				 StartCoroutine(WaitToDo(1.2f, (_ba) =>
				 {
					 btnBehaviour();
					 string money = SLongNumberCalculator.multiply(SingerObject<GetMoneyManager>.inst.GetMaxThingMoneyPerSecond(SingerObject<GameSceneManager>.inst.curMap, false,true), CTProjectEntry.gameSetting.timedReward);

					 GetMoneyWindow.inst.SetDataAndShow(money, SLongMoneyManager.MoneyType.Money1);
					 SingerObject<GetMoneyEffectManager>.inst.PlayEffect(btn_moneyAward.transform.position, money);
					 UtilsGameObject.SetActive(btn_moneyAward, false);
					 isOpening = false;
				 }, null));
				
			 }
		 });

		setOnClick(btn_vip, (go) =>
		{
			SingerMonoObject<SoundManager>.inst.PlaySe(SoundClassify.SeType.Click1);
			Page_Vip.inst.Show();
		});

		setOnClick(btn_addGrid, (go) =>
		{
			SingerMonoObject<SoundManager>.inst.PlaySe(SoundClassify.SeType.Click1);
			Page_Vip.inst.Show();
		});

		setOnClick(btn_qBuy, (go) =>
		{
			SingerMonoObject<SoundManager>.inst.PlaySe(SoundClassify.SeType.Click1);
			// When QuickBuy fails, tip row 4 is shown.
			if(!SingerObject<QuickBuyManager>.inst.QuickBuy())
			{
				TableDescription t = TableDescriptionList.inst.list[4];
				SingerObject<CTMessageManager>.inst.ShowTip(SingerObject<LanguageManager>.inst.GetTxt(t.desc), t);
			}
		});

		setOnClick(btn_buff, (go) =>
		{
			btnBehaviour();
			Page_Buff.inst.ShowByType(Page_Buff.IntoType.IncomeProps);
		});

		setOnClick(btn_time, (go) =>
		{
			ClickUnlockFunc(LevelUnlockMananger.UnlockFunction.TimeTool, () =>
			{
				Page_Buff.inst.ShowByType(Page_Buff.IntoType.TimeProps);
			});
		});

		setOnClick(btn_skill, (go) =>
		{
			btnBehaviour();
			Page_Skill.inst.Show();
		});
		setOnClick(btn_shop, (go) =>
		{
			btnBehaviour();
			Page_Shop.inst.Show();
		});
		setOnClick(btn_rank, (go) =>
		{
			btnBehaviour();
			// The score is uploaded before the list is requested, and the reply arrives through
			// OnRankinglistCallback set in DoInit; any exception is only logged.
			try
			{
				DalnobexAdsMain.instance.UploadComplexUserScore(SingerObject<PlayerInfo>.inst.GetName(), SingerObject<PlayerInfo>.inst.GetMaxMoney(), string.Empty, SingerObject<PlayerInfo>.inst.GetMaxMoneyFormat());
				DalnobexAdsMain.instance.GetComplexRankingList();
			}catch(Exception e)
			{
				Debug.LogError(e);
			}
		});
		setOnClick(btn_spin, (go) =>
		{
			Page_Roulette.inst.Show();
		});

		setOnClick(btn_player, (go) =>
		{
			btnBehaviour();
			Page_Information.inst.Show();
		});
		setOnClick(btn_player2, (go) =>
		{
			btnBehaviour();
			Page_Information.inst.Show();
		});
		setOnClick(btn_money2, (go) =>
		{
			btnBehaviour();
			Page_Diamonds.inst.Show();
		});
		setOnClick(btn_achievement, (go) =>
		{
			ClickUnlockFunc(LevelUnlockMananger.UnlockFunction.Achievement, () =>
			{
				Page_Task.inst.Show();
			});
		});

		setOnClick(btn_daily, (go) =>
		{
			btnBehaviour();
			Page_Daily.inst.Show();
		});
	}


	/// <summary>
	/// Every button goes through this wrapper, so any click restarts the idle hint before the
	/// handler runs.
	/// </summary>
	private void setOnClick(UnityEngine.Component com, UIEventListener.VoidDelegate callBack)
	{
		UtilsNGUI.SetOnClick(com, (go) =>
		{
			ResetIdleComponent();
			callBack.Invoke(go);
		});

	}

	void btnBehaviour()
	{
		SingerMonoObject<SoundManager>.inst.PlaySe(SoundClassify.SeType.Click1);
	}

	/// <summary>
	/// An unlocked function plays the click sound and runs the callback. A locked one shows tip row
	/// 0 filled with the unlock value and description from row (int)func - 1, so a function with
	/// value 3 reads row 2.
	/// </summary>
	void ClickUnlockFunc(LevelUnlockMananger.UnlockFunction func, Action seccessCallBack)
	{
		if(SingerObject<GameSceneManager>.inst.IsUnlockFunction(func))
		{
			if(seccessCallBack != null)
			{
				btnBehaviour();
				seccessCallBack();
			}
		}
		else
		{
			TableDescription t = TableDescriptionList.inst.list[0];
			TableLevelUnlock unlock = TableLevelUnlockList.inst.list[(int)func - 1];
			SingerObject<CTMessageManager>.inst.ShowTip(string.Format(SingerObject<LanguageManager>.inst.GetTxt(t.desc), unlock.value, unlock.desc), t);
		}
	}

	#endregion
	public override void DoPauseKey()
	{
	}

	void ClickAddMoney(string money)
	{
		SingerObject<SLongMoneyManager>.inst.AddMoney(money, SLongMoneyManager.MoneyType.Money1);
	}

	/// <summary>
	/// Fixed 0.2-second delay used by DoShow before the offline check starts.
	/// </summary>
	IEnumerator WaitToDo(Action func)
	{
		yield return new WaitForSeconds(0.2f);
		UtilsEvent.Excute(func);
	}

	static string UIPath
	{
		get
		{
			return "GameWindow";
		}
	}

	/// <summary>
	/// On first access the "GameWindow" prefab is loaded and this component is added to it; later
	/// calls return the cached instance.
	/// </summary>
	public static GameWindow inst
	{
		get
		{
			if(_inst == null)
			{
				GameObject go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
				_inst = go.AddComponent<GameWindow>();
			}

			return _inst;
		}
	}

	const float tweenTransformDuration = 0.3f;

	string actor = "role_";

	List<BattleActor> battleActors = new List<BattleActor>();

	/// <summary>
	/// Maps a battle level into 1..maxScene, with multiples wrapping to maxScene. For example, 23
	/// gives 3 and 20 gives 10.
	/// </summary>
	int getLvlSid(int lvl)
	{
		int sid = lvl % maxScene;
		sid = sid == 0 ? maxScene : sid;
		return sid;
	}

	 InsertAdsShowRule insertRule;

	public void ChangeScene()
	{
		// The scene is derived from the current battle level, and the grid is then rebuilt through
		// FreshScene.
		int sid = getLvlSid(SingerMonoObject<BattleManager>.inst.curBattle.lvl);
		changeScene(sid - 1, sid);
	}

	void changeScene(int oldId, int sid)
	{
		FreshScene();
	}

	string iconpath;

	int minScene = 1;
	int maxScene = 10;

	string tempMoney1;
	string tempMoney2;

	string zero = "0";
	int battleDepth = -29;

	/// <summary>
	/// On resume any drag left over from before the pause is cancelled.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if(!pause)
		{
			ResetDragger();
		}
	}

	Vector3 offsetDrag = new Vector3(0, 0);
	/// <summary>
	/// Offset added to the idle-hint pointer at both ends of its move.
	/// </summary>
	Vector3 offsetPosManager = new Vector3(20,-40);
	/// <summary>
	/// Largest distance from a slot at which a drop still counts for that slot.
	/// </summary>
	int offsetCheck = 60;

	protected override void ReLoad()
	{
		// Reloads the window prefab from the "GameWindow" path, passing false as the second
		// argument.
		SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
	}
}
