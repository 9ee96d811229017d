/*
 * Runs GameRun through scripted commands and checks the window text it prints. One test polls
 * through loading; the other buys once, plays again and checks money, actor level and the guide.
 */
using System.Linq;
using Xunit;

/// <summary>The start: a first launch and a restart on the same save.</summary>
public class StartTests
{
    [Fact]
    public void FirstLaunchShowsStartingMoneyAndTheGuide()
    {
        using (var game = new GameRun())
        {
            // 25 pairs of "wait 0.1" and "look" make 50 commands, about 2.5 seconds of play,
            // returned as one string holding every snapshot.
            string look = game.Play(Enumerable.Range(0, 25).SelectMany(i => new[] { "wait 0.1", "look" }).ToArray());
            Assert.Contains("bottom/Label: \"loading...100%\"", look);
            // Only text from the final GameWindow snapshot onward is checked, so earlier loading
            // snapshots cannot decide these asserts.
            string last = look.Substring(look.LastIndexOf("== GameWindow"));
            Assert.DoesNotContain("LoadingWindow", last);
            Assert.Contains("lab_money1: \"1,000\"", last);
            Assert.Contains("lab_money2: \"50\"", last);
            Assert.Contains("== TalkWindow (top)", last);
        }
    }

    [Fact]
    public void RestartKeepsMoneyItemsAndTheGuide()
    {
        using (var game = new GameRun())
        {
            game.Play("wait 5", "click TalkWindow/bg", "wait 3", "click GameWindow/btns/Container/btn_qBuy/btn_qBuy", "wait 1", "click GameWindow/scene/actor/0", "wait 2");
            string look = game.Play("wait 5", "look");
            // 1,000 less one quick buy leaves 900.
            Assert.Contains("lab_money1: \"900\"", look);
            Assert.Contains("scene/actor/0/unDrag/lvl/labLvl: \"1\"", look);
            // The guide goes on at the second purchase (the step's breakBack).
            Assert.Contains("== GuideWindow (top)", look);
        }
    }
}
