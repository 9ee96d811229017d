/*
 * Does arithmetic on non-negative integers written as decimal digit strings, so values can exceed
 * the range of long. add and multiply reverse the digits so index 0 is the ones place, work place
 * by place with the carry written into the next slot, trim high zeros, and reverse back. sub works
 * in normal digit order with a borrow and may return a leading minus. Comparison uses length
 * first, so inputs must have no leading zeros or sign.
 */
using UnityEngine;
using System;

class SLongNumberCalculator
{
    private static string zero = "0";

    /// <summary>
    /// Returns 1, 0 or -1.
    /// </summary>
    public static int num1BiggerThanNum2(string num1, string num2)
    {
        return num1BiggerThanNum2(num1.ToCharArray(), num2.ToCharArray());
    }

    public static string add(string param1, string param2)
    {
        char[] ch1 = param1.ToCharArray();
        char[] ch2 = param2.ToCharArray();
        Array.Reverse(ch1);
        Array.Reverse(ch2);
        char[] chs = adds(ch1, ch2);
        Array.Reverse(chs);
        return new string(chs);
    }
    public static string sub(string num1, string num2)
    {
        return sub(num1.ToCharArray(), num2.ToCharArray());
    }
    public static string multiply(string param1, int param2)
    {
        return multiply(param1, param2 + "");
    }
    /// <summary>
    /// 这个比较特殊（。。。不是最好的解法，但是只有一种，作者就放弃了。。。反正自己别玩就知道了
    /// 最大的错误：大数*float的话 参考这个错误吧   先乘一个10 的 x次方；；；多次相乘。。会精度丢失
    /// </summary>
    /// <param name="param1"></param>
    /// <param name="param2"></param>
    /// <returns></returns>
    public static string multiply(string param1, float param2)
    {
        if (param1 == null || param1 == zero)
        {
            return zero;
        }
        int exactLen = 2;
        // Scales the float to a whole number of hundredths, multiplies, and drops the last two
        // digits, truncating any fraction. For example, "12345" × 1.5 uses "150", gives "1851750",
        // and returns "18517".
        string sRes = multiply(param1, ((double)(param2 * Mathf.Pow(10, exactLen))).ToString("0"));
        if (sRes == zero)
        {
            return sRes;
        }
        // A result of at most two digits is below 1 once scaled back, so the answer is zero.
        if (sRes.Length <= exactLen)
        {
            return zero;
        }
        sRes = sRes.Substring(0, sRes.Length - exactLen);
        return sRes;
    }

    public static string multiply(string param1, long param2)
    {
        return multiply(param1, param2+"");
    }

    public static string multiply(string param1, string param2)
    {
        // Long multiplication. Each digit of param2, from the ones place up, multiplies all of
        // param1; the product is shifted i places by addZeros and added into ret. For "12" × "34":
        // 12×4 = 48, plus 12×3 shifted to 360, gives 408.
        char[] ch1 = param1.ToCharArray();
        char[] ch2 = param2.ToCharArray();
        char[] ret = initArray(1);
        Array.Reverse(ch1);
        Array.Reverse(ch2);
        for (int i = 0; i < ch2.Length; i++)
        {
            // Every character must be a digit, since a sign or decimal point makes int.Parse
            // throw.
            int n = int.Parse(ch2[i].ToString());
            char[] tempChs = addZeros(multiplies(n, ch1), i);
            ret = adds(tempChs, ret);
        }
        Array.Reverse(ret);
        return new string(ret);
    }

    private static char[] adds(char[] ch1, char[] ch2)
    {
        // A null operand is logged and the other operand is returned.
        if (ch1 == null && ch2 == null)
        {
            Debug.LogError("xxxxxxxxxx");
            return new char[] { '0' };
        }
        if (ch1 == null)
        {
            Debug.LogError("xxxxxxxxxx2");
            return ch2;
        }
        if (ch2 == null)
        {
            Debug.LogError("xxxxxxxxxx3");
            return ch1;
        }
        // Both arrays are padded with '0' to the longer length, and ret gets one extra slot for a
        // final carry. The carry already in ret[i] joins each sum, which is at most 9+9+1 = 19.
        // For 95+17, reversed "59" and "71": 5+7 = 12 writes "21", then 9+1+1 = 11 gives "211",
        // which reverses to 112.
        int len = ch1.Length > ch2.Length ? ch1.Length : ch2.Length;
        char[] tempCh1 = initArray(ch1, len);
        char[] tempCh2 = initArray(ch2, len);
        char[] ret = initArray(len + 1);
        for (int i = 0; i < len; i++)
        {
            int a = int.Parse(tempCh1[i].ToString());
            int b = int.Parse(tempCh2[i].ToString());
            int last = int.Parse(ret[i].ToString());
            char[] total = (a + b + last).ToString().ToCharArray();
            if (total.Length == 2)
            {
                ret[i] = total[1];
                ret[i + 1] = total[0];
            }
            else
            {
                ret[i] = total[0];
            }
        }
        return delZeros(ret);
    }
    private static char[] multiplies(int n, char[] chs)
    {
        // Multiplies one digit n by a reversed number. n*n2 plus the carry is at most 81+8 = 89,
        // so the carry always fits in the next single slot.
        char[] ret = initArray(chs.Length + 1);
        for (int i = 0; i < chs.Length; i++)
        {
            int n2 = int.Parse(chs[i].ToString());
            int last = int.Parse(ret[i].ToString());
            char[] total = (n * n2 + last).ToString().ToCharArray();
            if (total.Length == 2)
            {
                ret[i] = total[1];
                ret[i + 1] = total[0];
            }
            else
            {
                ret[i] = total[0];
            }
        }
        return delZeros(ret);
    }
    private static char[] initArray(int n)
    {
        char[] ret = new char[n];
        for (int i = 0; i < n; i++)
        {
            ret[i] = '0';
        }
        return ret;
    }
    private static char[] initArray(char[] cha, int n)
    {
        char[] ret = new char[n];
        int i = 0;
        for (; i < n && i < cha.Length; i++)
        {
            ret[i] = cha[i];
        }
        for (; i < n; i++)
        {
            ret[i] = '0';
        }
        return ret;
    }

