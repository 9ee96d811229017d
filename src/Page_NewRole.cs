/*
 * Popup that presents a newly reached role level together with up to two unlocked features.
 * SetDataAndShow stores the level and icon list before Show. DoShow gives both role sprites the
 * previous level's art and opens the window through UIUtils.OpenWindows with InitFirst as the
 * callback. InitFirst plays the two position tweens, and when Role1's tween finishes, InitNext
 * reveals the new role, its stat bars and its unlock icons. Closing requires canClose and a false
 * isClose. canClose comes from the role scale tween finishing or two seconds in Update, and
 * isClose makes the close run once. Every close dispatches the unlock events first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Page_NewRole : Page_NewRoleAutoProduce
{
    #region 单例

    private static Page_NewRole _inst;
    /// <summary>
    /// Local x positions for the two-icon layout; oneIcon centres a single icon, and both layouts
    /// use y = iconY.
    /// </summary>
    private int[] twoIcon = { -105, 105 };
    private int oneIcon = 0;
    private int iconY = -350;
    /// <summary>
    /// Event names this page dispatches through EventDispatcher: unlock animations on close, and
    /// the level and icon list on hide.
    /// </summary>
    public const string OnShowUnlockFunc = "OnShowUnlockFunc";
    public const string OnClosePage_NewRole = "OnClosePage_NewRole";
    private int _level = 1;
    private List<IconDto> _iconList;
    private bool isClose;
    private bool canClose;
    /// <summary>
    /// Seconds accumulated in Update since DoShow; it reaches past 2 and then enables closing.
    /// </summary>
    private float cd;
    private static string UIPath
    {
        get
        {
            return "Page_NewRole";
        }
    }

    public static Page_NewRole inst
    {
        get
        {
            if (_inst == null)
            {
                var go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath);
                _inst = go.AddComponent<Page_NewRole>();
            }
            return _inst;
        }
    }
    #endregion
    protected override void DoInit()
    {
        base.DoInit();

        // The background is only hooked up as a close target when UIUtils.CanClose is true at init
        // time.
        if (UIUtils.CanClose)
        {
            Shadow.OnClick = (GameObject go) =>
            {
                if (canClose && !isClose)
                {
                    ExcuteUnlockAction();
                    isClose = true;
                    UIUtils.CloseWindows(Ts, this, Shadow2, null);
                }

            };
        }

        Close.OnClick = (GameObject go) =>
        {
            if (canClose && !isClose)
            {
                ExcuteUnlockAction();
                isClose = true;
                // Only the Close button passes a cleanup callback. Shadow and the pause key pass
                // null and leave the roles and effects as they are.
                UIUtils.CloseWindows(Ts, this, Shadow2, () =>
                {
                    RoleGO.SetActive(false);
                    // Role1 and Role2 go back to fixed positions, (-206, 80) and (248, 80), ready
                    // for the next show's position tweens.
                    Role1.transform.localPosition = new Vector3(-206, 80, 0);
                    Role2.transform.localPosition = new Vector3(248, 80, 0);
                    EFF1.Hide();
                    EFF2.Hide();
                    EFF3.Hide();
                    Role1.gameObject.GetComponent<UIeff>().Hide();
                    Role2.gameObject.GetComponent<UIeff>().Hide();
                });
            }

        };
        // Only Role1's tween is hooked, so InitNext runs once per show even though both tweens
        // play together.
        UtilsNGUI.SetTweenFinishEvent(Role1.transform.GetComponent<TweenPosition>(), InitNext);
        UtilsNGUI.SetTweenFinishEvent(Role.gameObject.GetComponent<TweenScale>(), () => { canClose = true; });
    }

    /// <summary>
    /// Only Rank and LuckSpin entries produce an event, carrying the unlock id and the world
    /// position of their icon slot. Index 0 uses Icon1 and every other index uses Icon2. Null
    /// entries are skipped.
    /// </summary>
    private void ExcuteUnlockAction()
    {
        UtilsCollections.ListDoSomething(_iconList, (icon, ind) =>
        {
            if (icon != null)
            {
                if (icon.UnlockId == (int)LevelUnlockMananger.UnlockFunction.Rank || icon.UnlockId == (int)LevelUnlockMananger.UnlockFunction.LuckSpin)
                {
                    Vector3 pos;
                    if (ind == 0)
                    {
                        pos = Icon1.transform.position;
                    }
                    else
                    {
                        pos = Icon2.transform.position;
                    }
                    SingerObject<EventDispatcher>.inst.DispatchEvent(OnShowUnlockFunc, icon.UnlockId, pos);
                }
            }
        });
    }

    protected override void DoShow()
    {
        SetText(Title.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Title.key));
        canClose = false;
        isClose = false;
        RoleGO.SetActive(false);
        Role1.gameObject.SetActive(true);
        Role2.gameObject.SetActive(true);
        Role1.gameObject.GetComponent<UIeff>().Init();
        Role2.gameObject.GetComponent<UIeff>().Init();
        EFF3.Init();
        // Before the reveal the sprites show the previous level. For _level 3 the name is
        // "role_2", and InitNext then shows "role_3".
        SetSprite(Role1, "role_" + (_level - 1));
        SetSprite(Role2, "role_" + (_level - 1));
        UIUtils.OpenWindows(Ts, this, Shadow2, InitFirst, true);
        cd = 0;
    }

    private void Update()
    {
        // Once cd passes 2 seconds, canClose is set even if the scale tween has not finished. The
        // timer then restarts from 0.
        cd += Time.deltaTime;
        if (cd > 2)
        {
            canClose = true;
            cd = 0;
        }
    }

    public void InitFirst()
    {
        UtilsNGUI.PlayTweens(new List<UITweener> { Role1.transform.GetComponent<TweenPosition>(), Role2.transform.GetComponent<TweenPosition>() });
    }

    public void InitNext()
    {
        Sound.Play();
        Role1.gameObject.SetActive(false);
        Role2.gameObject.SetActive(false);
        UtilsNGUI.DisabledTweens(new List<UITweener> { Role1.transform.GetComponent<TweenPosition>(), Role2.transform.GetComponent<TweenPosition>() });
        UtilsNGUI.PlayTween(Role.gameObject.GetComponent<TweenScale>());
        EFF1.Init();
        EFF2.Init();
        RoleGO.SetActive(true);
        SetSprite(Role, "role_" + _level);
        SetText(Level, _level);
        // Stats come from the thingData entry at index _level, and atkRate and atkSpeedRate are
        // used directly as fill amounts.
        Atk.fillAmount = SingerObject<CombineThingDataManager>.inst.thingData[_level].atkRate;
        Speed.fillAmount = SingerObject<CombineThingDataManager>.inst.thingData[_level].atkSpeedRate;
        SetText(ATKLan.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(ATKLan.key));
        SetText(SPEEDLan.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(SPEEDLan.key));
        // A null or empty list shows the localized Nolock text. One entry is centred on Icon1. Two
        // or more entries show only the first two.
        if (_iconList != null && _iconList.Count > 0)
        {
            Unlock.SetActive(true);
            Nolock.SetActive(false);
            if (_iconList.Count > 1)
            {
                Icon1.SetActive(true);
                Icon2.SetActive(true);
                ShowData(_iconList[0], Icon1);
                ShowData(_iconList[1], Icon2);
                Icon1.transform.localPosition = new Vector3(twoIcon[0], iconY, 0);
                Icon2.transform.localPosition = new Vector3(twoIcon[1], iconY, 0);
                UtilsNGUI.PlayTween(Icon1.gameObject.GetComponent<TweenScale>());
                UtilsNGUI.PlayTween(Icon2.gameObject.GetComponent<TweenScale>());
            }
            else
            {
                Icon1.SetActive(true);
                Icon2.SetActive(false);
                ShowData(_iconList[0], Icon1);
                Icon1.transform.localPosition = new Vector3(oneIcon, iconY, 0);
                UtilsNGUI.PlayTween(Icon1.gameObject.GetComponent<TweenScale>());
            }
        }
        else
        {
            Unlock.SetActive(false);
            Nolock.SetActive(true);
            SetText(NolockLan.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(NolockLan.key));
        }
    }

    protected override void DoHide()
    {
        // Fires on every hide, carrying the level and the icon list passed to SetDataAndShow.
        SingerObject<EventDispatcher>.inst.DispatchEvent(OnClosePage_NewRole, _level, _iconList);
    }

    public override void DoPauseKey()
    {
        // The back/pause key does nothing while CTProjectEntry reports a guide in progress.
        if (CTProjectEntry.inst.IsGuiding) return;
        if (canClose && !isClose)
        {
            ExcuteUnlockAction();
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2, null);
        }
    }

    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);

    }
    /// <summary>
    /// The data is assigned before Show so that DoShow and InitNext read the new level and list.
    /// </summary>
    public void SetDataAndShow(List<IconDto> list, int level)
    {
        this._iconList = list;
        this._level = level;
        this.Show();
    }
    /// <summary>
    /// The icon sprite name is the dto Id as a string. A Level above 0 shows "+Level" (Level 2
    /// gives "+2"), and 0 or less shows the localized NoLevel label.
    /// </summary>
    void ShowData(IconDto dto, GameObject go)
    {
        SetSprite(go.transform.Find("Type").GetComponent<UISprite>(), dto.Id.ToString());
        go.transform.Find("Type").GetComponent<UISprite>().MakePixelPerfect();

        SetText(go.transform.Find("Desc/Label").GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(dto.Title));
        if (dto.Level > 0)
        {
            go.transform.Find("Level").gameObject.SetActive(true);
            go.transform.Find("NoLevel").gameObject.SetActive(false);
            SetText(go.transform.Find("Level/Label").gameObject.GetComponent<UILabel>(), "+" + dto.Level);
        }
        else
        {
            go.transform.Find("Level").gameObject.SetActive(false);
            go.transform.Find("NoLevel").gameObject.SetActive(true);
            SetText(go.transform.Find("NoLevel/Label").GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(go.transform.Find("NoLevel/Label").GetComponent<LanguageComponent>().key));
        }
    }
}
