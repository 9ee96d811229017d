/*
 * Defines the earnings kinds, with Max used as the loop bound elsewhere. Unlock checks go to an
 * injected delegate, and every kind maps to Money1.
 */
using UnityEngine;
using System;

public class EarningsKindManager : SingerObject<EarningsKindManager>
{
    public enum EarningsKindType
    {
        Kind1,
        Max
    }

    public Func<EarningsKindType, bool> IsUnlockFunction;
    public bool isUnlock(EarningsKindType ekT)
    {
        if (IsUnlockFunction != null)
        {
            // With no delegate assigned every kind reads as locked, so OffLineMoneyManager gives
            // it zero offline seconds.
            return IsUnlockFunction(ekT);
        }
        return false;
    }

    public  SLongMoneyManager.MoneyType GetKindMoneyType(EarningsKindType ekt)
    {
        return SLongMoneyManager.MoneyType.Money1;
    }
}
