using System;

/// <summary>
/// The framework's money hook: AddMoney hands a reward (or, negative, a cost) of a money type to
/// OnMoneyChange, which the game sets to apply it.
/// </summary>
public class MoneyManager : SingerObject<MoneyManager>
{
    /// <summary>
    /// The same values as SLongMoneyManager.MoneyType.
    /// </summary>
    public enum MoneyType
    {
        Money1 = 0,
        Diamond = 1,
        Sp = 2,
    }

    public Action<MoneyType, long> OnMoneyChange;

    public void AddMoney(long count, MoneyType type)
    {
        UtilsEvent.Excute(OnMoneyChange, type, count);
    }
}
