using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[CollectionDefinition("InProcessGame", DisableParallelization = true)]
public class InProcessGameCollection
{
}

/// <summary>
/// The game booted in this test process (the same scene setup as run/), past the tutorial, so that a
/// test can make its own call to the store; the engine holds one game per process.
/// </summary>
public sealed class InProcessGame : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly string saveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    readonly Host host;

    public InProcessGame()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", saveDir);
        PlayerPrefs.Reload();
        host = new Host(output);
        Run(GameRun.FinishGuide);
    }

    public string Run(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string c in commands)
        {
            host.Execute(c);
        }
        return output.ToString().Substring(from);
    }

    /// <summary>
    /// Plays on, merging two alike free pets while any are and closing what pops up, until the map
    /// holds level lvl and the game window is on top.
    /// </summary>
    public void MergeUpTo(int lvl)
    {
        GameSceneManager g = SingerObject<GameSceneManager>.inst;
        Func<int, bool> free = i => g.GetLvlByIndex(i) > 0 && !SingerObject<SceneThingManager>.inst.IsInBattle(g.curMap, g.curScene, i);
        for (int n = 0; n < 300; n++)
        {
            Window top = SingerObject<WindowManager>.inst.topWindow;
            if (top is GameWindow && g.GetMapMaxLvl() >= lvl)
            {
                return;
            }
            Run(top is Page_NewRole ? "click Page_NewRole/GameObject/Close" : top is Page_Defeat ? "click Page_Defeat/GameObject/Drop"
                : top is Page_Victory ? "click Page_Victory/GameObject/Confirm" : "wait 1", "wait 2");
            for (int i = 0; i < 12; i++)
            {
                for (int j = i + 1; j < 12 && top is GameWindow; j++)
                {
                    if (free(i) && free(j) && g.GetLvlByIndex(i) == g.GetLvlByIndex(j))
                    {
                        Run("drag GameWindow/scene/actor/" + i + " GameWindow/scene/actor/" + j, "wait 1");
                    }
                }
            }
        }
    }

    public void Dispose()
    {
        Run("quit");
        Directory.Delete(saveDir, true);
    }
}

/// <summary>The services: ad rewards reaching their pages, the store answering unpaid, the rank list; and a pause of the app.</summary>
[Collection("InProcessGame")]
public class ServicesTests : IClassFixture<InProcessGame>
{
    readonly InProcessGame game;

    public ServicesTests(InProcessGame game)
    {
        this.game = game;
    }

    static string Label(string look, string path)
    {
        MatchCollection m = Regex.Matches(look, Regex.Escape(path) + ": \"([^\"]*)\"");
        return m.Count == 0 ? null : m[m.Count - 1].Groups[1].Value;
    }

    [Fact]
    public void AdRewardsReachTheirPagesOnceAndCountTheDailyTask()
    {
        using (var run = new GameRun())
        {
            // The first boss battle is lost; its revive, then both boosts, each by a video (AdMob,
            // Vungle, AdMob again).
            string look = run.PlayAfterGuide("wait 130", "look", "click Page_Defeat/GameObject/Ads", "wait 2", "look", "wait 20",
                "click GameWindow/btns/Container/btn_buff", "wait 2", "click Page_Buff/GameObject/IncomeWindow/Buff1/Ads", "wait 1",
                "click Page_Buff/GameObject/IncomeWindow/Buff2/Ads", "wait 1", "look", "click Page_Buff/GameObject/BG/Close", "wait 2",
                "click GameWindow/right/rightGrid/btn_daily", "wait 2", "look");
            int ads = look.IndexOf("clicked Page_Defeat/GameObject/Ads");
            string revived = look.Substring(ads, look.IndexOf("clicked GameWindow/btns", ads) - ads);
            Assert.Contains("== Page_Defeat (top)", look);
            Assert.DoesNotContain("== Page_Defeat", revived);
            Assert.StartsWith("5", Label(revived, "bossCd/lab"));
            Assert.StartsWith("00:04:5", Label(look, "Buff1/Label"));
            Assert.StartsWith("00:04:5", Label(look, "Buff2/Label"));
            Assert.Equal("3/3", Label(look, "daily2/total/Label"));
        }
    }

