/*
 * Shows a tip either as the small MessageTip popup, when the entry's tipsId is 0, or on the
 * Page_Tips page.
 */
using System;
using UnityEngine;

public class CTMessageManager : SingerObject<CTMessageManager>
{
	public CTMessageManager()
	{
	}


	public void Init()
	{
	}

	public void ShowTip(string txt, TableDescription tip, Action callBack = null)
	{
		if (tip.tipsId == 0)
		{
			// tipsBg 1 picks the "Warning" background; any other value picks "Warning_2".
			string smallbg = tip.tipsBg == 1 ? "Warning" : "Warning_2";
			MessageTip.inst.Show(txt, smallbg, callBack);
		}else{
			Page_Tips.inst.SetDataAndShow(txt, callBack);
		}
	}

	public void ShowTip(TableDescription tip, Action callBack = null)
	{
		if (tip.tipsId == 0)
		{
			string smallbg = tip.tipsBg == 1 ? "Warning" : "Warning_2";
			// Only the popup branch translates desc; the page branch gets desc as stored.
			MessageTip.inst.Show(SingerObject<LanguageManager>.inst.GetTxt(tip.desc), smallbg, callBack);
		}else{
			Page_Tips.inst.SetDataAndShow(tip.desc, callBack);
		}
	}
}
