/*
 * Static holder for the per-kind per-second income map, set by OffLineCheckComponent and read by
 * OffLineMoneyManager. Set replaces null with an empty map, but before the first Set, GetMoneyUnit
 * returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class OffLineUnitCalculate
{
    private static Dictionary<int, string> moneyUnit;
    public static Dictionary<int, string> GetMoneyUnit()
    {
        return moneyUnit;
    }
    public static void Set(Dictionary<int, string> _moneyUnit)
    {
        if(_moneyUnit==null)
        {
            moneyUnit = new Dictionary<int, string>();
        }
        else
        {
            moneyUnit = _moneyUnit;
        }
    }
}
