using System;
using UnityEngine;

/// <summary>
/// A countdown shown on screen: the bar's fill is the part of the time still to run and the label
/// shows the seconds left.
/// </summary>
public class CutDownBar : CutDown
{
    public UISprite bar;
    public UILabel lab;

    protected override void OnTick()
    {
        if (bar != null)
        {
            bar.fillAmount = leftRate;
        }
        UtilsNGUI.SetText(lab, curSecond > 0 ? (int)Math.Ceiling(curSecond) : 0);
    }
}
