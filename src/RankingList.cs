using System;
using System.Collections.Generic;

/// <summary>
/// The leaderboard's ranking list as the server answers it, best first.
/// </summary>
[Serializable]
public class RankingList
{
    public List<RankingListInfo> rankingLists = new List<RankingListInfo>();
}

/// <summary>
/// One row of the ranking list: "no" is the rank number, scorestr the score as shown.
/// </summary>
[Serializable]
public class RankingListInfo
{
    public string no;
    public string username;
    public string scorevalue;
    public string scorestr;
    public string picture;
}
