/*
 * Sets the TrueType font of every UILabel under a GameObject to the font for the current language,
 * handling each GameObject once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FontManager : SingerObject<FontManager>
{
	/// <summary>
	/// Indexed by (int)languageType, so the seven entries (indexes 0 to 6) must follow
	/// LanguageManager's language order.
	/// </summary>
	public string[] fonts = new string[]
		{
        "FUTURAXK","fzzyjw","fzzyjw","FUTURAXK","FUTURAXK","SourceHanSansCN-Heavy","SourceHanSansCN-Heavy"
		};

    public List<GameObject> changeds;

    bool isInit;

    void Init()
    {
        if (isInit) return;
        isInit = true;
        changeds = new List<GameObject>();
    }

    public void ChangeAllLabel(GameObject go, List<UILabel> UnChangeLabs = null)
    {
        Init();
        // Only the first call for a GameObject changes anything; later calls return at once.
        if (changeds.Contains(go))
        {
            return;
        }
        changeds.Add(go);
        // Passing true includes labels on inactive children.
        var labels = go.GetComponentsInChildren<UILabel>(true);
		if (UnChangeLabs == null)
		{
			UtilsCollections.ListDoSomething(labels, delegate (UILabel lab, int ind)
			{
				lab.trueTypeFont = SingerObject<AssetsManager>.inst.Load<Font>(fonts[(int)SingerObject<LanguageManager>.inst.languageType], false);
			});
		}
		else
		{
			UtilsCollections.ListDoSomething(labels, delegate (UILabel lab, int ind)
			{
				// Labels listed in UnChangeLabs keep their current font.
				if (!UnChangeLabs.Contains(lab))
				{
					lab.trueTypeFont = SingerObject<AssetsManager>.inst.Load<Font>(fonts[(int)SingerObject<LanguageManager>.inst.languageType], false);
				}
			});
		}
	}

	void Update()
	{
	}
}
