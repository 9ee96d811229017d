/*
 * Reward popup with two modes: type 1 shows a luck-spin item award and, once closed, can pass a
 * money amount on to GetMoneyWindow; type 2 shows a role level with attack and speed bars. Callers
 * pick the mode with a SetDataAndShow overload, which stores the fields and then calls Show;
 * DoShow reads those fields to fill the view. The shadow, confirm and close buttons and the pause
 * key all close the popup with the same follow-up callback.
 */
using UnityEngine;

public class Page_Award : Page_AwardAutoProduce
{
    //静态变量
    static Page_Award _inst;

    //内部变量
    int id;
    /// <summary>
    /// Mode selector: 1 is the item award, 2 the role level; any other value leaves both award
    /// panels as they were in DoShow.
    /// </summary>
    int type;
    string desc;
    int level;
    /// <summary>
    /// Set true when a close starts and reset in DoShow; DoPauseKey checks it so repeated key
    /// presses during one close are ignored.
    /// </summary>
    bool isClose = false;
    /// <summary>
    /// Amount text handed to GetMoneyWindow after closing; an empty string means no money window.
    /// ismoney picks Money1 when true, Diamond when false.
    /// </summary>
    string money;
    bool ismoney;
    //属性

    static string UIPath
    {
        get { return "Page_Award"; }
    }

    public static Page_Award inst
    {
        get
        {
            if (_inst == null)
            {
                // First access loads the UIPath object through AssetsManager and attaches
                // Page_Award to it; later accesses return that same component.
                GameObject obj = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath);
                _inst = obj.AddComponent<Page_Award>();
            }

            return _inst;
        }
    }

    //功能
    protected override void DoInit()
    {
        // Must run first: the base DoInit looks up Shadow, Confirm, Close and the other child
        // controls that the handlers below are assigned to.
        base.DoInit();
        // The shadow tap is wired only if UIUtils.CanClose is true at the moment DoInit runs.
        if (UIUtils.CanClose)
        {
            Shadow.OnClick = (go) =>
            {
                isClose = true;
                UIUtils.CloseWindows(Ts, this, Shadow2, () =>
                {
                    // Runs as the CloseWindows callback and reads type and money at that time, so
                    // the values from the latest SetDataAndShow call decide whether GetMoneyWindow
                    // opens.
                    if (type == 1)
                    {
                        if (!string.IsNullOrEmpty(money))
                        {
                            GetMoneyWindow.inst.SetDataAndShow(money, ismoney ? SLongMoneyManager.MoneyType.Money1 : SLongMoneyManager.MoneyType.Diamond);
                        }
                    }
                });
            };
        }

        Confirm.OnClick = (fo) =>
        {
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2, () =>
            {
                if (type == 1)
                {
                    if (!string.IsNullOrEmpty(money))
                    {
                        GetMoneyWindow.inst.SetDataAndShow(money, ismoney ? SLongMoneyManager.MoneyType.Money1 : SLongMoneyManager.MoneyType.Diamond);
                    }
                }
            });
        };

        Close.OnClick = (fo) =>
        {
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2, () =>
            {
                if (type == 1)
                {
                    if (!string.IsNullOrEmpty(money))
                    {
                        GetMoneyWindow.inst.SetDataAndShow(money, ismoney ? SLongMoneyManager.MoneyType.Money1 : SLongMoneyManager.MoneyType.Diamond);
                    }
                }
            });
        };
    }

    protected override void DoShow()
    {
        // Reset so this showing can be closed again, including through the pause key.
        isClose = false;
        Sound.Play();
        UIUtils.OpenWindows(Ts, this, Shadow2);
        //初始化子UI
        SetText(Title.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Title.key));
        SetText(OK.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(OK.key));

        if (type == 1)
        {
            Award1.gameObject.SetActive(true);
            Award2.gameObject.SetActive(false);
            // The icon sprite is named by the id digits, e.g. id 7 selects sprite "7".
            SetSprite(AwardIcon, id.ToString());
            SetText(AwardLabel, SingerObject<LanguageManager>.inst.GetTxt(desc));
            // id is a 1-based position in TableLuckSpinList: id 3 reads list[2]. The level label
            // is shown only when that row's award_id equals box_award_id of the first
            // GameSettingList row.
            if (TableLuckSpinList.inst.list[id - 1].award_id == GameSettingList.inst.list[0].box_award_id)
            {
                AwardLevel.gameObject.SetActive(true);
                // Level text is GetProduceLvl for the current map + box_IncLv from the first
                // GameSettingList row.
                SetText(AwardLevel, SingerObject<SceneThingManager>.inst.GetProduceLvl(SingerObject<GameSceneManager>.inst.curMap) + GameSettingList.inst.list[0].box_IncLv);
            }
            else
            {
                AwardLevel.gameObject.SetActive(false);
            }
        }
        else if (type == 2)
        {
            Award1.gameObject.SetActive(false);
            Award2.gameObject.SetActive(true);
            SetText(Level, level);
            // Sprite and bars are keyed by level: level 5 selects "role_5" and thingData[5]
            // supplies the attack and speed fill amounts.
            SetSprite(Role, "role_" + level);
            Atk.fillAmount = (SingerObject<CombineThingDataManager>.inst.thingData[level].atkRate);
            Speed.fillAmount = (SingerObject<CombineThingDataManager>.inst.thingData[level].atkSpeedRate);

            SetText(ATKLan.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(ATKLan.key));
            SetText(SPEEDLan.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(SPEEDLan.key));
        }
    }

    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }

    public void SetDataAndShow(int _id, string _desc, string _money = "", bool _ismoney = true)
    {
        // type is set before Show so DoShow takes the item branch; with the default empty _money
        // nothing opens after closing.
        type = 1;
        id = _id;
        desc = _desc;
        ismoney = _ismoney;
        money = _money;
        Show();
    }

    public void SetDataAndShow(int _level)
    {
        // money and desc keep their earlier values, but the close callback ignores them because
        // type is 2.
        type = 2;
        level = _level;
        Show();
    }

    public override void DoPauseKey()
    {
        // Closes at most once per showing; isClose stays true until the next DoShow.
        if (!isClose)
        {
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2, () =>
            {
                if (type == 1)
                {
                    if (!string.IsNullOrEmpty(money))
                    {
                        GetMoneyWindow.inst.SetDataAndShow(money, ismoney ? SLongMoneyManager.MoneyType.Money1 : SLongMoneyManager.MoneyType.Diamond);
                    }
                }
            });
        }
    }
}
