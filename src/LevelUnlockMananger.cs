/*
 * Holds the level at which each function unlocks, loaded from TableLevelUnlockList with the row id
 * cast to UnlockFunction.
 */
using System.Collections.Generic;

public class LevelUnlockMananger : SingerObject<LevelUnlockMananger>
{
	Dictionary<UnlockFunction, int> dic;
	public enum UnlockFunction
	{
		None,
		InsertAds,
		UFO,
		Rank,
		Achievement,
		LuckSpin,
		TimeTool,
		RareBox,
		Spree,
		VIPAutoShow,
		ShopUpgradeAds,
		ShopBuyAds,
		Max
	}
	public LevelUnlockMananger()
	{
	}

	public void Init()
	{
		dic = new Dictionary<UnlockFunction, int>();
        List<TableLevelUnlock> ts = TableLevelUnlockList.inst.list;

		UtilsCollections.ListDoSomething(ts,delegate (TableLevelUnlock func,int ind) {
			dic[(UnlockFunction)func.id] = func.value;
		});
	}

	public bool IsUnlock(UnlockFunction func,int lvl)
	{
		// Before Init, or for a function with no row, everything counts as unlocked.
		if (dic == null || !dic.ContainsKey(func))
		{
			return true;
		}
		// A stored value of 5 unlocks at level 5 and above.
		return dic[func] <= lvl;
	}

	public List<UnlockFunction> UnlockNewFunction(int lvl)
	{
		// Returns null, not an empty list, when nothing unlocks at exactly lvl.
		List<UnlockFunction> res = null;
		UtilsCollections.DicDoSomething(dic,delegate (UnlockFunction k, int v ) {
			if (v == lvl)
			{
				if (res == null)
				{
					res = new List<UnlockFunction>();
				}
				res.Add(k);
			}
			
			});

		return res;
	}

	public bool CanShowFunction(UnlockFunction fun)
	{
		// Among the named values only Rank, Achievement, LuckSpin and TimeTool return true.
		if (fun == UnlockFunction.UFO || fun == UnlockFunction.Max || fun == UnlockFunction.None || fun == UnlockFunction.InsertAds ||
			fun == UnlockFunction.RareBox || fun == UnlockFunction.Spree || fun == UnlockFunction.VIPAutoShow || fun == UnlockFunction.ShopBuyAds || fun == UnlockFunction.ShopUpgradeAds)
		{
			return false;
		}
		return true;
	}
}
