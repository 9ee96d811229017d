/*
 * Runs a timed loading screen. While the Loading panel is active, Update counts seconds; after 4
 * it swaps to the Notices panel, and 2 seconds later it hides the window. loadingStage reports
 * which phase is running, and count is the shared timer, reset to 0 at each switch.
 */
using UnityEngine;

public class UI_Loading : UI_LoadingAutoProduce
{
    private static UI_Loading _inst;
    public LoadingStage loadingStage = LoadingStage.None;
    public float count;
    private static string UIPath
    {
        get
        {
            return "UI_Loading";
        }
    }
    public static UI_Loading inst
    {
        get
        {
            if (_inst == null)
            {
                GameObject go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = go.AddComponent<UI_Loading>();
            }
            return _inst;
        }
    }

    protected override void DoInit()
    {
        base.DoInit();
    }
    /// <summary>
    /// Showing does not activate either panel, so the timer runs only while Loading or Notices is
    /// already active.
    /// </summary>
    protected override void DoShow()
    {
    }
    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }
    void Update()
    {
        if (Loading.gameObject.activeSelf)
        {
            loadingStage = LoadingStage.Loading;
            // At 4 seconds count resets and Notices becomes active, so the Notices block below
            // starts its 2-second timer in this same frame. At 60 frames per second the switch
            // comes after about 240 frames.
            if (count >= 4)
            {
                Loading.gameObject.SetActive(false);
                Notices.gameObject.SetActive(true);
                count = 0;
            }
            else
            {
                count += Time.deltaTime;
            }
        }
        if (Notices.gameObject.activeSelf)
        {
            loadingStage = LoadingStage.Notice;
            if (count >= 2)
            {
                // The stage goes back to None before hiding, and with both panels inactive, later
                // Update calls change nothing.
                loadingStage = LoadingStage.None;
                Notices.gameObject.SetActive(false);
                count = 0;
                Hide();
            }
            else
            {
                count += Time.deltaTime;
            }
        }
    }
    /// <summary>
    /// Hiding both panels stops Update's timers, and the window hides with them.
    /// </summary>
    public override void DoPauseKey()
    {
        Loading.gameObject.SetActive(false);
        Notices.gameObject.SetActive(false);
        Hide();
    }

    public enum LoadingStage
    {
        None,
        Loading,
        Notice
    };
}
