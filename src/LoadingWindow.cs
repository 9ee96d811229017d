/*
 * A lazily loaded loading screen. SetProgress takes a percentage from 0 to 100, tweens the bar to
 * that fraction and writes the number into the label.
 */
using UnityEngine;

public class LoadingWindow : LoadingWindowAutoProduce
{
    private static LoadingWindow _inst;

    private string loadingTxt = "loading...{0}%";
    private static string UIPath
    {
        get
        {
            return "LoadingWindow";
        }
    }

    public static LoadingWindow inst
    {
        get
        {
            if (_inst == null)
            {
                var go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath);
                _inst = go.AddComponent<LoadingWindow>();
            }
            return _inst;
        }
    }

    protected override void DoInit()
    {
        base.DoInit();
    }

    protected override void DoShow()
    {

    }

    public void SetProgress(float percent)
    {
        twBar.from = twBar.value;
        // Maps the percentage to the slider range, e.g. 75 becomes 0.75. The tween starts from the
        // bar's current value, so the bar moves on from where it is instead of jumping.
        twBar.to = percent / 100f;
        UtilsNGUI.PlayTween(twBar, false);
        // With loadingTxt, a percent of 42 gives "loading...42%".
        inst.Label.text = string.Format(loadingTxt, percent);
    }

    public override void DoPauseKey()
    {

    }

    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }
}
