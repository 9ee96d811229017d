/*
 * Shows a two-tab gallery window. One tab lists characters and the other lists battle levels, and
 * each item is drawn as either locked or unlocked. The instance is created lazily and loads its
 * prefab once. DoInit wires the close, tab and list item callbacks, while DoShow localizes the
 * labels, reads the highest unlocked character level for the current map and fills both lists.
 * Item display depends on maxLvl and on the battle level manager, so DoShow must run before the
 * lists draw any items.
 */
using System.Collections.Generic;
using UnityEngine;

public class Page_Illustration : Page_IllustrationAutoProduce
{
    private static Page_Illustration _inst;
    /// <summary>
    /// Highest character value counted as unlocked on the current map; set in DoShow and compared
    /// with each character item's value.
    /// </summary>
    private int maxLvl;
    /// <summary>
    /// Set when a close starts and cleared in DoShow; DoPauseKey checks it, so a second pause-key
    /// press does not start another close.
    /// </summary>
    private bool isClose = false;
    /// <summary>
    /// Character ids handed to CharacterView; rebuilt on every show.
    /// </summary>
    private List<int> chValue;
    /// <summary>
    /// Indices 0 to lvls.Count-1 into the battle level list, handed to LevelView.
    /// </summary>
    private List<int> levelValue;
    private static string UIPath
    {
        get
        {
            return "Page_Illustration";
        }
    }
    /// <summary>
    /// Created on first access by loading the prefab through AssetsManager and adding this
    /// component to it; later reads return that same instance while it exists.
    /// </summary>
    public static Page_Illustration inst
    {
        get
        {
            if (_inst == null)
            {
                GameObject go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = go.AddComponent<Page_Illustration>();
            }
            return _inst;
        }
    }

