// Stand-in for the leaderboard server that DalnobexAdsMain talks to: keeps the submitted scores in
// memory (one entry per user name, its best score) and answers the ranking list and this client's
// own rank as JSON.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;

public static class LeaderboardServer
{
    class Entry
    {
        public string username;
        public double score;
        public string scorestr;
    }

    // Kept sorted by score, best first; equal scores keep their submission order.
    static readonly List<Entry> entries = new List<Entry>();
    // The user this client last submitted for: the one whose own rank it is asked for.
    static string clientUser;

    public static bool Submit(string username, double score, string scorestr)
    {
        if (string.IsNullOrEmpty(username))
        {
            return false;
        }
        clientUser = username;
        Entry e = entries.Find(x => x.username == username);
        if (e != null && e.score >= score)
        {
            return true;
        }
        entries.Remove(e);
        e = new Entry { username = username, score = score, scorestr = scorestr };
        int i = entries.FindIndex(x => x.score < score);
        entries.Insert(i < 0 ? entries.Count : i, e);
        return true;
    }

    /// <summary>
    /// {"rankingLists":[{"no":"1","username":..,"scorevalue":..,"scorestr":..},...]}, best first.
    /// </summary>
    public static string RankingList()
    {
        JsonArray list = new JsonArray();
        for (int i = 0; i < entries.Count; i++)
        {
            list.Add(new JsonObject
            {
                ["no"] = (i + 1).ToString(),
                ["username"] = entries[i].username,
                ["scorevalue"] = entries[i].score.ToString(CultureInfo.InvariantCulture),
                ["scorestr"] = entries[i].scorestr,
            });
        }
        return new JsonObject { ["rankingLists"] = list }.ToJsonString();
    }

    /// <summary>
    /// {"Data":{"Rank":..,"ScoreStr":..}} for this client's user, or {"Data":null} before it has
    /// submitted a score.
    /// </summary>
    public static string OwnRank()
    {
        int i = entries.FindIndex(x => x.username == clientUser);
        JsonObject data = i < 0 ? null : new JsonObject
        {
            ["Rank"] = (i + 1).ToString(),
            ["ScoreStr"] = entries[i].scorestr,
        };
        return new JsonObject { ["Data"] = data }.ToJsonString();
    }
}
