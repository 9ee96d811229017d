/*
 * A singleton dialogue window driven by a chain of tweens. DoShow plays the icon entrance and a
 * scale tween. When the scale tween ends, the bubble is revealed and its tween plays, and when
 * that ends, forward is deactivated. BeHide starts the exit: the bubble-out tween hides the bubble
 * and plays the icon-out tween. The icon-out tween then dispatches TalkWindowHideEvent and hides
 * the window. SetDataAndShow replaces the text and either replays the bubble or shows the window.
 * Clicking bg dispatches TalkWindowClickEvent.
 */
using UnityEngine;

public class TalkWindow : TalkWindowAutoProduce
{
    private static TalkWindow _inst = null;
    private static string UIPath
    {
        get
        {
            return "TalkWindow";
        }
    }

    public static TalkWindow inst
    {
        get
        {
            if (_inst == null)
            {
                var go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = go.AddComponent<TalkWindow>();
            }

            return _inst;
        }
    }

    public static string TalkWindowClickEvent = "TalkWindowClickEvent";
    public static string TalkWindowHideEvent = "TalkWindowHideEvent";

    private UITweener tw_talkBg1;
    private UITweener tw_talkBg2;
    private UITweener tw_icon1;
    private UITweener tw_icon2;
    private UITweener tw_enterScale;

    /// <summary>
    /// If the window is already open, only the bubble tween replays, so consecutive lines skip the
    /// icon entrance.
    /// </summary>
    public void SetDataAndShow(string _content)
    {
        if (isShowing)
        {
            UtilsNGUI.SetText(content, _content);
            UtilsNGUI.PlayTween(tw_talkBg1, false);
        }
        else
        {
            UtilsNGUI.SetText(content, _content);
            Show();
        }
    }

    protected override void DoInit()
    {
        base.DoInit();
        // The tweens are picked by index from coms_icon and coms_talkBg, so the component order on
        // those objects must match these indexes.
        tw_icon1 = coms_icon.GetComponent<TweenPosition>(0);
        tw_icon2 = coms_icon.GetComponent<TweenPosition>(1);
        tw_enterScale = coms_icon.GetComponent<TweenScale>(2);
        tw_talkBg1 = coms_talkBg.GetComponent<TweenScale>(0);
        tw_talkBg2 = coms_talkBg.GetComponent<TweenScale>(1);
        UtilsNGUI.AddTweenFinishEvent(tw_enterScale, (_tw) =>
        {
            UtilsGameObject.SetActive(coms_talkBg, true);
            UtilsNGUI.PlayTween(tw_talkBg1, false);
        });

        UtilsNGUI.AddTweenFinishEvent(tw_talkBg1, (_tw) =>
        {
            UtilsGameObject.SetActive(forward, false);
        });

        UtilsNGUI.AddTweenFinishEvent(tw_talkBg2, (_tw) =>
        {
            UtilsGameObject.SetActive(coms_talkBg, false);
            UtilsNGUI.PlayTween(tw_icon2, false);
        });

        UtilsNGUI.AddTweenFinishEvent(tw_icon2, (_tw) =>
        {
            // The hide event is dispatched before Hide. GuideManager advances the guide on this
            // event.
            SingerObject<EventDispatcher>.inst.DispatchEvent(TalkWindowHideEvent, null);
            Hide();
        });
        SetOnClick(bg, (_go) =>
        {
            SingerObject<EventDispatcher>.inst.DispatchEvent(TalkWindowClickEvent, null);
        });
    }

    protected override void DoShow()
    {
        UtilsGameObject.SetActive(forward, true);
        UtilsGameObject.SetActive(coms_talkBg, false);
        UtilsNGUI.PlayTween(tw_icon1, false);
        UtilsNGUI.PlayTween(tw_enterScale, false);
    }

    /// <summary>
    /// forward is turned back on for the exit animation before the bubble-out tween starts the
    /// closing chain.
    /// </summary>
    public void BeHide()
    {
        UtilsGameObject.SetActive(forward, true);
        UtilsNGUI.PlayTween(tw_talkBg2, false);
    }

    protected override void ReLoad()
    {
        // Reloads the window prefab with false as the second argument, where the first access
        // passes true.
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }

    public override void DoPauseKey()
    {
    }
}
