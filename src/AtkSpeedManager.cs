using System;

/// <summary>
/// Attack speed factor of the battle: the map's base speed times the rate of the speed buff in
/// force, so at 2 the attack cooldowns run down twice as fast.
/// </summary>
public class AtkSpeedManager : SingerObject<AtkSpeedManager>
{
	public Func<int, float> GetBaseAtkSpeed;

	public float baseSpeed = 1f;

	public float curSpeed = 1f;

	private float curRate = 1f;

	/// <summary>
	/// Takes the base speed of the entered map; the buff rate in force is kept.
	/// </summary>
	public void Init(int bmt)
	{
		if (GetBaseAtkSpeed != null)
		{
			baseSpeed = GetBaseAtkSpeed(bmt);
		}
		curSpeed = baseSpeed * curRate;
	}

	/// <summary>
	/// A speed buff started or ended; rate 1 means no buff.
	/// </summary>
	public void OnAtkSpeedChange(float rate)
	{
		curRate = rate;
		curSpeed = baseSpeed * curRate;
	}
}
