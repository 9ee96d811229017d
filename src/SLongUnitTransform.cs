/*
 * Formats digit-string numbers for display with unit suffixes: none, K, M, B, T, then two-letter
 * codes aa through zz, each step 1000 times the last. ThreeAndDot shows 1 to 3 leading digits, one
 * decimal digit and the unit; Six shows up to six digits with a comma and the unit. init must run
 * before any formatting, because units is built there. GetLog10 approximates the base-10 log of a
 * digit string.
 */
using System.Collections.Generic;
using UnityEngine;

public class SLongUnitTransform : SingerObject<SLongUnitTransform>
{
    public enum TransformType
    {
        ThreeAndDot,
        Six
    }
    /// <summary>
    /// Index i stands for 10 to the power 3i. The 5 named units plus 26×26 codes give 681 entries.
    /// </summary>
    private List<string> units;
    private List<string> baseUnit;
    public TransformType transformType;
    private int unitSpace = 3;
    private string zero = "0";
    private string one = "1";
    private int exactLen = 15;
    private string dot = ".";

    public void init(TransformType _transformType = TransformType.ThreeAndDot)
    {
        transformType = _transformType;
        units = new List<string> {
            string.Empty
            ,"K"
            ,"M"
            ,"B"
            ,"T"
        };
        string tempBase = "abcdefghijklmnopqrstuvwxyz";
        int bUnitMax = tempBase.Length;
        for (int i = 0; i < bUnitMax; i++)
        {
            for (int j = 0; j < bUnitMax; j++)
            {
                units.Add(string.Format("{0}{1}", tempBase[i], tempBase[j]));
            }
        }
    }

    public string Transform(string num)
    {

        if (transformType == TransformType.Six)
        {
            return transformSix(num);
        }
        // typeLen is the power of ten of the leading digit; under 1000 the number is returned as
        // it is. "1234567" has typeLen 6, unit index 2 ("M") and 7%3 = 1 leading digit, giving
        // "1.2M". "123456" has index 1, and 6%3 = 0 becomes 3, giving "123.4K".
        int typeLen = num.Length - 1;
        if (typeLen < 3)
        {
            return num;
        }
        int typeUnitRang = typeLen / unitSpace;
        int typeUnitPreNum;
        // Past the last unit, all extra digits stay in front of the last code.
        if (typeUnitRang >= units.Count)
        {
            typeUnitPreNum = typeLen + 1 - (units.Count - 1) * unitSpace;
            typeUnitRang = units.Count - 1;
        }
        else
        {
            typeUnitPreNum = (typeLen + 1) % unitSpace;
            typeUnitPreNum = typeUnitPreNum == 0 ? unitSpace : typeUnitPreNum;
        }
        return string.Format("{0}.{1}{2}", num.Substring(0, typeUnitPreNum), num.Substring(typeUnitPreNum, 1), units[typeUnitRang]);
    }

    public string GetUnitIntFormat(string unit)
    {
        // Returns the unit's multiplier as "1" followed by three zeros per index, so "M" gives
        // "1000000". "0", an unknown unit and the empty first unit all give "1".
        if(unit == zero)
        {
            return one;
        }
        int index = units.IndexOf(unit);
        if(index == -1)
        {
            return one;
        }
        string result = "1";
        for(int i = 0; i < index; i++)
		{
            result += "000";
		}
        return result;
    }

	public double GetLog10(string num)
	{
		// Puts a decimal point after the first of at most 15 leading digits. log10 of that
		// mantissa plus the digit count minus one gives the result, so "12345" yields
		// log10(1.2345)+4 ≈ 4.09. "0" gives negative infinity.
		int numLen = num.Length - 1;
		float subVal = 0;
		string tmp;
		if (numLen < exactLen)
		{
			tmp = num;
		} else {
			tmp = num.Substring(0, exactLen);
		}
		if (numLen > 0)
		{
			tmp = tmp.Insert(1, dot);
		}
		float.TryParse(tmp, out subVal);
 
		return Mathf.Log10(subVal) + numLen;
	}

    private string transformSix(string num)
    {
        // 4 to 6 digits get a thousands comma. Longer numbers recurse on 4 to 6 leading digits
        // with a unit one step below Transform's. For "1234567": index 1 ("K") and 1+3 = 4 leading
        // digits, so "1234" becomes "1,234" and the result is "1,234K".
        int typeLen = num.Length - 1; 
        if (typeLen < 3)
        {
            return num;
        }
        if (typeLen < 6)
        {
           return string.Format("{0},{1}", num.Substring(0, num.Length - 3), num.Substring(num.Length - 3, 3));
        }
        int typeUnitRang = typeLen / unitSpace-1;
        int typeUnitPreNum;
        if (typeUnitRang >= units.Count)
        {
            typeUnitPreNum = typeLen + 1 - (units.Count - 1) * unitSpace;
            typeUnitRang = units.Count - 1;
        }
        else
        {
            typeUnitPreNum = (typeLen + 1) % unitSpace;
            typeUnitPreNum = typeUnitPreNum == 0 ? unitSpace : typeUnitPreNum;
            typeUnitPreNum += unitSpace;
        }
        return transformSix(num.Substring(0, typeUnitPreNum))+units[typeUnitRang];
    }
}
