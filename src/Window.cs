using UnityEngine;

/// <summary>
/// Base of every page and window. DoInit runs once, when the window component is added to its
/// loaded prefab; Show puts the window on top of the WindowManager's stack and calls DoShow, Hide
/// calls DoHide and takes it off. The back key reaches the top window's DoPauseKey.
/// </summary>
public class Window : MonoBehaviour
{
    public UIPanel contentPanel;
    private bool inited;
    public bool isShowing;

    public bool isTop
    {
        get { return SingerObject<WindowManager>.inst.topWindow == this; }
    }

    void Awake()
    {
        Init();
    }

    void Init()
    {
        if (inited)
        {
            return;
        }
        inited = true;
        contentPanel = GetComponent<UIPanel>();
        DoInit();
    }

    protected virtual void DoInit()
    {
    }

    protected virtual void DoShow()
    {
    }

    protected virtual void DoHide()
    {
    }

    protected virtual void ReLoad()
    {
    }

    public virtual void DoPauseKey()
    {
    }

    public void Show()
    {
        Init();
        UtilsGameObject.SetActive(gameObject, true);
        isShowing = true;
        SingerObject<WindowManager>.inst.Push(this);
        DoShow();
    }

    public void Hide()
    {
        isShowing = false;
        DoHide();
        UtilsGameObject.SetActive(gameObject, false);
        SingerObject<WindowManager>.inst.Remove(this);
    }

    protected void SetText(UILabel lab, object txt)
    {
        UtilsNGUI.SetText(lab, txt);
    }

    protected void SetSprite(UISprite sp, string spriteName)
    {
        UtilsNGUI.SetSprite(sp, spriteName);
    }

    protected void SetOnClick(GameObject go, UIEventListener.VoidDelegate callBack)
    {
        UtilsNGUI.SetOnClick(go, callBack);
    }
}
