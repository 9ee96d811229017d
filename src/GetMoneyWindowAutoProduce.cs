/*
 * Binds the reward window's effect lifetime, money-move manager and the coin and diamond pulse
 * effects from fixed child paths. GetMoneyWindow hooks their end events after this runs.
 */
using UnityEngine;

public class GetMoneyWindowAutoProduce : Window
{
    public EffectLife life;
    public MoneyMoveManager manager;
    public MoneyMoveScaleEffect tw_coin;
    public MoneyMoveScaleEffect tw_diamond;

    protected override void DoInit()
    {
        life = transform.Find("life").GetComponent<EffectLife>();
        manager = transform.Find("manager").GetComponent<MoneyMoveManager>();
        tw_coin = transform.Find("top/tw_coin").GetComponent<MoneyMoveScaleEffect>();
        tw_diamond = transform.Find("top/tw_diamond").GetComponent<MoneyMoveScaleEffect>();
    }
}
