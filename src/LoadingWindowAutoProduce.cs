/*
 * Binds the loading screen's progress slider, its progress tween (both on one node) and its text
 * label.
 */
using UnityEngine;

public class LoadingWindowAutoProduce : Window
{
    public UISlider bar;
    public TweenProgress twBar;
    public UILabel Label;

    protected override void DoInit()
    {
        bar = transform.Find("bottom/Progress Bar").GetComponent<UISlider>();
        twBar = transform.Find("bottom/Progress Bar").GetComponent<TweenProgress>();
        Label = transform.Find("bottom/Label").GetComponent<UILabel>();
    }
}
