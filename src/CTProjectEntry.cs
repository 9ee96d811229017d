/*
 * Game entry point that wires up the managers, runs a staged loading coroutine and saves all
 * state. DoInit sets the static inst and gameSetting and initialises managers whose Init reads
 * those settings. It also routes money changes into SLongMoneyManager and starts loading with
 * LoadEvent as the load routine. LoadEvent sets up the scene, battle and language systems in steps
 * with progress updates, then signals completion. The completion handler starts the game, shows
 * the main window, starts or resumes the guide, and only then enables saving. DoSave asks each
 * manager to save and logs any exception.
 */
using UnityEngine;
using SoundClassify;
using System.Collections;
using System.Collections.Generic;
using ValueList = System.Collections.Generic.List<object>;
using System;
using SceneIndexLvl = SceneAndIndex;
public class CTProjectEntry : ProjectEntry
{
    private static CTProjectEntry _inst;
    public static new CTProjectEntry inst
    {
        get { return _inst; }
    }
    public static GameSetting gameSetting;
    private bool canSave = false;
    public CKGame game;
    [Header("禁用教程(unity编辑器才有效)")]
    public bool UnUseGuide_Editor;

    public override bool IsGuiding
    {
        get
        {
            return SingerObject<GuideManager>.inst.IsGuiding;
        }
    }
    protected override void DoInit()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        game = UtilsGameObject.MayComponent<CKGame>(gameObject);
        // CanSave reports the canSave field, which becomes true only in the EnterGame completion
        // handler below.
        CanSave = () => canSave;
        var uicam = SingerObject<UIManager>.inst.GetUICamera();
        if (uicam != null)
        {
            var c = uicam.gameObject.GetComponent<UICamera>();
            if (c != null)
            {
                c.allowMultiTouch = false;
            }
        }
        // _inst is assigned before base.DoInit, so code run by the base initialisation can already
        // reach CTProjectEntry.inst.
        _inst = this;
        base.DoInit();
        // gameSetting has to be set before the manager Init calls below, some of which read it,
        // such as AdsBtnShowRule reading ads_BuyTime.
        gameSetting = GameSettingList.inst.list[0];
        SingerObject<LevelUnlockMananger>.inst.Init();

        SingerObject<TaskManager>.inst.AutoGetAward = false;

        SingerObject<GetMoneyManager>.inst.Init();
        SingerObject<SLongMoneyManager>.inst.Init();
        SingerObject<AwardPlaneManager>.inst.Init();
        SingerObject<GuideManager>.inst.Init();
        SingerObject<PlayerInfo>.inst.Init();
        SingerObject<AdsBtnShowRule>.inst.Init();
        SingerObject<GameNotifyManager>.inst.Init();
        // The stored install time defaults to "0" when the key is missing; FirstInit writes it.
        setupTime = long.Parse(PlayerPrefs.GetString("SetupTime", "0"));
        SingerObject<EarningsKindManager>.inst.IsUnlockFunction = ty =>
        {
            // The unlock check receives a number and casts it to BigMapType.
            var type = (SceneThingManager.BigMapType)(ty);
            return SingerObject<SceneThingManager>.inst.IsUnlockBigMap(type);
        };
        SingerObject<CTBuyManager>.inst.Init();
        SingerObject<MoneyManager>.inst.OnMoneyChange = (type, val) =>
        {
            // MoneyManager changes are mirrored into SLongMoneyManager as decimal strings. A
            // positive delta is added, and anything else, zero included, is spent with its sign
            // flipped, so -50 becomes UseMoney of "50". The money type is cast by number.
            if (val > 0)
            {
                SingerObject<SLongMoneyManager>.inst.AddMoney(string.Empty + val, (SLongMoneyManager.MoneyType)(type));
            }
            else
            {
                SingerObject<SLongMoneyManager>.inst.UseMoney(string.Empty + (-val), (SLongMoneyManager.MoneyType)(type));
            }
        };

        SingerObject<LoadingManager>.inst.LoadEvent = LoadEvent();
        SingerObject<LoadingManager>.inst.OnComplected = (_type) =>
        {
            // Only the EnterGame load starts the game; other load types return here.
            if (_type != LoadingManager.LoadType.EnterGame)
            {
                return;
            }
            game.StartGame();
            GameWindow.inst.Show();
            SingerObject<CTMessageManager>.inst.Init();
            // The first-open flag decides between starting the first-entry guide and resuming a
            // guide in progress; it is set right after the first trigger.
            if (PlayerPrefs.GetInt(Application.productName + "_firstOpenGame", 0) == 0)
            {
                //GuideStart
                SingerObject<GuideManager>.inst.CheckTriggerGuide(GuideType.TriggerType.FirstEnterGame, string.Empty, string.Empty);
                PlayerPrefs.SetInt(Application.productName + "_firstOpenGame", 1);
            }
            else
            {
                // The resume check runs one frame after the window is shown.
                StartCoroutine( WaitCheckGuide());
            }
            // Saving is turned on only after the game and window are up.
            canSave = true;
        };

