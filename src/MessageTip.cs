using System;
using UnityEngine;

/// <summary>
/// Small message on the message layer: shows a text on the named background sprite for the
/// tips0_time setting (seconds), then hides itself and calls the callback. It is not put on the
/// window stack, so it never takes the top or the back key from the page under it.
/// </summary>
public class MessageTip : MessageTipAutoProduce
{
    static MessageTip _inst = null;
    static string UIPath { get { return "MessageTip"; } }

    public static MessageTip inst
    {
        get
        {
            if (_inst == null)
            {
                GameObject containerObject = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                // Parented under the UI manager's message layer so it draws with other messages.
                UtilsGameObject.SetParent(containerObject, SingerObject<UIManager>.inst.messageParent, true);
                _inst = containerObject.AddComponent<MessageTip>();
                UtilsGameObject.SetActive(containerObject, false);
            }
            return _inst;
        }
    }

    private Action callBack;
    private float cd;
    private bool showing;

    /// <summary>
    /// A message asked for while one shows replaces it; the replaced message counts as ended, so its
    /// callback runs first.
    /// </summary>
    public void Show(string txt, string bgSpriteName, Action _callBack)
    {
        if (showing)
        {
            end(false);
        }
        SetSprite(bg, bgSpriteName);
        SetText(content, txt);
        callBack = _callBack;
        cd = 0;
        showing = true;
        isShowing = true;
        UtilsGameObject.SetActive(gameObject, true);
    }

    private void Update()
    {
        if (!showing)
        {
            return;
        }
        cd += Time.deltaTime;
        if (cd >= GameSettingList.inst.list[0].tips0_time)
        {
            end(true);
        }
    }

    private void end(bool hide)
    {
        showing = false;
        isShowing = false;
        if (hide)
        {
            UtilsGameObject.SetActive(gameObject, false);
        }
        // Cleared before the call, so a callback that shows another message keeps that one's
        // callback.
        Action cb = callBack;
        callBack = null;
        UtilsEvent.Excute(cb);
    }

    public override void DoPauseKey()
    {
    }

    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }
}
