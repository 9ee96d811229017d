using System;
using UnityEngine;

/// <summary>
/// Helpers for the pop-up pages: opening and closing them with their tween and backdrop, colours
/// from hex text and time texts.
/// </summary>
public static class UIUtils
{
    /// <summary>
    /// Whether a tap on a page's backdrop closes it; the pages read it once, when they are made.
    /// </summary>
    public static bool CanClose = true;

    /// <summary>
    /// Pops a page in, from its DoShow: the backdrop (shadow) is shown and the tween plays forward
    /// from its start; onOpened runs when it has finished. flag has no effect here.
    /// </summary>
    public static void OpenWindows(UITweener tween, Window window, GameObject shadow, Action onOpened = null, bool flag = false)
    {
        UtilsGameObject.SetActive(shadow, true);
        if (tween == null || !tween.gameObject.activeInHierarchy)
        {
            UtilsEvent.Excute(onOpened);
            return;
        }
        UtilsNGUI.SetTweenFinishEvent(tween, (UITweener _tw) =>
        {
            UtilsEvent.Excute(onOpened);
        });
        UtilsNGUI.PlayTween(tween);
    }

    /// <summary>
    /// Closes a page: the backdrop goes, the tween plays back to its start, then the window hides
    /// and onClosed runs.
    /// </summary>
    public static void CloseWindows(UITweener tween, Window window, GameObject shadow, Action onClosed = null)
    {
        UtilsGameObject.SetActive(shadow, false);
        if (tween == null || !tween.gameObject.activeInHierarchy)
        {
            HideWindow(window, onClosed);
            return;
        }
        UtilsNGUI.SetTweenFinishEvent(tween, (UITweener _tw) =>
        {
            HideWindow(window, onClosed);
        });
        UtilsNGUI.PlayTween(tween, true);
    }

    private static void HideWindow(Window window, Action onClosed)
    {
        if (window != null)
        {
            window.Hide();
        }
        UtilsEvent.Excute(onClosed);
    }

    /// <summary>
    /// A colour from "RRGGBBAA" (or "RRGGBB", opaque) hex text; a leading '#' is allowed.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        if (hex == null)
        {
            return Color.white;
        }
        hex = hex.TrimStart('#');
        byte r = HexByte(hex, 0);
        byte g = HexByte(hex, 2);
        byte b = HexByte(hex, 4);
        byte a = hex.Length >= 8 ? HexByte(hex, 6) : (byte)255;
        return new Color32(r, g, b, a);
    }

    private static byte HexByte(string hex, int start)
    {
        if (hex.Length < start + 2)
        {
            return 0;
        }
        return Convert.ToByte(hex.Substring(start, 2), 16);
    }

    /// <summary>
    /// Seconds as "hh:mm:ss", e.g. 3723 gives "01:02:03"; a negative time shows as "00:00:00".
    /// </summary>
    public static string TransformSecond(long seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        long h = seconds / 3600;
        long m = seconds % 3600 / 60;
        long s = seconds % 60;
        return string.Format("{0:00}:{1:00}:{2:00}", h, m, s);
    }
}

/// <summary>
/// The namespace of the UI tools, named by Page_BuffAutoProduce; the tools above sit in the global
/// namespace like the rest of the framework.
/// </summary>
namespace UITools
{
}
