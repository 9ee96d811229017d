using System;
using System.Collections.Generic;

/// <summary>
/// The showing windows, in the order they were shown; the last one is on top. OnTopWindowChange
/// gets the new top window (null when none is left).
/// </summary>
public class WindowManager : SingerObject<WindowManager>
{
    private List<Window> windows = new List<Window>();
    public Action<Window> OnTopWindowChange;

    public Window topWindow
    {
        get { return windows.Count == 0 ? null : windows[windows.Count - 1]; }
    }

    public void Push(Window win)
    {
        windows.Remove(win);
        windows.Add(win);
        UtilsEvent.Excute(OnTopWindowChange, win);
    }

    public void Remove(Window win)
    {
        bool wasTop = topWindow == win;
        if (windows.Remove(win) && wasTop)
        {
            UtilsEvent.Excute(OnTopWindowChange, topWindow);
        }
    }

    public bool IsWindowTop<T>() where T : Window
    {
        return topWindow is T;
    }

    public bool IsWindowShowing<T>() where T : Window
    {
        return windows.Exists(w => w is T);
    }
}
