using UnityEngine;

/// <summary>
/// Parses the leaderboard answers that DalnobexAdsMain received into the ranking list and the
/// player's own rank, which Page_Rank shows.
/// </summary>
public class Tools_JsonUtility
{
    public static readonly Tools_JsonUtility instance = new Tools_JsonUtility();

    public RankingList GetRankingListInfo = new RankingList();
    public OwnRankingListInfo GetOwnRankingListInfo;

    /// <summary>
    /// Reads the last ranking list answer; with none yet the list is empty.
    /// </summary>
    public void GetJsonInfo()
    {
        string json = DalnobexAdsMain.instance.rankingListJson;
        GetRankingListInfo = string.IsNullOrEmpty(json) ? new RankingList() : JsonUtility.FromJson<RankingList>(json);
    }

    /// <summary>
    /// Asks for the player's own rank; with no answer it stays unknown (null).
    /// </summary>
    public void GetOwnJsonInfo()
    {
        string json = DalnobexAdsMain.instance.getMyRank();
        GetOwnRankingListInfo = string.IsNullOrEmpty(json) ? null : JsonUtility.FromJson<OwnRankingListInfo>(json);
    }
}
