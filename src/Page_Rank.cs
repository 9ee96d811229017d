/*
 * Shows a leaderboard window. The singleton loads the prefab. DoInit wires the close button and
 * tells the list view how to cache and fill each row. DoShow fills the header with the player's
 * own rank, then gives the list view one integer per entry of the shared ranking data. Each row's
 * integer is an index into Tools_JsonUtility.instance.GetRankingListInfo.rankingLists, so that
 * list must be loaded before the window is shown. The avatar coroutines take picture bytes from
 * PictureCache, or download and store them there, then replace a placeholder image with the
 * texture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class Page_Rank : Page_RankAutoProduce
{
    /// <summary>
    /// The single shared instance, created the first time inst is read and reused after that.
    /// </summary>
    static Page_Rank _inst;
    private bool isClose;
    List<int> listValue;
    /// <summary>
    /// Starts as an empty object. InitMe replaces it with the shared own-ranking data, but only
    /// when that data has both a rank and a score string.
    /// </summary>
    private OwnRankingListInfo myRank = new OwnRankingListInfo();
    string url = "https://avatars.example/player2.jpg";
    /// <summary>
    /// Six avatar addresses. TestRank reads them as testUrl[i - 1] for i from 1 to 5, so it uses
    /// only the first five.
    /// </summary>
    List<string> testUrl = new List<string>() { "https://avatars.example/player1.jpg", "https://avatars.example/player2.jpg", "https://avatars.example/player3.jpg", "https://avatars.example/player4.jpg", "https://avatars.example/player5.jpg", "https://avatars.example/player6.jpg" };

    static string UIPath { get { return "Page_Rank"; } }
    public static Page_Rank inst
    {
        get
        {
            if (_inst == null)
            {
                // Loads the prefab through AssetsManager with the flag true (ReLoad passes false)
                // and attaches this component to the returned object.
                GameObject go = SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, true);
                _inst = go.AddComponent<Page_Rank>();
            }
            return _inst;
        }
    }

    protected override void DoInit()
    {
        // Base DoInit has to run first because it fills Close, listView and the other widget
        // fields used below.
        base.DoInit();
        Close.OnClick = (go) =>
        {
            Hide();
        };
        // Runs once per row object. It stores the row's child widgets under string keys so that
        // InitPlayer and WebRequestLoad can fetch them by key instead of searching the hierarchy
        // each time.
        listView.OnInitItemEvent = (it) =>
        {
            it.AddCustomObj("highRank", it.transform.Find("bg/Sprite").GetComponent<UISprite>());
            it.AddCustomObj("lowRank", it.transform.Find("bg/Label").GetComponent<UILabel>());
            it.AddCustomObj("name", it.transform.Find("name").GetComponent<UILabel>());
            it.AddCustomObj("money", it.transform.Find("money/money").GetComponent<UILabel>());
            it.AddCustomObj("role", it.transform.Find("role/Sprite").GetComponent<Transform>());
            it.AddCustomObj("diy", it.transform.Find("role/DIY").GetComponent<UITexture>());
        };
        // Runs when a row is bound to a data element. The element is the boxed int index from
        // listValue, and the row is renamed to that index, e.g. "4".
        listView.OnDisplayItemEvent = (it, obj) =>
        {
            int id = UtilsObjectTransform.TransformObj<object, int>(obj);
            it.name = id.ToString();
            InitPlayer(it, id);
        };
    }

    protected override void DoShow()
    {

        SetText(Title.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Title.key));
        SetText(Content.gameObject.GetComponent<UILabel>(), SingerObject<LanguageManager>.inst.GetTxt(Content.key));
        // The header is filled before the list, so the player's own rank still shows when the
        // ranking list is empty. An empty list gives an empty listValue and therefore no rows.
        InitMe();
        // Rebuilt on every show so the row count follows the current number of ranking entries,
        // e.g. 5 entries give indices 0 to 4.
        listValue = new List<int>();
        for (int i = 0; i < Tools_JsonUtility.instance.GetRankingListInfo.rankingLists.Count; i++)
        {
            listValue.Add(i);
        }
        listView.SetData<int>(listValue);
    }

    protected override void ReLoad()
    {
        SingerObject<AssetsManager>.inst.Load<GameObject>(UIPath, false);
    }

    /// <summary>
    /// Fills one row from the ranking entry at index id, so id must be a valid index into
    /// rankingLists.
    /// </summary>
    private void InitPlayer(ListItem it, int id)
    {
        it.GetCustomObj<Transform>("role").gameObject.SetActive(true);
        // Indices 0, 1 and 2 (the first three entries) show an image named from the entry's no
        // field: no "1" gives sprite "ui_rank_1". Every later index hides the image and shows no
        // as text.
        if (id <= 2)
        {
            it.GetCustomObj<UISprite>("highRank").gameObject.SetActive(true);
            it.GetCustomObj<UILabel>("lowRank").gameObject.SetActive(false);
            SetSprite(it.GetCustomObj<UISprite>("highRank"), "ui_rank_" + Tools_JsonUtility.instance.GetRankingListInfo.rankingLists[id].no);
        }
        else
        {
            it.GetCustomObj<UISprite>("highRank").gameObject.SetActive(false);
            it.GetCustomObj<UILabel>("lowRank").gameObject.SetActive(true);
            SetText(it.GetCustomObj<UILabel>("lowRank"), Tools_JsonUtility.instance.GetRankingListInfo.rankingLists[id].no);
        }
        SetText(it.GetCustomObj<UILabel>("name"), Tools_JsonUtility.instance.GetRankingListInfo.rankingLists[id].username);
        SetText(it.GetCustomObj<UILabel>("money"), Tools_JsonUtility.instance.GetRankingListInfo.rankingLists[id].scorestr);
        it.GetCustomObj<Transform>("role").gameObject.SetActive(true);
        // Resets the row to the default role image with the custom avatar hidden. WebRequestLoad
        // is what switches a row the other way.
        it.GetCustomObj<UITexture>("diy").gameObject.SetActive(false);
    }
    private void InitMe()
    {
        // The player's own entry is used only when every level is non-null and both Rank and
        // ScoreStr are non-empty. Otherwise the else branch shows "1000+" and the local coin
        // balance.
        if (Tools_JsonUtility.instance.GetOwnRankingListInfo != null
       && Tools_JsonUtility.instance.GetOwnRankingListInfo.Data != null
       && !string.IsNullOrEmpty(Tools_JsonUtility.instance.GetOwnRankingListInfo.Data.Rank)
       && !string.IsNullOrEmpty(Tools_JsonUtility.instance.GetOwnRankingListInfo.Data.ScoreStr))
        {

            myRank = Tools_JsonUtility.instance.GetOwnRankingListInfo;
            // Display is capped: rank "1543" shows as "1000+", while "1000" shows as "1000". Rank
            // must be a numeric string because Convert.ToInt32 parses it.
            SetText(PlayerRank, Convert.ToInt32(myRank.Data.Rank) > 1000 ? "1000+" : myRank.Data.Rank);
            SetText(Rank, Convert.ToInt32(myRank.Data.Rank) > 1000 ? "1000+" : myRank.Data.Rank);
            SetText(Money, myRank.Data.ScoreStr);
            // Shows the default role sprite and hides the custom avatar texture.
            // WebRequestLoadPlayer reverses both.
            DIY.gameObject.SetActive(false);
            NoDIY.SetActive(true);
        }
        else
        {
            SetText(PlayerRank, "1000+");
            SetText(Rank, "1000+");
            // With no usable own entry, the score shown is the local Money1 balance, formatted by
            // SLongUnitTransform.
            SetText(Money, SingerObject<SLongUnitTransform>.inst.Transform(SingerObject<SLongMoneyManager>.inst.GetMoney(SLongMoneyManager.MoneyType.Money1)));
        }
    }
    void Test()
    {
        // Sets a fixed record (rank "1", score "9999") in myRank only. It does not touch the
        // shared Tools_JsonUtility data that InitMe reads.
        myRank = new OwnRankingListInfo();
        myRank.Data = new OwnData();
        myRank.Data.Rank = "1";
        myRank.Data.ScoreStr = "9999";
    }
    public override void DoPauseKey()
    {
        // The back or pause key hides the window directly, without checking isClose.
        Hide();
    }
    /// <summary>
    /// Coroutine that fills one row's avatar. Cached bytes are used if PictureCache has them;
    /// otherwise the address is downloaded and, on success, the bytes are decoded and also cached.
    /// A null or empty address leaves the row unchanged.
    /// </summary>
    IEnumerator WebRequestLoad(string _url, ListItem _item)
    {
        if (!string.IsNullOrEmpty(_url))
        {
            byte[] imgae = SingerObject<PictureCache>.inst.GetPicture(_url);
            // The size is only a starting value, since Texture2D.LoadImage resizes the texture to
            // the decoded image.
            Texture2D texture = new Texture2D(64, 60);
            if (imgae == null)
            {
                UnityWebRequest www = null;
                try
                {
                    www = UnityWebRequest.Get(_url);
                }
                catch (Exception)
                {
                    Debug.LogError("头像请求失败");
                }
                // If Get threw, www is null and this yields null, which waits one frame; the
                // success branch below is then skipped.
                yield return www?.SendWebRequest();
                // On a request error the texture stays the blank placeholder, but the row is still
                // switched to show it below.
                if (www != null && string.IsNullOrEmpty(www.error))
                {
                    texture.LoadImage(www.downloadHandler.data);
                    SingerObject<PictureCache>.inst.Add(_url, www.downloadHandler.data);
                }
                www?.Dispose();
            }
            else
            {
                texture.LoadImage(imgae);
            }
            // Hides the default role image and shows the texture whether or not a picture was
            // obtained.
            _item.GetCustomObj<Transform>("role").gameObject.SetActive(false);
            _item.GetCustomObj<UITexture>("diy").gameObject.SetActive(true);
            _item.GetCustomObj<UITexture>("diy").mainTexture = texture;
        }
    }
    /// <summary>
    /// Uses the same cache-then-download flow as WebRequestLoad, but targets the player's own
    /// avatar widget and hides NoDIY instead of a row's role image.
    /// </summary>
    IEnumerator WebRequestLoadPlayer(string _url, UITexture _item)
    {
        if (!string.IsNullOrEmpty(_url))
        {
            byte[] imgae = SingerObject<PictureCache>.inst.GetPicture(_url);
            Texture2D texture = new Texture2D(64, 60);
            if (imgae == null)
            {
                UnityWebRequest www = null;
                try
                {
                    www = UnityWebRequest.Get(_url);
                }
                catch (Exception)
                {
                    Debug.LogError("头像请求失败");
                }
                yield return www?.SendWebRequest();
                if (www != null && string.IsNullOrEmpty(www.error))
                {
                    texture.LoadImage(www.downloadHandler.data);
                    SingerObject<PictureCache>.inst.Add(_url, www.downloadHandler.data);
                }
                www?.Dispose();
            }
            else
            {
                texture.LoadImage(imgae);
            }
            _item.gameObject.SetActive(true);
            NoDIY.SetActive(false);
            _item.mainTexture = texture;
        }
    }
    void TestRank()
    {
        // Replaces the shared ranking data with five entries whose no and scorevalue run from "1"
        // to "5". The empty RankingList assigned first is overwritten at the end.
        Tools_JsonUtility.instance.GetRankingListInfo = new RankingList();
        RankingList ranking = new RankingList();
        List<RankingListInfo> infos = new List<RankingListInfo>();
        for (int i = 1; i < 6; i++)
        {
            RankingListInfo info = new RankingListInfo();
            info.no = i.ToString();
            info.scorevalue = i.ToString();
            info.picture = testUrl[i - 1];
            infos.Add(info);
        }
        ranking.rankingLists = infos;
        Tools_JsonUtility.instance.GetRankingListInfo = ranking;
    }
}
