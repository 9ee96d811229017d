/*
 * Approximates num1 / num2 as a float for digit-string numbers. It returns 0 for empty or "0"
 * inputs and 1 whenever num1 has more digits than num2.
 */
using UnityEngine;

public class SLongNumberRate
{
    private static string zero = "0";
    /// <summary>
    /// 两个数相除
    /// </summary>
    /// <param name="num1"></param>
    /// <param name="num2"></param>
    /// <returns></returns>
    public static float GetRate(string num1, string num2)
    {
        if(string.IsNullOrEmpty(num1) || string.IsNullOrEmpty(num2))
        {
            return 0f;
        }
        if(num1==zero || num2==zero)
        {
            return 0f;
        }
        if(num1.Length>num2.Length)
        {
            return 1f;
        }
        float n1 = 0;
        float n2 = 0;
        // Divisors of up to ten digits are parsed and divided directly as floats.
        if(num2.Length<=10)
        {
            float.TryParse(num1, out n1);
            float.TryParse(num2, out n2);
            if(n2==0)
            {
                return 0;
            }
            return n1 / n2;
        }
        else
        {
            // When num2 has three or more extra digits, the true ratio is below 0.01, and 0.01 is
            // returned.
            if(num2.Length-num1.Length>=3)
            {
                return 0.01f;
            }
            // Keeps num1's first 3 digits and drops the same number of low digits from num2, so
            // both shrink by the same power of ten. For "123456789012" over "5000000000000", that
            // gives "123" / "5000" = 0.0246.
            int mulValue = num1.Length - 3;
            num1 = num1.Substring(0,3);
            num2 = num2.Substring(0,num2.Length - mulValue);
            float.TryParse(num1, out n1);
            float.TryParse(num2, out n2);
            if (n2 == 0)
            {
                return 0;
            }
            return n1 / n2;
        }
    }
}
