using UnityEngine;

/// <summary>
/// Leaderboard and social calls do nothing; uploads report false and queries return empty strings.
/// </summary>
public class DalnobexAdsMain : MonoBehaviour
{
    public static DalnobexAdsMain instance;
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
        return false;
    }
    public string GetComplexRankingList()
    {
        return string.Empty;

    }
    // 获取排行榜列表返回
    public void GetComplexRankingListCallBack(string msg)
    {
        Debug.LogError("Complex排行榜列表" + msg);
    }
    public void ShowComplexRankingList()
    {
    }
    public void ShowComplexRankingList(string username, double score, string scoreweight, string scorestr)
    {
    }
    public string getMyRank()
    {
        return string.Empty;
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
