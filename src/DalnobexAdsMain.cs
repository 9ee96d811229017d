using UnityEngine;

/// <summary>
/// Leaderboard calls go to the leaderboard stand-in (LeaderboardServer): UploadComplexUserScore
/// stores the score; GetComplexRankingList's answer comes to GetComplexRankingListCallBack, which
/// keeps it in rankingListJson for Tools_JsonUtility and raises OnRankinglistCallback; getMyRank
/// answers the player's own rank. The other calls do nothing; uploads report false, queries return
/// empty strings.
/// </summary>
public class DalnobexAdsMain : MonoBehaviour
{
    public static DalnobexAdsMain instance;
    public string rankingListJson;
    void Awake()
    {
        instance = this;
    }
    public bool UploadUserScore(string username, int score)
    {
        return false;

    }
    public void GetRankingList()
    {
    }
    // 获取排行榜列表返回
    public void GetRankingListCallBack(string msg)
    {
        Debug.LogError("排行榜列表" + msg);
    }
    public void ShowRankingList()
    {
    }

    public bool UploadComplexUserScore(string username, double score, string scoreweight, string scorestr)
    {
        return LeaderboardServer.Submit(username, score, scorestr);
    }
    public string GetComplexRankingList()
    {
        GetComplexRankingListCallBack(LeaderboardServer.RankingList());
        return string.Empty;

    }
    // 获取排行榜列表返回
    public void GetComplexRankingListCallBack(string msg)
    {
        rankingListJson = msg;
        Common_Callback.instance.OnRankinglistCallback?.Invoke();
    }
    public void ShowComplexRankingList()
    {
    }
    public void ShowComplexRankingList(string username, double score, string scoreweight, string scorestr)
    {
    }
    public string getMyRank()
    {
        return LeaderboardServer.OwnRank();
    }

    public void GetMyRank(string msg)
    {
    }

    public void FaceBook_Share()
    {
    }
    public void ShareAPPCallback(int i)
    {
        // The only live hook: any share callback, whatever its argument, forwards to
        // Page_Information.
        Page_Information.inst.FBCallBack();
    }

    public void FaceBook_Login()
    {
    }
    public void FaceBook_LoginOut()
    {
    }

    public void FaceBook_InviteFriends(string message, string title)
    {
    }
    public void FaceBook_InviteFriends()
    {
    }
}
