using System;
using UnityEngine;

/// <summary>
/// Tips popup: one text with a confirm button. The text goes through the Language table, so a key
/// shows its text and an already translated text (no row) shows as itself.
/// </summary>
public class Page_Tips : Page_TipsAutoProduce
{
    private static Page_Tips _inst;
    private bool isClose;
    private string txt;
    private Action callBack;

    private static string UIPath
    {
        get
        {
            return "Page_Tips";
        }
    }

    public static Page_Tips inst
    {
        get
        {
            if (_inst == null)
            {
                var go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = go.AddComponent<Page_Tips>();
            }
            return _inst;
        }
    }

    protected override void DoInit()
    {
        base.DoInit();
        if (UIUtils.CanClose)
        {
            Shadow.OnClick = (GameObject _) =>
            {
                isClose = true;
                UIUtils.CloseWindows(Ts, this, Shadow2);
            };
        }
        Close.OnClick = (GameObject _) =>
        {
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2);
        };
        Confirm.OnClick = (GameObject _) =>
        {
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2);
        };
    }

    /// <summary>
    /// A tip asked for while the page is open replaces the shown text; the callbacks of all tips
    /// shown run when the page hides.
    /// </summary>
    public void SetDataAndShow(string _txt, Action _callBack = null)
    {
        txt = _txt;
        callBack += _callBack;
        if (isShowing && !isClose)
        {
            SetText(Content, SingerObject<LanguageManager>.inst.GetTxt(txt));
        }
        else
        {
            Show();
        }
    }

    protected override void DoShow()
    {
        isClose = false;
        UIUtils.OpenWindows(Ts, this, Shadow2);
        SetText(Title.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Title.key));
        SetText(OK.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(OK.key));
        SetText(Content, SingerObject<LanguageManager>.inst.GetTxt(txt));
    }

    protected override void DoHide()
    {
        Action cb = callBack;
        callBack = null;
        UtilsEvent.Excute(cb);
    }

    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }

    public override void DoPauseKey()
    {
        if (!isClose)
        {
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2);
        }
    }
}
