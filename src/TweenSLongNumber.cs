/*
 * NGUI tweener that counts a label between two large numbers held as strings, formatting each
 * value through SLongUnitTransform. PlayTween starts from the current number and stores the
 * difference as step. Each update sets number to from plus or minus step times the tween factor.
 * With isEngineSave off, the step is recomputed every update from the from and to fields; with it
 * on, only PlayTween computes it.
 */
using UnityEngine;

public class TweenSLongNumber : UITweener
{
    [Header("节能模式,则只能使用PlayTween播放")]
    public bool isEngineSave = false;
    public UILabel lab;

    public string from = "0";
    public string to = "0";

    string _value = "0";

    public string number
    {
        get
        {
            if (!mCached)
            {
                Cache();
            }
            return _value;
        }
        set
        {
            if (!mCached)
            {
                Cache();
            }
            _value = value;
            if (lab != null)
            {
                lab.text = SingerObject<SLongUnitTransform>.inst.Transform(_value);
            }
        }
    }

    bool mCached;

    /// <summary>
    /// Set by CalculateStep from comparing to with from, and it decides whether updates add to or
    /// subtract from from.
    /// </summary>
    int isBegineMore; //0:=   1:>  -1:<

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (!isEngineSave)
        {
            CalculateStep();
        }
        // Until a step has been computed nothing changes. When from equals to, neither branch runs
        // and the number stays put.
        if (step != null)
        {
            // Example: from 100 and to 400 give a step of 300, so at factor 0.5 the number becomes
            // 250.
            temp = SLongNumberCalculator.multiply(step, factor);
            if (isBegineMore > 0)
            {
                number = SLongNumberCalculator.add(from, temp);
            }
            else if (isBegineMore < 0)
            {
                number = SLongNumberCalculator.sub(from, temp);
            }
        }
    }
    /// <summary>
    /// Cache the values.
    /// </summary>
    void Cache()
    {
        mCached = true;
        lab = GetComponent<UILabel>();
    }

    public void PlayTween(string _to)
    {
        from = number;
        to = _to;
        CalculateStep();
        UtilsNGUI.PlayTween(this);
    }

    void CalculateStep()
    {
        isBegineMore = SLongNumberCalculator.num1BiggerThanNum2(to, from);
        if (isBegineMore > 0)
        {
            step = SLongNumberCalculator.sub(to, from);
        }
        else
        {
            step = SLongNumberCalculator.sub(from, to);
        }

    }

    string step;
    string temp;
}
