/*
 * Keeps the tutorial guides and drives them. Init groups the TableGuide rows by id into ordered
 * step lists. It restores the current guide and step from PlayerPrefs and, when guides trigger
 * only once, loads per-guide trigger status. It then installs UtilsNGUI input hooks and subscribes
 * to events. A curGuideId above 0 means a guide is running. StartGuide gives the current step to
 * GuideHandler, and ToNext moves one step on, stopping past the end. Game events go through
 * GuideTrigger, which starts guides or advances them. Init must run before any other member;
 * otherwise the handler, trigger and dictionaries are null.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One guide: its id and its steps, where a step's index in the list is its step number.
/// </summary>
public class Guide
{
    public int id;
    public List<TableGuide> steps;
}

public class GuideManager : SingerObject<GuideManager>
{
    public const string OnCombineThing = "OnCombineThing";
    public const string OnUpgradeAndClose = "OnClosePage_NewRole";
    public const string OnActorEnterBattle = "OnActorEnterBattle";
    public const string OnEnterBossBattle = "OnEnterBossBattle";
    public const string OnEndBossBattle = "OnEndBossBattle";
    public const string OnEndBossBattleUnOpenWin = "OnEndBossBattleUnOpenWin";
    public const string OnSliderEnd = "OnSliderEnd";

    public GameObject guildingGo;
    public GameObject guildingGo2;
    /// <summary>
    /// 0 means no guide is running. Any positive id names a guide.
    /// </summary>
    public int curGuideId = 0;
    public int curStep = 0;
    public bool IsGuiding
    {
        get
        {
            return curGuideId > 0;
        }
    }
    private string SAVE_KEY_ID
    {
        get
        {
            return Application.productName + "_GUIDE_ID";
        }
    }

    private string SAVE_KEY_STEP
    {
        get
        {
            return Application.productName + "_GUIDE_SETP";
        }
    }
    public Dictionary<int, Guide> guides;
    public Dictionary<string, Window> guideWindows;

    /// <summary>
    /// Per guide id, 0 means not yet triggered and 1 means triggered. Used only when isTriggerOnce
    /// is set.
    /// </summary>
    private Dictionary<int, int> guideStatus;

    private GuideHandler handler;
    private GuideTrigger trigger;
    private bool isInit = false;
    private bool isTriggerOnce = true;
    private string guideStatusKey = "guideStatus";

    public void Init(bool _isTriggerOnce = true)
    {
        // Later calls return at once, so the first call's _isTriggerOnce is the one that stays.
        if (isInit)
        {
            return;
        }
        isTriggerOnce = _isTriggerOnce;
        isInit = true;
        guides = new Dictionary<int, Guide>();
        initGuideWindow();
        // Rows sharing an id are appended in visit order. For example, rows with ids 1, 1 and 2
        // give guide 1 two steps (0 and 1) and guide 2 one step.
        TableGuideList.inst.list.ListDoSomething((tg, ind) =>
        {
            if (!guides.ContainsKey(tg.id))
            {
                guides[tg.id] = new Guide();
                guides[tg.id].steps = new List<TableGuide>();
            }
            guides[tg.id].steps.Add(tg);
        });

        if (isTriggerOnce)
        {
            guideStatus = UtilsTableData.GetIntIntDatasFromCache(guideStatusKey);
            // Guides with no cached status get 0. Nothing is written back until TokenTrigged runs.
            guides.DicDoSomething((k, v) => {
                if (!guideStatus.ContainsKey(k))
                {
                    guideStatus[k] = 0; // 0 未触发
                }
            });
        }
        handler = new GuideHandler(this);
        trigger = new GuideTrigger(this);

        // PlayerPrefs.GetInt returns 0 for a missing key, so on a first run no guide is active.
        // Restored progress only resumes when CheckContinueGuide is called.
        curGuideId = PlayerPrefs.GetInt(SAVE_KEY_ID);
        curStep = PlayerPrefs.GetInt(SAVE_KEY_STEP);
        // While a guide runs, the predicate is true only for the two guided objects. Otherwise it
        // is true for everything.
        UtilsNGUI.CanControl = (_go) =>
        {
            if (IsGuiding)
            {
                return _go == guildingGo || _go == guildingGo2;
            }
            return true;
        };

        // Only clicks on guildingGo, not guildingGo2, pass the current step's handle type to
        // GuideTrigger.HandleTrigger.
        UtilsNGUI.OnClickGo = (_go) =>
        {
            if (IsGuiding)
            {
                if (guildingGo == _go)
                {
                    var tg = GetGuideStep(curGuideId, curStep);
                    if (tg != null)
                    {
                        var ht = (GuideType.HandleType)tg.handle_type;
                        trigger.HandleTrigger(ht);
                    }
                }
            }
        };
        // These two events call ToNext directly, without the IsGuiding check that CheckToNext
        // makes.
        SingerObject<EventDispatcher>.inst.AddEvent(TalkWindow.TalkWindowHideEvent, (object param) => {
            ToNext();
        });
        SingerObject<EventDispatcher>.inst.AddEvent(GuideWindow.GuideTxtClickEvent, (object param) => {
            ToNext();
        });
        SingerObject<EventDispatcher>.inst.AddEvent(OnActorEnterBattle, (object param) => {
            // Each parameter is turned into a string by concatenation, so a null parameter becomes
            // "", which matches steps whose trigger values are empty.
            CheckTriggerGuide(GuideType.TriggerType.EnterBattle, param + "");
        });

        SingerObject<EventDispatcher>.inst.AddEvent(OnEnterBossBattle, (object param) => {
            CheckTriggerGuide(GuideType.TriggerType.EnterBossBattle, param + "");
        });

        SingerObject<EventDispatcher>.inst.AddEvent(OnEndBossBattle, (object param) => {
            CheckTriggerGuide(GuideType.TriggerType.CrossBossBattle, param + "");
        });

        SingerObject<EventDispatcher>.inst.AddEvent(OnCombineThing, (object param) => {
            CheckTriggerGuide(GuideType.TriggerType.CombineSuccess, param + "");
        });

        SingerObject<EventDispatcher>.inst.AddEvent(OnSliderEnd, (object param) => {
            CheckTriggerGuide(GuideType.TriggerType.SliderEnd, param + "");
        });

        SingerObject<EventDispatcher>.inst.AddEvent(OnUpgradeAndClose, (object param) => {
            // The parameter must be an object array with an int level at index 0. That level is
            // converted to a scene level before matching UpgradeLvl steps.
            var args = (object[])param;
            int lvl = (int)args[0];
            lvl = SingerObject<SceneThingManager>.inst.LvlToSceneLvl(lvl);
            SingerObject<GuideManager>.inst.CheckTriggerGuide(GuideType.TriggerType.UpgradeLvl, lvl + "");
        });
    }

    public void StopGuide()
    {
        // curStep is left as it is. A new guide sets it through StartGuide(gId, step).
        curGuideId = 0;
        if (SingerObject<WindowManager>.inst.IsWindowShowing<GuideWindow>())
        {
            GuideWindow.inst.Hide();
        }
    }

    /// <summary>
    /// Hides the overlay but keeps the guide running, as the Talk step needs.
    /// </summary>
    public void HideGuideWindow()
    {
        if (SingerObject<WindowManager>.inst.IsWindowShowing<GuideWindow>())
        {
            GuideWindow.inst.HideElement();
            GuideWindow.inst.Hide();
        }
    }

    public void CheckContinueGuide()
    {
        if (IsGuiding)
        {
            var t = GetCurGuide();
            if (t == null)
            {
                StopGuide();
                return;
            }
            // Restarts from the step's breakBack index rather than the saved step. For example,
            // curStep 3 with breakBack 1 replays from step 1.
            curStep = t.breakBack;
            StartGuide();
        }
    }

    public TableGuide GetCurGuide()
    {
        if (IsGuiding)
        {
            var tsp = GetGuideStep(curGuideId, curStep);
            return tsp;
        }
        return null;
    }

    public GuideType.HandleType GetCurGuideType()
    {
        var tStep = GetCurGuide();
        if (tStep == null)
        {
            return GuideType.HandleType.None;
        }
        return (GuideType.HandleType)tStep.handle_type;
    }

    public bool IsTrigged(int guideId)
    {
        // When guides are not trigger-once this is always false, so any guide can start again.
        if (isTriggerOnce)
        {
            return guideStatus.GetByKey(guideId) == 1;
        }
        return false;
    }

    public void TokenTrigged(int guideId)
    {
        if (isTriggerOnce && guideStatus != null)
        {
            // The new status is saved to the cache at once.
            guideStatus[guideId] = 1;
            UtilsTableData.SaveDatas(guideStatusKey, guideStatus);
        }
    }

    public void CheckTriggerGuide(GuideType.TriggerType triggerType, string trigger1 = "", string trigger2 = "")
    {
        // Calls made before Init are dropped because trigger is still null.
        if (trigger != null)
        {
            trigger.CheckTriggerGuide(triggerType, trigger1, trigger2);
        }
    }

    public void CheckToNext()
    {
        if (IsGuiding)
        {
            ToNext();
        }
    }

    public void StartGuide(int gId, int step)
    {
        curGuideId = gId;
        curStep = step;
        StartGuide();
    }

    /// <summary>
    /// With no step given it looks up the current one. A missing step, such as a stale saved index,
    /// ends the guide.
    /// </summary>
    private void StartGuide(TableGuide gstep = null)
    {
        if (gstep == null)
        {
            gstep = GetGuideStep(curGuideId, curStep);
        }
        if (gstep != null)
        {
            handler.HandleGuide(gstep);
        }
        else
        {
            StopGuide();
        }
    }

    /// <summary>
    /// Looks ahead one step without moving. GuideTrigger uses it to compare the next step's
    /// trigger.
    /// </summary>
    public TableGuide GetNext()
    {
        return GetGuideStep(curGuideId, curStep + 1);
    }

    public Guide GetGuide(int id)
    {
        return guides.GetByKey(id);
    }

    public TableGuide GetGuideStep(int id, int step)
    {
        var tg = GetGuide(id);
        if (tg == null)
        {
            return null;
        }
        return tg.steps.GetByIndex(step);
    }

    /// <summary>
    /// AddGuideWindow runs first so GuideExtendsWrap gets a chance to register the window. The
    /// result is null when no window is registered under winName.
    /// </summary>
    public Window GetGuideWindow(string winName)
    {
        AddGuideWindow(winName);

        if (guideWindows.ContainsKey(winName))
        {
            return guideWindows[winName];
        }
        return null;
    }

    private void AddGuideWindow(string winName)
    {
        GuideExtendsWrap.AddGuideWindow(winName);
        if (guideWindows.ContainsKey(winName))
        {
            ReWindow(guideWindows[winName]);
        }
    }

    /// <summary>
    /// The step is incremented before the lookup. For example, a guide with 3 steps at curStep 2
    /// goes to 3, the lookup gives null, and the guide stops.
    /// </summary>
    private void ToNext()
    {
        curStep++;
        TableGuide tsp = GetGuideStep(curGuideId, curStep);
        if (tsp == null)
        {
            StopGuide();
        }
        else
        {
            StartGuide(tsp);
        }
    }

    /// <summary>
    /// Calls Hide on a registered window whose isShowing flag is false.
    /// </summary>
    private void ReWindow(Window win)
    {
        if (!win.isShowing)
        {
            win.Hide();
        }
    }

    /// <summary>
    /// Writes the current guide id and step to PlayerPrefs for Init to restore.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.SetInt(SAVE_KEY_ID, curGuideId);
        PlayerPrefs.SetInt(SAVE_KEY_STEP, curStep);
    }

    private void initGuideWindow()
    {
        guideWindows = new Dictionary<string, Window>();
    }
}
