using System.Text.RegularExpressions;
using Xunit;

/// <summary>Core play on GameWindow's grid: buy, merge, earn, sell, and the drops that fall back.</summary>
public class GridTests
{
    const string Buy = "click GameWindow/btns/Container/btn_qBuy/btn_qBuy";
    const string Cell = "GameWindow/scene/actor/";

    static int Label(string look, string name)
    {
        return int.Parse(Regex.Match(look, name + ": \"([0-9,]+)\"").Groups[1].Value.Replace(",", ""));
    }

    [Fact]
    public void QuickBuyPaysForAnEggThatOpensAndTipsWhenCoinsRunShort()
    {
        using (var game = new GameRun())
        {
            // The pet goes home first, so no income moves the coins.
            string[] looks = GameRun.Looks(game.PlayAfterGuide("click " + Cell + "1", "wait 2", "look", Buy, "wait 1.5", "look", "wait 8", "look",
                Buy, "wait 0.3", Buy, "wait 0.3", Buy, "wait 0.3", Buy, "wait 0.3", Buy, "wait 1.5", "look", Buy, "wait 1.5", "look"));
            Assert.Equal(Label(looks[0], "lab_money1") - Label(looks[0], "txt_qBuy"), Label(looks[1], "lab_money1"));
            Assert.Contains("actor/0/tempSp [role_-2]", looks[1]);
            Assert.DoesNotContain("actor/0/unDrag/lvl/labLvl", looks[1]);
            Assert.Contains("actor/0/unDrag/lvl/labLvl: \"1\"", looks[2]);
            Assert.True(Label(looks[3], "txt_qBuy") > Label(looks[3], "lab_money1"));
            Assert.DoesNotContain("MessageTip", looks[3]);
            Assert.Equal(Label(looks[3], "lab_money1"), Label(looks[4], "lab_money1"));
            Assert.Contains("== MessageTip\n  bg [Warning]\n  bg/content: \"Not enough coins!\"", looks[4].Replace("\r", ""));
        }
    }

    [Fact]
    public void MergeMakesTheNextLevelOpensANewLevelAndCountsTheDailyTask()
    {
        using (var game = new GameRun())
        {
            string[] looks = GameRun.Looks(game.PlayAfterGuide(Buy, "wait 0.3", Buy, "wait 0.3", Buy, "wait 0.3", Buy, "wait 10",
                // Onto the pet in battle: refused, the item slides back to its cell, where the next merge finds it.
                "drag " + Cell + "0 " + Cell + "1", "wait 1", "drag " + Cell + "2 " + Cell + "0", "wait 3",
                "drag " + Cell + "3 " + Cell + "4", "wait 3", "look", "drag " + Cell + "0 " + Cell + "4", "wait 3", "look",
                "click Page_NewRole/GameObject/Close", "wait 2", "click GameWindow/right/rightGrid/btn_daily", "wait 2", "look"));
            Assert.Contains("actor/0/unDrag/lvl/labLvl: \"2\"", looks[0]);
            Assert.Contains("actor/4/unDrag/lvl/labLvl: \"2\"", looks[0]);
            Assert.DoesNotContain("Page_NewRole", looks[0]);
            Assert.Contains("actor/4/unDrag/lvl/labLvl: \"3\"", looks[1]);
            Assert.DoesNotContain("actor/0/unDrag/lvl", looks[1]);
            Assert.Contains("== Page_NewRole (top)", looks[1]);
            Assert.Contains("Role/Role/Data/Label: \"3\"", looks[1]);
            // One merge in the tutorial, three here; the refused drop does not count.
            Assert.Contains("daily1/total/Label: \"4/10\"", looks[2]);
        }
    }

    [Fact]
    public void CoinsPerSecondFollowThePetsInBattleAndWaitEarnsThem()
    {
        using (var game = new GameRun())
        {
            string[] looks = GameRun.Looks(game.PlayAfterGuide("look", Buy, "wait 10", "drag " + Cell + "0 GameWindow/scene/platform/pos/1", "wait 1", "look", "wait 5", "look"));
            Assert.Contains("lab_moneyPerS: \"10\"", looks[0]);
            Assert.Contains("lab_moneyPerS: \"15\"", looks[1]);
            // Pets earn per attack, so allow one second's worth either way.
            Assert.InRange(Label(looks[2], "lab_money1") - Label(looks[1], "lab_money1"), 5 * 15 - 15, 5 * 15 + 15);
        }
    }

    [Fact]
    public void TrashCanSellsForHalfThePriceAndOtherDropsSwapOrSlideBack()
    {
        using (var game = new GameRun())
        {
            string[] looks = GameRun.Looks(game.PlayAfterGuide(Buy, "wait 0.3", Buy, "wait 0.3", Buy, "wait 0.3", "click " + Cell + "1", "wait 10", "look",
                "drag " + Cell + "3 GameWindow/trashCan", "wait 1.5", "look", "drag " + Cell + "0 " + Cell + "1", "wait 1", "look",
                // A drop on no cell slides the item back to its cell, where the next merge finds it.
                "drag " + Cell + "1 GameWindow/scene", "wait 1", "drag " + Cell + "2 " + Cell + "1", "wait 3", "look"));
            // pro_salePrice 50 of a level-1 price of 100.
            Assert.Equal(Label(looks[0], "lab_money1") + 50, Label(looks[1], "lab_money1"));
            Assert.Contains("actor/3/unDrag/lvl/labLvl: \"1\"", looks[0]);
            Assert.DoesNotContain("actor/3/unDrag/lvl", looks[1]);
            Assert.Contains("actor/0/unDrag/lvl/labLvl: \"2\"", looks[2]);
            Assert.Contains("actor/1/unDrag/lvl/labLvl: \"1\"", looks[2]);
            Assert.Contains("actor/1/unDrag/lvl/labLvl: \"2\"", looks[3]);
            Assert.DoesNotContain("actor/2/unDrag/lvl", looks[3]);
        }
    }
}