        SingerObject<LoadingManager>.inst.StartLoading(LoadingManager.LoadType.EnterGame);

    }

    IEnumerator WaitCheckGuide()
    {
        // LoadEvent yields one frame before any work. Each stage then sets progress (10, 35, 55,
        // 80, 90, 100) and waits 0.3 s, about 1.8 s in all before DoComplected.
        yield return null;
        SingerObject<GuideManager>.inst.CheckContinueGuide();
    }
    public long setupTime;
    IEnumerator LoadEvent()
    {
        yield return null;
        SingerObject<SLongUnitTransform>.inst.init(SLongUnitTransform.TransformType.Six);
        var sks = TableSkillList.inst.list;
        SingerObject<LoadingManager>.inst.SetLoadingProgress(10);
        yield return new WaitForSeconds(0.3f);
        var ts = TableThingList.inst.list;
        SingerObject<LoadingManager>.inst.SetLoadingProgress(35);
        yield return new WaitForSeconds(0.3f);
        SingerObject<SceneThingManager>.inst.Init();
        SingerObject<CombineThingDataManager>.inst.Init();
        SingerObject<LoadingManager>.inst.SetLoadingProgress(55);
        SingerObject<OffLineMoneyManager>.inst.Init(gameSetting.offline_time);
        yield return new WaitForSeconds(0.3f);
        SingerObject<BattleWrap>.inst.Init(game);
        var gw = GameWindow.inst;
        var bw = BossWarningWindow.inst;
        UtilsGameObject.SetActive(bw, false);
        SingerObject<LoadingManager>.inst.SetLoadingProgress(80);
        yield return new WaitForSeconds(0.3f);
        SingerObject<LanguageManager>.inst.Init();
        LoadEff();
        SingerObject<LoadingManager>.inst.SetLoadingProgress(90);
        yield return new WaitForSeconds(0.3f);
        SingerMonoObject<SoundManager>.inst.PlayBgm(BGMType.BGM1);
        SingerObject<PictureCache>.inst.Init();
        SingerObject<LoadingManager>.inst.SetLoadingProgress(100);
        yield return new WaitForSeconds(0.3f);
        SingerObject<LoadingManager>.inst.DoComplected();

    }

    void LoadEff()
    {
        SingerObject<EffectManager>.inst.Init();
    }
    /// <summary>
    /// A fresh install gets starting coins and diamonds from gameSetting and a random name, and its
    /// install time is stored as a string in seconds.
    /// </summary>
    protected override void FirstInit()
    {
        base.FirstInit();
        SingerObject<SLongMoneyManager>.inst.AddMoney(string.Empty + gameSetting.startCoins, SLongMoneyManager.MoneyType.Money1);
        SingerObject<SLongMoneyManager>.inst.AddMoney(string.Empty + gameSetting.startDiamonds, SLongMoneyManager.MoneyType.Diamond);
        SingerObject<PlayerInfo>.inst.SetRandomName();
        setupTime = UtilsTime.GetNowSecond();
        PlayerPrefs.SetString("SetupTime", setupTime.ToString());
    }
    protected override void DoSave()
    {
        // An exception from one manager skips the saves after it in this call; it is logged
        // instead of rethrown.
        try
        {
            base.DoSave();
            SingerObject<SLongMoneyManager>.inst.Save();
            SingerObject<SceneThingManager>.inst.Save();
            SingerObject<BuffManager>.inst.Save();
            SingerObject<CTBuyManager>.inst.Save();
            SingerObject<AwardPlaneManager>.inst.Save();
            SingerObject<OffLineMoneyManager>.inst.Save();
            SingerObject<AdsBtnShowRule>.inst.Save();
            SingerObject<GuideManager>.inst.Save();
            SingerObject<PlayerInfo>.inst.Save();
            SingerObject<BattleWrap>.inst.Save();
            SingerObject<PictureCache>.inst.Save();
        }
        catch (Exception e)
        {

            Debug.LogError(e);
        }
    }
}
