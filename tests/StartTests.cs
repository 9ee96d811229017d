using Xunit;

/// <summary>The start: a first launch and a restart on the same save.</summary>
public class StartTests
{
    [Fact]
    public void FirstLaunchShowsStartingMoneyAndTheGuide()
    {
        using (var game = new GameRun())
        {
            string look = game.Play("wait 5", "look");
            Assert.Contains("lab_money1: \"1,000\"", look);
            Assert.Contains("lab_money2: \"50\"", look);
            Assert.Contains("== TalkWindow (top)", look);
            Assert.DoesNotContain("LoadingWindow", look);
        }
    }
}
