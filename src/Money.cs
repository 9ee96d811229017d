/*
 * Pairs a money-type number with an amount kept as a string; the int constructor stores the amount
 * as its decimal text.
 */
using UnityEngine;

public struct Money
{
    public int moneyType;
    public string moneyValue;
    public Money(int _mt, string _mv)
    {
        this.moneyType = _mt;
        this.moneyValue = _mv;
    }
    public Money(int _mt, int _mv)
    {
        this.moneyType = _mt;
        this.moneyValue = "" + _mv;
    }
}
