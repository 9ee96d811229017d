/*
 * Plays a reward animation for an amount of currency held as a string and credits it through
 * SLongMoneyManager. The window is a lazily loaded singleton. SetDataAndShow stores the amount and
 * type, then DoShow starts the move effect for that type. The amount is credited on a move event
 * flagged one, when the effect life ends, on hide, or when a new SetDataAndShow arrives. Each of
 * these paths sets money to null after crediting it.
 */
using UnityEngine;

public class GetMoneyWindow : GetMoneyWindowAutoProduce
{
	private static GetMoneyWindow _inst;

    private static string UIPath
    {
        get
        {
            return "GetMoneyWindow";
        }
    }

    public static GetMoneyWindow inst
    {
        get
        {
            if (_inst == null)
            {
                var go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath);
                _inst = go.AddComponent<GetMoneyWindow>();
            }
            return _inst;
        }
    }

    /// <summary>
    /// Set by the move event flagged end. When the coin or diamond pulse finishes afterwards, the
    /// window hides.
    /// </summary>
    private bool needToEnd;
    private string money;
    private SLongMoneyManager.MoneyType mType;

    protected override void DoInit()
    {
        base.DoInit();
        life.OnEnd = () =>
        {
            if (!string.IsNullOrEmpty(money))
            {
                SingerObject<SLongMoneyManager>.inst.AddMoney(money, mType);
                money = null;
            }
            Hide();
        };
        manager.OnMoveEnd = (one, end) =>
        {
            SingerMonoObject<SoundManager>.inst.PlaySe(SoundClassify.SeType.OpenEgg);
            if (one)
            {
                SingerObject<SLongMoneyManager>.inst.AddMoney(money, mType);
                money = null;
            }
            if (end) needToEnd = true;
            // Only the Diamond and Money1 types get a pulse tween. Only those tweens' OnEnd
            // handlers hide the window on needToEnd.
            if (mType == SLongMoneyManager.MoneyType.Diamond) tw_diamond.Play();
            if (mType == SLongMoneyManager.MoneyType.Money1) tw_coin.Play();
        };
        tw_coin.OnEnd = () =>
        {
            if (needToEnd) Hide();
        };
        tw_diamond.OnEnd = () =>
        {
            if (needToEnd) Hide();
        };
    }

    protected override void DoShow()
    {
        UtilsGameObject.SetActive(life, true);
        tw_coin.Reset();
        tw_diamond.Reset();
        manager.Play(mType);
        SingerMonoObject<SoundManager>.inst.PlaySe(SoundClassify.SeType.GetItem);
    }

    public void SetDataAndShow(string _money, SLongMoneyManager.MoneyType _mType = SLongMoneyManager.MoneyType.Money1)
    {
        // A previous amount that has not been credited yet is added before it is replaced, so
        // back-to-back calls keep the first sum.
        if (money != null)
        {
            SingerObject<SLongMoneyManager>.inst.AddMoney(money, mType);
            money = null;
        }
        money = _money;
        mType = _mType;
        needToEnd = false;
        Show();
    }
    protected override void DoHide()
    {
        // Hiding before the animation finishes still credits the pending amount.
        if (money != null)
        {
            SingerObject<SLongMoneyManager>.inst.AddMoney(money, mType);
            money = null;
        }
    }

    public override void DoPauseKey()
    {
    }

    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }
}
