/*
 * Static helpers that carry out guide steps from TableGuide rows. They use the static handle to
 * find windows and objects, and GuideWindow to show text, drag, click or slide hints. handle must
 * be assigned before any helper runs. Step fields are split on '|'. AddGuideWindow registers the
 * four known windows in GuideManager.guideWindows by name.
 */
using System;
using UnityEngine;

public class GuideExtendsWrap
{
	public GuideExtendsWrap()
	{
	}

    /// <summary>
    /// Separator for the pipe-delimited step fields.
    /// </summary>
    static char[] split = new char[] { '|' };

    public static GuideHandler handle;

    public const string GameWindowName = "GameWindow";

    public const string GameActorPath = "scene/actor/";

    /// <summary>
    /// Shared scratch array for split results, overwritten by each split.
    /// </summary>
    static string[] ss;
    public static void Handle(GuideType.HandleType ty, GuideManager manager,TableGuide gStep)
    {
        switch (ty)
        {
            case GuideType.HandleType.GuideTxt:
                {
                    // handle_value1 needs at least two parts, a window name then an object path;
                    // with fewer, ss[1] throws.
                    ss = gStep.handle_value1.Split(split);
                    GameObject go = handle.GetWindowGo(ss[0], ss[1]);
                    if (go != null)
                    {
                        // handle_value2 holds guide type, offset and text key. Numbers that fail
                        // to parse stay 0, and the text key is translated before it is shown.
                        ss = gStep.handle_value2.Split(split);
                        int guideType = 0, offSet = 0;
                        int.TryParse(ss[0], out guideType);
                        int.TryParse(ss[1], out offSet);
                        GuideWindow.inst.ShowGuideTxt(go, guideType, offSet, SingerObject<LanguageManager>.inst.GetTxt(ss[2]));
                        // The token GuideWindow shows becomes the guiding object.
                        handle.SetGuidingGo(GuideWindow.inst.guideToken.gameObject);
                    }
                }
                break;
            case GuideType.HandleType.StopGame:
                {
                    // "0" stops the game and any other value resumes it; both then move on to the
                    // next step.
                    if (gStep.handle_value1 == "0")
                    {
                        CTProjectEntry.inst.game.Stop();
                        manager.CheckToNext();
                    }
                    else
                    {
                        CTProjectEntry.inst.game.Continue();
                        manager.CheckToNext();
                    }
                }
                break;
            default:
                break;
        }
    }

    public static bool DropEgg(TableGuide gStep)
    {
        // Defaults to 1 when the field is empty or does not parse.
        int lvl = 1;
        if (!int.TryParse(gStep.handle_value1, out lvl))
        {
            lvl = 1;
        }
        // Produces a thing of level lvl and hands it straight back to ObjectPoolManager, so only
        // success or failure is reported.
        SceneAndIndex _scene = SingerObject<GameSceneManager>.inst.ProduceNewThing(lvl, true, false);
        if (_scene != null)
        {
            SingerObject<ObjectPoolManager>.inst.ReturnPool(_scene);
            return true;
        }
        return false;
    }

    public static void DrogToBattle(GuideManager manager, TableGuide gStep)
    {
        // The actor named by handle_value1 in GameWindow becomes the guiding object, and a drag
        // hint runs from it to the battle zone.
        handle.SetGuidingGo(GameWindowName, handle.GetActorPath(gStep.handle_value1));
        GuideWindow.inst.ShowDrag(manager.guildingGo, handle.GetBattleZone(),handle.GetGameWindowGo());
    }

    public static void ReToHome(GuideManager manager, TableGuide gStep)
    {
        // The same actor lookup as the drag step, shown as a click hint.
        handle.SetGuidingGo(GameWindowName, handle.GetActorPath(gStep.handle_value1));
        GuideWindow.inst.ShowClick(manager.guildingGo);
    }

    public static void Slide(GuideManager manager, TableGuide gStep)
    {
        // handle_value1 is the window name and handle_value2 the object path.
        handle.SetGuidingGo(gStep.handle_value1, gStep.handle_value2);
        GuideWindow.inst.ShowSlide(manager.guildingGo);
    }

    public static void UIDrag(GuideManager manager)
    {

    }




    public static void CloseAllWindow()
    {
        // Hides the top window repeatedly until GameWindow is on top or no window is open.
        while (!SingerObject<WindowManager>.inst.IsWindowTop<GameWindow>() && SingerObject<WindowManager>.inst.topWindow != null)
        {
            SingerObject<WindowManager>.inst.topWindow.Hide();
        }
    }

    public static void AddGuideWindow(string winName)
    {
        var wins = SingerObject<GuideManager>.inst.guideWindows;
        // Nothing happens until GuideManager has a dictionary; names already present are left as
        // they are.
        if (wins == null) return;
        if (!wins.ContainsKey(winName))
        {
            switch (winName)
            {
                case GameWindowName:
                    wins[GameWindowName] = GameWindow.inst;
                    break;
                case "Page_Shop":
                    wins["Page_Shop"] = Page_Shop.inst;
                    break;
                case "Page_NewRole":
                    wins["Page_NewRole"] = Page_NewRole.inst;
                    break;
                case "Page_Skill":
                    wins["Page_Skill"] = Page_Skill.inst;
                    break;
                default:
                    {
                        if (!string.IsNullOrEmpty(winName))
                        {
                            Type type = Type.GetType(winName);
                        }
                    }
                    break;
            }
        }
    }
}
