using UnityEngine;

/// <summary>
/// Boss victory popup: shows the beaten level and the skill points (gems) and coins won. GameWindow
/// has already paid both before showing it, so this page pays nothing. It closes on a click or by
/// itself after the victory_DisplayTime setting, and once hidden the battles go on at the current
/// enemy level, as after Page_Defeat's retreat.
/// </summary>
public class Page_Victory : Page_VictoryAutoProduce
{
    private static Page_Victory _inst;
    private bool isClose;
    private string gems;
    private string money;
    private int lvl;
    /// <summary>
    /// Seconds since the popup was shown.
    /// </summary>
    private float cd;

    private static string UIPath
    {
        get
        {
            return "Page_Victory";
        }
    }

    public static Page_Victory inst
    {
        get
        {
            if (_inst == null)
            {
                var go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = go.AddComponent<Page_Victory>();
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
                close();
            };
        }
        Close.OnClick = (GameObject _) =>
        {
            close();
        };
        Confirm.OnClick = (GameObject _) =>
        {
            close();
        };
    }

    /// <summary>
    /// _gems are skill points and _money coins, both already added to the player's money.
    /// </summary>
    public void SetDataAndShow(string _gems, string _money, int _lvl)
    {
        gems = _gems;
        money = _money;
        lvl = _lvl;
        Show();
    }

    protected override void DoShow()
    {
        isClose = false;
        cd = 0;
        UIUtils.OpenWindows(Ts, this, Shadow2);
        SetText(Title.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Title.key));
        SetText(OK.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(OK.key));
        SetText(Level, lvl);
        SetText(Gem, SingerObject<SLongUnitTransform>.inst.Transform(gems));
        SetText(Coin, SingerObject<SLongUnitTransform>.inst.Transform(money));
    }

    private void Update()
    {
        if (!isShowing || isClose)
        {
            return;
        }
        cd += Time.deltaTime;
        if (cd >= GameSettingList.inst.list[0].victory_DisplayTime)
        {
            close();
        }
    }

    private void close()
    {
        if (!isClose)
        {
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2);
        }
    }

    /// <summary>
    /// The won boss battle ended the battles; every hide starts the next one on the current map.
    /// </summary>
    protected override void DoHide()
    {
        SingerMonoObject<BattleManager>.inst.EnterBattle((int)SingerObject<GameSceneManager>.inst.curMap, -1);
    }

    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }

    public override void DoPauseKey()
    {
        close();
    }
}
