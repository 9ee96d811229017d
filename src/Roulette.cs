/*
 * Lucky-spin wheel. The diamond button, or the ad button once the ad reports back through
 * AdsCallBack, picks a result with RandomAward and sets isOn and isWork. Update then spins the
 * wheel freely for endTimes seconds, and Rotate tweens it onto the chosen sector. When the tween
 * finishes, isWork is cleared and the id goes to Page_Roulette.
 */
using System;
using UnityEngine;

public class Roulette : MonoBehaviour
{
	public static Roulette instance;

	public CKButton _adsBtn;

	public CKButton _diamondBtn;

	public Transform _roulette;

	public bool isOn;

	public bool isWork;

	public int id;

	public float speed;

	public float times;

	/// <summary>
	/// Seconds of free spinning before the landing tween; reset to 2 on every enable.
	/// </summary>
	public float endTimes;

	private int rouletteAds;

	private void Awake()
	{
		instance = this;
		speed = 10f;
	}

	private void OnEnable()
	{
		isOn = false;
		isWork = false;
		times = 0f;
		endTimes = 2f;
	}

	private void Start()
	{
		_adsBtn.OnClick = delegate
		{
			// isWork blocks new spins from the first click until the landing tween finishes.
			if (!isWork)
			{
				if (CTProjectEntry.inst.IsTest)
				{
					id = RandomAward();
					isOn = true;
					isWork = true;
					Page_Roulette.inst.Sound.Play();
				}
				else if (CacheDate.instance.RouletteTimes > 0)
				{
					// Here the ad is only requested and counted under the "rouletteAds"
					// preference; the spin itself starts in AdsCallBack.
					CacheDate.instance.adsType = CacheDate.AdsType.Roulette;
					Ads_Manager.instance.ShowRewardBasedVideo();
					rouletteAds = PlayerPrefs.GetInt("rouletteAds");
					rouletteAds++;
					PlayerPrefs.SetInt("rouletteAds", rouletteAds);
					Sender_Statistics.instance.RecordCustomEvent("rouletteAds", PlayerPrefs.GetInt("rouletteAds"));
				}
			}
		};
		_diamondBtn.OnClick = delegate
		{
			if (!isWork)
			{
				if (CTProjectEntry.inst.IsTest)
				{
					id = RandomAward();
					isOn = true;
					isWork = true;
					Page_Roulette.inst.Sound.Play();
				}
				else if (SingerObject<SLongMoneyManager>.inst.IsEnoughMoney(TableDiamondsExpendList.inst.list[0].diamonds_LuckySpin.ToString(), SLongMoneyManager.MoneyType.Diamond))
				{
					SingerObject<SLongMoneyManager>.inst.UseMoney(TableDiamondsExpendList.inst.list[0].diamonds_LuckySpin.ToString(), SLongMoneyManager.MoneyType.Diamond);
					id = RandomAward();
					isOn = true;
					isWork = true;
					Page_Roulette.inst.Sound.Play();
				}
				else
				{
					Page_Diamonds.inst.Show();
					Debug.LogError("金币不足");
				}
			}
		};
		UtilsNGUI.SetTweenFinishEvent(_roulette.GetComponent<TweenRotation>(), delegate
		{
			isWork = false;
			Page_Roulette.inst.FinishCallBack(id);
		});
	}

	private void Update()
	{
		if (isOn)
		{
			times += Time.deltaTime;
			if (times < endTimes)
			{
				// Turns speed degrees per frame, not per second.
				_roulette.Rotate(-Vector3.forward * speed);
			}
			else
			{
				times = 0f;
				isOn = false;
				Rotate();
			}
		}
	}

	public void Rotate()
	{
		_roulette.GetComponent<TweenRotation>().from = _roulette.rotation.eulerAngles;
		// Each sector spans 60 degrees, and sector id ends at -(id-1)*60. An extra full turn is
		// added when the current angle is within 180 of that sector. For example, id 3 at z 100
		// gives |100-120| = 20, so the target is -480; at z 300 the difference is 180, so the
		// target is -120.
		_roulette.GetComponent<TweenRotation>().to = new Vector3(0f, 0f, (Math.Abs(_roulette.rotation.eulerAngles.z - (id - 1) * 60) < 180f) ? (-((id - 1) * 60 + 360)) : (-((id - 1) * 60)));
		_roulette.GetComponent<TweenRotation>().duration = 3f;
		UtilsNGUI.PlayTween(_roulette.GetComponent<TweenRotation>(), false);
	}

	public int RandomAward()
	{
		// Integer range with exclusive max, so roll is 0 to 100; rates are compared as running
		// thresholds in table order and must rise to 100 or the draw returns 0.
		float roll = UnityEngine.Random.Range(0, 101);
		for (int i = 0; i < TableLuckSpinList.inst.list.Count; i++)
		{
			if (roll <= TableLuckSpinList.inst.list[i].rate)
			{
				return TableLuckSpinList.inst.list[i].id;
			}
		}
		return 0;
	}

	/// <summary>
	/// Called when a rewarded ad finishes: it clears the pending ad type, uses up one spin through
	/// Page_Roulette, then starts the spin the same way the diamond path does.
	/// </summary>
	public void AdsCallBack()
	{
		CacheDate.instance.adsType = CacheDate.AdsType.Null;
		Page_Roulette.inst.ExpendTimes();
		id = RandomAward();
		isOn = true;
		isWork = true;
		Page_Roulette.inst.Sound.Play();
	}
}