    /// <summary>
    /// Zeros put at the front of a reversed array are low-order digits, so this multiplies by ten
    /// to the power n.
    /// </summary>
    private static char[] addZeros(char[] ch, int n)
    {
        char[] ret = new char[ch.Length + n];
        int i = 0;
        for (; i < n; i++)
        {
            ret[i] = '0';
        }
        for (; i < ret.Length; i++)
        {
            ret[i] = ch[i - n];
        }
        return ret;
    }
    private static char[] delZeros(char[] ch)
    {
        // Trims '0's from the end of a reversed array, which are the high-order zeros. At least
        // one digit is always kept, so zero stays "0".
        int i = 0;
        for (; i < ch.Length - 1; i++)
        {
            if (ch[ch.Length - 1 - i] != '0')
            {
                break;
            }
        }
        return initArray(ch, ch.Length - i);
    }
    private static string sub(char[] num1, char[] num2)
    {
        string s1 = string.Empty;
        string s2 = string.Empty;
        int n = 0;
        // When num1 is smaller the operands swap and the result starts with '-'. Equal inputs
        // return "0" directly.
        int cmp = num1BiggerThanNum2(num1, num2);
        if (cmp < 0)
        { //if num1<num2, reverse
            char[] tem = num1;
            num1 = num2;
            num2 = tem;
            s2 += '-';
        }
        if (cmp == 0)
            return "0";
        if (num1.Length > num2.Length)
        { //support two numbers has same number!
            num2 = initString(num1, num2);
        }
        if (num1.Length < num2.Length)
        {
            num1 = initString(num1, num2);
        }
        // Subtracts from the rightmost digit with a borrow n and builds s1 in reverse order. For
        // "100" minus "1" padded to "001": 0-1 gives 9 with a borrow, 0-0-1 gives 9 with a borrow,
        // 1-0-1 gives 0, so s1 is "990", which reverses to "099" and then trims to "99".
        for (int i = num1.Length - 1; i >= 0; i--)
        {
            // Subtracting digit characters gives their numeric difference, since '0' to '9' are
            // consecutive codes.
            int t = num1[i] - num2[i] - n;
            n = 0;
            if (t < 0)
            {
                t += 10;
                n = 1;
            }
            s1 += t;
        }


        for (int i = s1.Length - 1; i >= 0; i--)
        {
            s2 += s1[i];
        }
        // Strips leading zeros once digits are reversed, after a minus sign if there is one.
        s2 = s2[0] == '-' ? '-' + removeZero(s2.Substring(1)) : removeZero(s2); //remove zero whit first.
        return s2;
    }

    /// <summary>
    /// Callers pass arrays of different lengths. The shorter one comes back left-padded with zeros
    /// to the longer length.
    /// </summary>
    public static char[] initString(char[] a, char[] b)
    {//initialize a[] or b[]:if they are different length,add '0'
        int length1 = a.Length;
        int length2 = b.Length;
        char[] result = new char[Math.Max(length1, length2)];
        int offset = Math.Abs(length1 - length2);
        for (int i = 0; i < Math.Max(length1, length2); i++)
        {
            if (i < offset)
            {
                result[i] = '0';
            }
            else
            {
                if (length1 > length2)
                {
                    result[i] = b[i - offset];
                }
                if (length1 < length2)
                {
                    result[i] = a[i - offset];
                }
            }
        }
        return result;
    }
    private static int num1BiggerThanNum2(char[] num1, char[] num2)
    {
        if (num1.Length > num2.Length)
        {//简单衡量大小法：一个数大于另一个数
            return 1;
        }
        if (num1.Length < num2.Length)
        {
            return -1;
        }
        if (num1.Length == num2.Length)
        {//简单衡量大小法：如果数长相同， 从最高位起每位都相同，那么这两个数相差无几；反之则需具体比较 
            for (int i = 0; i < num2.Length; i++)
            {
                if (num1[i] > num2[i])
                {
                    return 1;
                }
                if (num1[i] < num2[i])
                {
                    return -1;
                }
            }
        }
        return 0;
    }
    private static string removeZero(string str)
    {
        // An all-zero input would give an empty string, but sub cannot reach this with equal
        // operands, since those return "0" earlier.
        string s = string.Empty;
        bool inDigits = false;
        for (int i = 0; i < str.Length; i++)
        {
            if (str[i] != '0')
            {
                inDigits = true;
            }
            if (inDigits)
            {
                s += str[i];
            }
        }
        return s;
    }
}
