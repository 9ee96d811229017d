/*
 * Purchase loading overlay kept as a lazily created singleton. DoShow resets count and shows the
 * Loading node. Update adds Time.fixedDeltaTime each frame and hides the window once count reaches
 * 10. With a step of 0.02, that takes 500 frames.
 */
using UnityEngine;

public class Purchase_Loading : Purchase_LoadingAutoProduce
{

    #region 单例
    public float count;
    private static Purchase_Loading _inst;
    private static string UIPath
    {
        get
        {
            return "Purchase_Loading";
        }
    }
    public static Purchase_Loading inst
    {
        get
        {
            if (_inst == null)
            {
                var go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath);
                _inst = go.AddComponent<Purchase_Loading>();
            }
            return _inst;
        }
    }
    #endregion
    protected override void DoInit()
    {
        base.DoInit();
    }

    protected override void DoShow()
    {
        count = 0;
        Loading.gameObject.SetActive(true);
    }

    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);


    }
    private void Update()
    {
        if (count >= 10)
        {
            count = 0;
            Hide();
        }
        else
        {
            count += Time.fixedDeltaTime;
        }
    }
    /// <summary>
    /// Empty, so the back/pause key cannot dismiss the overlay.
    /// </summary>
    public override void DoPauseKey()
    {

    }
}