    [Fact]
    public void AdWithNoNetworkReadyShowsLoadingUntilBack()
    {
        game.Run("click GameWindow/btns/Container/btn_buff");
        // Three taps within one frame: the first two videos still play, so the third finds no network ready.
        GameObject ads = Host.Find("Page_Buff/GameObject/IncomeWindow/Buff1/Ads");
        for (int i = 0; i < 3; i++)
        {
            UICamera.Click(ads);
        }
        string[] looks = GameRun.Looks(game.Run("look", "back", "look", "click Page_Buff/GameObject/BG/Close", "wait 2"));
        Assert.Matches("== Page_Buff\n(  .*\n)*== UI_Loading \\(top\\)", looks[0]);
        Assert.DoesNotContain("UI_Loading", looks[1]);
    }

    [Fact]
    public void StoreGrantsOnlyWhatItAnswersPaid()
    {
        string before = game.Run("look");
        long diamonds = long.Parse(Label(before, "lab_money2"));
        string unpaid = game.Run("click GameWindow/topPanel/top/money2", "wait 2", "click Page_Diamonds/GameObject/Shop1/btn", "wait 3",
            "click Page_Diamonds/GameObject/BG/Close", "wait 2", "click GameWindow/right/rightGrid/btn_vip", "wait 2",
            "click Page_Vip/GameObject/Buy", "wait 0.5", "look", "wait 3", "look");
        Assert.Contains("== Purchase_Loading (top)", GameRun.Looks(unpaid)[0]);
        Assert.Equal(diamonds, long.Parse(Label(unpaid, "lab_money2")));
        Assert.Contains("== Page_Vip", unpaid);
        Assert.False(SingerObject<PlayerInfo>.inst.IsVip);

        IAPManager.inst.answersPaid = true;
        try
        {
            string paid = game.Run("click Page_Vip/GameObject/Buy", "wait 2", "click GameWindow/topPanel/top/money2", "wait 2",
                "click Page_Diamonds/GameObject/Shop1/btn", "wait 5", "look");
            // VIP brings 10 diamonds, pack 0 brings 30.
            Assert.Equal(diamonds + 10 + 30, long.Parse(Label(paid, "lab_money2")));
            Assert.True(SingerObject<PlayerInfo>.inst.IsVip);
            Assert.DoesNotContain("== Page_Vip", paid);
        }
        finally
        {
            IAPManager.inst.answersPaid = false;
            game.Run("click Page_Diamonds/GameObject/BG/Close", "wait 2");
        }
    }

    [Fact]
    public void OfflineTimeOfAPauseIsSavedAndPaidOnce()
    {
        // A pool of double time (read from the save) doubles the paused seconds and is drawn down by them.
        PlayerPrefs.SetString("IdleMerge_doubleTimes", "{\"0\":1000}");
        SingerObject<DoubleTimeManager>.inst.Init();
        EngineLoop.Pause(true);
        game.Run("wait 5");
        // Closed while in the background: the save dates the offline time from the pause.
        EngineLoop.Quit();
        Assert.InRange(UtilsTime.GetNowSecond() - UtilsTableData.GetIntLongDatasFromCache("IdleMerge_offLineTimes")[0], 4, 6);
        // Back within offline_PopUpTime: paid at once, nothing left to pay again.
        EngineLoop.Pause(false);
        Assert.Equal("0", SingerObject<OffLineMoneyManager>.inst.GetOffLineMoney());
        Assert.InRange(SingerObject<DoubleTimeManager>.inst.UseDoubleTime(EarningsKindManager.EarningsKindType.Kind1, 1000, false), 994, 996);
        SingerObject<DoubleTimeManager>.inst.ResetAll();
    }

    [Fact]
    public void RankButtonListsSubmittedScoresBestFirst()
    {
        // The rank button shows once the map holds a level-4 pet.
        game.MergeUpTo(4);
        LeaderboardServer.Submit("Rival", 1e15, "1000T");
        string look = game.Run("click GameWindow/right/rightGrid/btn_rank", "wait 2", "look");
        Assert.True(look.Contains("== Page_Rank"), look);
        Assert.Equal("Rival", Label(look, "listView/0/name"));
        Assert.StartsWith("Player_", Label(look, "listView/1/name"));
        Assert.Equal(Label(look, "listView/1/money/money"), Label(look, "Player/money/money"));
        Assert.Equal("2", Label(look, "Player/rank"));
        game.Run("click Page_Rank/GameObject/BG/Close", "wait 2");
    }
}
