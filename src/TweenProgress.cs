using UnityEngine;

/// <summary>
/// Tweens the value of the progress bar (or slider) on its object from `from` to `to`, both
/// from 0 to 1.
/// </summary>
public class TweenProgress : UITweener
{
    public float from = 0f;
    public float to = 1f;
    private float progress;

    public float value
    {
        get
        {
            UIProgressBar bar = GetComponent<UIProgressBar>();
            return bar != null ? bar.value : progress;
        }
        set
        {
            progress = Mathf.Clamp01(value);
            UIProgressBar bar = GetComponent<UIProgressBar>();
            if (bar != null)
            {
                bar.value = progress;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }
}