    protected override void DoInit()
    {
        base.DoInit();
        // The backdrop closes the window only if UIUtils.CanClose is true at init time, while the
        // Close button below is wired in every case.
        if (UIUtils.CanClose)
        {
            Shadow.OnClick = delegate (GameObject go)
            {
                isClose = true;
                UIUtils.CloseWindows(Ts, this, Shadow2, null);
            };
        }
        Close.OnClick = delegate (GameObject go)
        {
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2, null);
        };
        // Selecting the character tab swaps the two button sprites and label outline colors so
        // this tab looks selected, and shows only the character list and its container; the Level
        // handler below is its mirror image.
        Characters.OnClick = delegate (GameObject go)
        {
            SetSprite(Characters.gameObject.GetComponent<UISprite>(), "ui_Illustration_button02");
            SetSprite(Level.gameObject.GetComponent<UISprite>(), "ui_Illustration_button01");
            Characters.transform.Find("Label").gameObject.GetComponent<UILabel>().effectColor = UIUtils.HexToColor("B87B23FF");
            Level.transform.Find("Label").gameObject.GetComponent<UILabel>().effectColor = UIUtils.HexToColor("3653B4FF");
            CharacterView.gameObject.SetActive(true);
            LevelView.gameObject.SetActive(false);
            CharacterContainer.SetActive(true);
            LevelContainer.SetActive(false);
        };
        Level.OnClick = delegate (GameObject go)
        {
            SetSprite(Characters.gameObject.GetComponent<UISprite>(), "ui_Illustration_button01");
            SetSprite(Level.gameObject.GetComponent<UISprite>(), "ui_Illustration_button02");
            Characters.transform.Find("Label").gameObject.GetComponent<UILabel>().effectColor = UIUtils.HexToColor("3653B4FF");
            Level.transform.Find("Label").gameObject.GetComponent<UILabel>().effectColor = UIUtils.HexToColor("B87B23FF");
            CharacterView.gameObject.SetActive(false);
            LevelView.gameObject.SetActive(true);
            CharacterContainer.SetActive(false);
            LevelContainer.SetActive(true);
        };
        // Each item caches its child components under string keys once, so the display handler
        // fetches them by key instead of searching the hierarchy on every redraw.
        CharacterView.OnInitItemEvent = delegate (ListItem it)
        {
            it.AddCustomObj("role", it.transform.Find("unlock/role").GetComponent<UISprite>());
            it.AddCustomObj("level", it.transform.Find("unlock/level").GetComponent<UILabel>());
            it.AddCustomObj("unlock", it.transform.Find("unlock").GetComponent<Transform>());
            it.AddCustomObj("lock", it.transform.Find("lock").GetComponent<Transform>());
        };
        CharacterView.OnDisplayItemEvent = delegate (ListItem it, object obj)
        {
            // value is the character id, and it counts as unlocked when it is at most maxLvl.
            // Example: with maxLvl 5, item 5 shows sprite role_5 and its level, while item 6 shows
            // only the lock panel.
            int value = UtilsObjectTransform.TransformObj<object, int>(obj);
            it.name = value.ToString();
            if (value <= maxLvl)
            {
                it.GetCustomObj<Transform>("unlock").gameObject.SetActive(true);
                it.GetCustomObj<Transform>("lock").gameObject.SetActive(false);
                SetSprite(it.GetCustomObj<UISprite>("role"), "role_" + value);
                SetText(it.GetCustomObj<UILabel>("level"), value);
            }
            else
            {
                it.GetCustomObj<Transform>("unlock").gameObject.SetActive(false);
                it.GetCustomObj<Transform>("lock").gameObject.SetActive(true);
            }
        };
        LevelView.OnInitItemEvent = delegate (ListItem it)
        {
            it.AddCustomObj("monster", it.transform.Find("unlock/monster").GetComponent<UISprite>());
            it.AddCustomObj("level", it.transform.Find("unlock/level").GetComponent<UILabel>());
            it.AddCustomObj("unlock", it.transform.Find("unlock").GetComponent<Transform>());
            it.AddCustomObj("lock", it.transform.Find("lock").GetComponent<Transform>());
        };
        LevelView.OnDisplayItemEvent = delegate (ListItem it, object obj)
        {
            // value is an index into lvls, so the item name is one-based: index 0 becomes "1".
            // Whether it shows unlocked depends on whether that level has been passed on the
            // current map.
            int value = UtilsObjectTransform.TransformObj<object, int>(obj);
            it.name = (value + 1).ToString();
            if (SingerObject<BattleLvlManager>.inst.IsPassLvl(SingerObject<BattleLvlManager>.inst.lvls[value], (int)SingerObject<GameSceneManager>.inst.curMap))
            {
                it.GetCustomObj<Transform>("unlock").gameObject.SetActive(true);
                it.GetCustomObj<Transform>("lock").gameObject.SetActive(false);
                SetSprite(it.GetCustomObj<UISprite>("monster"), SingerObject<BattleLvlManager>.inst.lvls[value].icon);
                SetText(it.GetCustomObj<UILabel>("level"), SingerObject<BattleLvlManager>.inst.lvls[value].lvl);
            }
            else
            {
                it.GetCustomObj<Transform>("unlock").gameObject.SetActive(false);
                it.GetCustomObj<Transform>("lock").gameObject.SetActive(true);
            }
        };
    }
    protected override void DoShow()
    {
        SetText(Title.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Title.key));
        SetText(CharacterLan.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(CharacterLan.key));
        SetText(LevelLan.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(LevelLan.key));

        // Read before the lists are filled, because CharacterView's display handler compares each
        // item against it.
        maxLvl = SingerObject<SceneThingManager>.inst.GetBigMapMaxLvl(SingerObject<GameSceneManager>.inst.curMap);
        isClose = false;
        UIUtils.OpenWindows(Ts, this, Shadow2, null, true);
        SetSprite(Characters.gameObject.GetComponent<UISprite>(), "ui_Illustration_button02");
        SetSprite(Level.gameObject.GetComponent<UISprite>(), "ui_Illustration_button01");
        Characters.transform.Find("Label").gameObject.GetComponent<UILabel>().effectColor = UIUtils.HexToColor("B87B23FF");
        Level.transform.Find("Label").gameObject.GetComponent<UILabel>().effectColor = UIUtils.HexToColor("3653B4FF");
        CharacterView.gameObject.SetActive(true);
        LevelView.gameObject.SetActive(true);
        CharacterContainer.SetActive(true);
        LevelContainer.SetActive(false);

        chValue = new List<int>();
        // Walks thingData with keys 1 through Count inclusive and collects each entry's table id
        // in that order.
        for (int i = 1; i <= SingerObject<CombineThingDataManager>.inst.thingData.Count; i++)
        {
            chValue.Add(SingerObject<CombineThingDataManager>.inst.thingData[i].tableData.id);
        }
        CharacterView.SetData(chValue);
        levelValue = new List<int>();
        for (int i = 0;i < SingerObject<BattleLvlManager>.inst.lvls.Count;i++)
        {
            levelValue.Add(i);
        }
        LevelView.SetData(levelValue);
        // Both lists were filled while active; these toggles leave the character tab showing and
        // the level list hidden, matching the tab sprites set above.
        CharacterView.gameObject.SetActive(false);
        CharacterView.gameObject.SetActive(true);
        LevelView.gameObject.SetActive(false);
    }
    /// <summary>
    /// Reloads the window prefab through AssetsManager, passing false where the inst getter passes
    /// true.
    /// </summary>
    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }

    /// <summary>
    /// Closes on the pause key unless a close is already under way.
    /// </summary>
    public override void DoPauseKey()
    {
        if(!isClose)
        {
            isClose = true;
            UIUtils.CloseWindows(Ts, this, Shadow2, null);
        }
    }
}
