using System;

/// <summary>
/// The player's own place on the leaderboard as the server answers it; Data is null until the
/// player has a score there.
/// </summary>
[Serializable]
public class OwnRankingListInfo
{
    public OwnData Data;
}

[Serializable]
public class OwnData
{
    public string Rank;
    public string ScoreStr;
}
