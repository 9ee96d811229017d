/*
 * Keeps one BuffCutDown timer per BuffType, all on one GameObject that survives scene loads, and
 * persists their remaining seconds. Init must run first. It builds cds indexed by enum value,
 * sends each timer's end to the end callback, then restores saved times through AddBuff, which
 * also fires the start callback. Every lookup indexes cds by (int)BuffType, so the list order must
 * match the enum. Save writes whole seconds per type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class BuffManager : SingerObject<BuffManager>
{
    private string SAVE_KEY
    {
        get
        {
            return Application.productName + "_buffTimes";
        }
    }

    /// <summary>
    /// Cap in seconds for any buff's remaining time; Init replaces it only when buffMaxCD is
    /// positive.
    /// </summary>
    public float MaxCD = 9000f;
    bool isInit;
	public enum BuffType
    {
        None,
        Double,
        Five,
        AtkSpeed,
        Three,


        AtkSpeedEnterClick,
        AtkSpeedClick,

        Max
    }

    public BuffType buffType;
    public List<BuffCutDown> cds;

    System.Action<BuffCutDown> startEvent;
	public void Init(Action<BuffCutDown> _startEvent, Action<BuffCutDown> _endEvent,int buffMaxCD = -1,CKGame _game = null)
    {
        // Later calls are ignored, so the callbacks and MaxCD from the first call stay in force.
        if (isInit) return;
        startEvent = _startEvent;
		if (buffMaxCD> 0)
		{
			MaxCD = buffMaxCD;
		}

        isInit = true;
        cds = new List<BuffCutDown>();
        int count = (int)BuffType.Max;
		Dictionary<int, long> datas = UtilsTableData.GetIntLongDatasFromCache(SAVE_KEY);
		GameObject go = new GameObject("BuffManager");
		GameObject.DontDestroyOnLoad(go);
        // A timer is created for every value below Max, None included, so cds[i] belongs to
        // (BuffType)i.
        for (int i = 0; i < count; i++)
        {
			BuffCutDown cd = go.AddComponent<BuffCutDown>();
			cd.game = _game;
            cd.buffType = (BuffType)i;
			cds.Add(cd);

			cd.OnTimeEnd = delegate (CutDown _cd)
			{
				UtilsEvent.Excute(_endEvent, _cd as BuffCutDown);
			};
        }
        for (int i = 0; i < count; i++)
        {
            // Zero or missing saved entries are skipped; others are cast to int before AddBuff.
            if (datas.ContainsKey(i))
            {
				if (datas[i]>0)
				{
					AddBuff((BuffType)i, (int)datas[i]);
				}
			}
        }
    }

	public bool HasBuff(BuffType _buffType)
    {
        // Any positive remainder counts, even one under a second that GetBuffTime would truncate
        // to 0.
        return GetBuffTimeF(_buffType) > 0;
    }

    public int GetBuffTime(BuffType _buffType)
    {
		BuffCutDown cd = cds[(int)_buffType];
        return (int)cd.downCd;
    }

    public float GetBuffTimeF(BuffType _buffType)
    {
        BuffCutDown cd = cds[(int)_buffType];
		return cd.downCd;
	}

    public void AddBuff(BuffType _buffType, int value)
    {
        BuffCutDown cd = cds[(int) _buffType];
        cd.AddCD(value);
        UtilsEvent.Excute(startEvent, cd);
    }

	public void ResetBuff(BuffType _buffType, float value)
	{
		BuffCutDown cd = cds[(int)_buffType];
		cd.ResetCD(value);
		UtilsEvent.Excute(startEvent, cd);
	}

	bool IsUnSaveBuff(int bt)
	{
		BuffType type = (BuffType)bt;
		return type == BuffType.AtkSpeedClick || type == BuffType.AtkSpeedEnterClick;
	}

    public void Save()
    {
        if (!isInit)
        {
            return;
        }
        int count = (int)BuffType.Max;
		Dictionary<int, long> saveDatas = new Dictionary<int, long>();
        for (int i = 0; i < count; i++)
        {
			// The two click attack speed buffs are stored as 0, so Init skips them on the next
			// load.
			if (!IsUnSaveBuff(i))
			{
				saveDatas[i] = (long)cds[i].downCd;
			}
			else
			{
				saveDatas[i] = 0;
			}
        }
		UtilsTableData.SaveDatas(SAVE_KEY, saveDatas);
    }
}
