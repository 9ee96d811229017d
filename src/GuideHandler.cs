/*
 * Runs one guide step at a time. HandleGuide reads the step's handle_type and does one of three
 * things: advances at once through GuideManager.CheckToNext, shows a hint and waits, or passes the
 * step to GuideExtendsWrap. When it shows a hint, it puts the object the player must use into
 * manager.guildingGo, and GuideWindow or TalkWindow draws the hint. Later input on that object
 * moves the guide forward. The other helpers find objects by transform path under windows that
 * GuideManager.GetGuideWindow returns. Actors live under "scene/actor/<id>" in GameWindow. The
 * constructor stores the instance in GuideExtendsWrap.handle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuideHandler
{
    private GuideManager manager;
    /// <summary>
    /// Cached enemyZone object, filled on the first successful GetBattleZone lookup.
    /// </summary>
    private GameObject battleZone;
    public GuideHandler(GuideManager gm)
    {
        this.manager = gm;
        GuideExtendsWrap.handle = this;
    }

    public void HandleGuide(TableGuide gStep)
    {
        // Both targets are cleared first. A step that sets no target leaves GuideManager's
        // CanControl predicate true only for a null object, so nothing from the previous step
        // stays clickable.
        manager.guildingGo = null;
        manager.guildingGo2 = null;
        if (gStep != null)
        {
            switch ((GuideType.HandleType)gStep.handle_type)
            {
                case GuideType.HandleType.None:
                    manager.CheckToNext();
                    break;
                // The bubble text comes from handle_value2. The talk background becomes the click
                // target, so clicking it sends HandleType.Talk to GuideTrigger.HandleTrigger.
                case GuideType.HandleType.Talk:
                    {
                        manager.HideGuideWindow();
                        TalkWindow.inst.SetDataAndShow(SingerObject<LanguageManager>.inst.GetTxt(gStep.handle_value2));
                        manager.guildingGo = TalkWindow.inst.bg;
                    }
                    break;
                case GuideType.HandleType.Click:
                    // handle_value1 is a window name and handle_value2 a path inside it. If the
                    // lookup fails, guildingGo stays null and ShowClick gets null.
                    SetGuidingGo(gStep.handle_value1, gStep.handle_value2);
                    GuideWindow.inst.ShowClick(manager.guildingGo);
                    break;
                case GuideType.HandleType.UIDrag:
                    GuideExtendsWrap.UIDrag(manager);
                    break;
                case GuideType.HandleType.DragCombine:
                    // Both values are actor ids. The drag starts at actor handle_value1 and ends
                    // at actor handle_value2, and the finger is parented to GameWindow so it can
                    // travel between them.
                    SetGuidingGo("GameWindow", GetActorPath(gStep.handle_value1));
                    GuideWindow.inst.ShowDrag(manager.guildingGo, GetActor(gStep.handle_value2), GetGameWindowGo());
                    break;
                case GuideType.HandleType.DragToBattle:
                    GuideExtendsWrap.DrogToBattle(manager, gStep);
                    break;
                case GuideType.HandleType.ReToHome:
                  GuideExtendsWrap.ReToHome(manager, gStep);
                    break;
                case GuideType.HandleType.OpenEgg:
                    SetGuidingGo("GameWindow", GetActorPath(gStep.handle_value1));
                    GuideWindow.inst.ShowClick(manager.guildingGo);
                    break;
                case GuideType.HandleType.DropEgg:
                    {
                        // A true result advances the guide and a false result ends it.
                        if (GuideExtendsWrap.DropEgg(gStep))
                        {
                            manager.CheckToNext();
                        }
                        else
                        {
                            manager.StopGuide();
                        }
                    }
                    break;
                case GuideType.HandleType.Delay:
                    GuideWindow.inst.HideElement();
                    // CheckToNext checks IsGuiding again when the wait ends, so a guide stopped
                    // during the delay is not resumed.
                    StartWaitToDo(gStep.handle_value1, () => {
                        manager.CheckToNext();
                    });
                    break;
                case GuideType.HandleType.AddMoney:
                    {
                        // A failed parse leaves 0. For example, "1" and "50" add 50 of MoneyType
                        // 1, while "x" and "50" add 50 of type 0.
                        int moneyType = 0;
                        int.TryParse(gStep.handle_value1, out moneyType);
                        int count = 0;
                        int.TryParse(gStep.handle_value2, out count);
                        SingerObject<MoneyManager>.inst.AddMoney(count, (MoneyManager.MoneyType)moneyType);
                        manager.CheckToNext();
                    }
                    break;
                case GuideType.HandleType.Slide:
                    GuideExtendsWrap.Slide(manager, gStep);
                    break;
                default:
                    // Every handle type without a case here, such as GuideTxt or StopGame, goes to
                    // GuideExtendsWrap.Handle.
                    GuideExtendsWrap.Handle((GuideType.HandleType)gStep.handle_type, manager, gStep);
                    break;
            }
        }
    }

    /// <summary>
    /// GuideHandler is not a MonoBehaviour and cannot start coroutines itself, so the coroutine
    /// runs on the ThreadAsynManager instance.
    /// </summary>
    private void StartWaitToDo(string _sec, System.Action func)
    {
        SingerMonoObject<ThreadAsynManager>.inst.StartCoroutine(WaitToDo(_sec, func));
    }

    IEnumerator WaitToDo(string _sec, System.Action func )
    {
        // An unparseable or empty delay string gives 0 seconds.
        float sec = 0;
        float.TryParse(_sec, out sec);
        yield return new WaitForSeconds(sec);
        if (func != null)
        {
            func();
        }
    }

    /// <summary>
    /// Logs an error and leaves guildingGo unchanged if the window or path is not found.
    /// </summary>
    public void SetGuidingGo(string winName, string path)
    {
        var win = manager.GetGuideWindow(winName);
        if (win == null)
        {
            Debug.LogError(string.Format("找不到窗口对象{0}", winName));
            return;
        }
        var tt = win.transform.Find(path);
        if (tt != null)
        {
            manager.guildingGo = tt.gameObject;
        }
        else
        {
            Debug.LogError(string.Format("在窗口{0}中找不到路径{1}的对象", winName, path));
        }
    }

    public void SetGuidingGo(GameObject go)
    {
        manager.guildingGo = go;
    }

    /// <summary>
    /// Unlike the setter above, this returns the object and does not touch guildingGo. It returns
    /// null after logging when the path is missing.
    /// </summary>
    public GameObject GetWindowGo(string winName, string path)
    {
        var win = manager.GetGuideWindow(winName);
        var tt = win.transform.Find(path);
        if (tt != null)
        {
            return tt.gameObject;
        }
        Debug.LogError(string.Format("在窗口{0}中找不到路径{1}的对象", winName, path));
        return null;
    }

    public GameObject GetGameWindowGo()
    {
        var tWin = manager.GetGuideWindow("GameWindow");
        if (tWin != null)
        {
            return tWin.gameObject;
        }
        return null;
    }

    /// <summary>
    /// Returns null without logging when GameWindow or the actor is missing.
    /// </summary>
    public GameObject GetActor(string id)
    {
        var win = manager.GetGuideWindow("GameWindow");
        if (win != null)
        {
            var tPath = GetActorPath(id);
            var tt = win.transform.Find(tPath);
            if (tt != null)
            {
                return tt.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// For example, id "12" gives "scene/actor/12".
    /// </summary>
    public string GetActorPath(string id)
    {
        return "scene/actor/" + id;
    }

    public GameObject GetBattleZone()
    {
        // Unity's null check is also true for a destroyed object, so the lookup runs again after
        // the zone is destroyed or while it has never been found.
        if (battleZone == null)
        {
            var win = manager.GetGuideWindow("GameWindow");
            if (win != null)
            {
                var t = win.transform.Find("scene/platform/enemyZone");
                if (t != null)
                {
                    battleZone = t.gameObject;
                }
                else
                {
                    Debug.LogError("找不到战场位置");
                }
            }
        }
        return battleZone;
    }
}
