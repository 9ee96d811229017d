/*
 * Countdown bar for a single buff type whose remaining seconds can be extended or replaced, always
 * capped at BuffManager's MaxCD.
 */
using UnityEngine;

public class BuffCutDown : CutDownBar
{
	public BuffManager.BuffType buffType;

	/// <summary>
	/// 增加时间
	/// </summary>
	/// <param name="_times">增加的秒数</param>
	public void AddCD(float _times)
	{
		// A negative remainder counts as zero before adding, so -2 plus 60 gives 60 rather than
		// 58.
		if (this.curSecond < 0)
		{
			this.curSecond = 0;
		}
		this.curSecond += _times;
		this.curSecond = Mathf.Min(SingerObject<BuffManager>.inst.MaxCD, this.curSecond);

		// The countdown is restarted only when stopped; otherwise only curSecond changes.
		if (this.isStop)
		{
			this.StartCutDown(this.curSecond, false);
		}
	}
	/// <summary>
	/// 重新计算时间
	/// </summary>
	/// <param name="_times">新的秒数</param>
	public void ResetCD(float _times)
	{
		this.curSecond = _times;
		this.curSecond = Mathf.Min(SingerObject<BuffManager>.inst.MaxCD, this.curSecond);
		this.StartCutDown(this.curSecond, false);
	}

	public float downCd
    {
        get
        {
            return this.curSecond;
        }
    }

}
