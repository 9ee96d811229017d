/*
 * Matches game events against guide steps. While a guide runs, an event advances it only when it
 * matches the next step's trigger type and both values exactly. Otherwise, each guide whose first
 * step matches and is not yet marked triggered starts at step 0 and is marked. HandleTrigger turns
 * a click on the guided object into advancing.
 */
using UnityEngine;

public class GuideTrigger
{
    private GuideManager manager;
    public GuideTrigger(GuideManager gm)
    {
        this.manager = gm;
    }

    public void CheckTriggerGuide(GuideType.TriggerType triggerType, string trigger1 = "", string trigger2 = "")
    {
        int tt = (int)triggerType;
        if (manager.IsGuiding)
        {
            // 如果当前正在引导中，则检查下一步引导是否触发
            TableGuide tStep = manager.GetNext();
            if (tStep != null && tStep.trigger_type == tt && tStep.trigger_value1 == trigger1 && tStep.trigger_value2 == trigger2)
            {
                manager.CheckToNext();
            }
        }
        else
        {
            // The loop does not stop at a match. If several guides match, each one is started and
            // marked in turn, and the last one started stays current.
            manager.guides.DicDoSomething((k, v) => {
                if (v != null && v.steps.Count > 0 && v.steps[0].trigger_type == tt && v.steps[0].trigger_value1 == trigger1 && v.steps[0].trigger_value2 == trigger2 && !manager.IsTrigged(k))
                {
                    GuideExtendsWrap.CloseAllWindow();
                    manager.StartGuide(k, 0);
                    manager.TokenTrigged(k);
                }
            });
        }
    }

    public void HandleTrigger(GuideType.HandleType ht)
    {
        switch (ht)
        {
            case GuideType.HandleType.Click:
                manager.CheckToNext();
                break;
            case GuideType.HandleType.Talk:
                var tStep = manager.GetNext();
                // When the next step is not another talk, the bubble plays its close animation.
                // That animation ends by dispatching TalkWindowHideEvent, which GuideManager turns
                // into ToNext. Consecutive talks advance at once and keep the window open.
                if (tStep == null || tStep.handle_type != (int)GuideType.HandleType.Talk)
                {
                    TalkWindow.inst.BeHide();
                }
                else
                {
                    manager.CheckToNext();
                }
                break;
            case GuideType.HandleType.ReToHome:
                manager.CheckToNext();
                break;
            case GuideType.HandleType.OpenEgg:
                manager.CheckToNext();
                break;


        }
    }
}
