/*
 * Shows a queue of buff pop-ups one after another on a window placed under the UIManager message
 * parent. The first SetDataAndShow starts the sequence. Calls made while it is running only add
 * types that are not already queued. Each time the coin effect's OnEnd fires, toNext moves to the
 * next type. When the queue runs out, the window hides and clears the queue, ready for a new
 * sequence.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffEffectWindow : BuffEffectWindowAutoProduce {
	
	public System.Action OnEnd=null;

	static BuffEffectWindow _inst = null;
	static string UIPath { get { return "BuffEffectWindow"; } }
    public static BuffEffectWindow inst
    {
		get {
            if (_inst == null)
			{
				GameObject containerObject = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
				UtilsGameObject.SetParent (containerObject, SingerObject<UIManager>.inst.messageParent, true);
                _inst = containerObject.AddComponent<BuffEffectWindow>();
                // init calls the inherited DoInit to find the child components, then attaches the
                // OnEnd handler. It must run after AddComponent, because the lookups search under
                // this object.
                _inst.init();
            }
            return _inst;
        }
    }

    private void init()
    {
        DoInit();
        eff_buff_jinbi_1.OnEnd = () =>
        {
            toNext();
        };
    }

    int curIndex = 0;
    /// <summary>
    /// A non-empty list means a sequence is in progress, and curIndex is the position currently on
    /// screen.
    /// </summary>
    List<BuffManager.BuffType> curBuffType = new List<BuffManager.BuffType>();

    private void toNext()
    {
        curIndex++;
        if (curIndex >= curBuffType.Count)
        {
            Hide();
        }
        else
        {
            Show(curBuffType[curIndex]);
        }
    }
    public void SetDataAndShow(BuffManager.BuffType buffType)
    {
        // For example, if AtkSpeed is playing and Three then AtkSpeed arrive, only Three is added.
        // After AtkSpeed ends, curIndex becomes 1 and Three is shown. Next, 2 >= 2 triggers Hide.
        if (curBuffType.Count != 0)
        {
            if (!curBuffType.Contains(buffType))
            {
                curBuffType.Add(buffType);
            }
            
            return;
        }
        curBuffType.Add(buffType);
        curIndex = 0;
        Show(buffType);
    }

    private void Show(BuffManager.BuffType buffType )
    {
        string txtStr = null;
        if (buffType == BuffManager.BuffType.AtkSpeed)
        {
            txtStr = SingerObject<LanguageManager>.inst.GetTxt("speed x2");
        }
        else if (buffType == BuffManager.BuffType.Three)
        {
            txtStr = SingerObject<LanguageManager>.inst.GetTxt("coins x3");
        }
        else if (buffType == BuffManager.BuffType.Five)
        {
            txtStr = SingerObject<LanguageManager>.inst.GetTxt("coins x5");
        }
        else
        {
            // Types other than these three skip ahead at once. If the only queued type is
            // unsupported, curIndex becomes 1, which is >= 1, so the window hides without showing
            // anything.
            toNext();
            return;
        }
        // An empty lookup leaves the label's previous text in place.
        if (!string.IsNullOrEmpty(txtStr))
        {
            txt.text = txtStr;
        }
        UtilsGameObject.SetActive(gameObject, true);
        UtilsGameObject.SetActive(eff_buff_jinbi_1, true);
        UtilsNGUI.PlayTween(tp_icon, false);
        UtilsNGUI.PlayTween(ta_icon, false);
        SingerMonoObject<SoundManager>.inst.PlaySe(SoundClassify.SeType.GetBuffNew);
    }

    private void Hide()
    {
        if (gameObject.activeSelf == true)
        {
            UtilsGameObject.SetActive(gameObject, false);
        }
       
        // Clearing the list makes the next SetDataAndShow take the start branch, which resets
        // curIndex to 0.
        curBuffType.Clear();
    }
}
