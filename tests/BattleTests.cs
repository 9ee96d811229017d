using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Battles on the platform after the tutorial (a level-2 pet in slot 0 fights level 1: two
/// monsters of 40 hit points, then a 200 hit point boss with a 60 s timer), through BattleManager
/// as GameWindow joins it.
/// </summary>
public class BattleTests
{
    const string Tap = "click GameWindow/scene/platform/enemyZone/canClicker";

    [Fact]
    public void WonBossBattlePaysThroughVictoryAndMovesTheLevelOn()
    {
        using (var game = new GameRun())
        {
            string[] l = GameRun.Looks(game.PlayAfterGuide("look", "wait 1.5", "look", Tap, "look", "wait 3", "look", "wait 3", "look",
                "wait 20", "look", "wait 6", "look", Tap, Tap, "look", "click GameWindow/btns/Container/btn_skill", "wait 2", "look"));
            Assert.Contains("enemy/battleSp [monster_101]", l[0]);
            Assert.Contains("enemyZone/bossHp = 1.00", l[0]);
            Assert.Contains("lvlCom/labStart: \"1\"", l[0]);
            // The pet's hit, then a tap: 20 and 10 of the monster's 40 hit points.
            Assert.Contains("enemyZone/bossHp = 0.50", l[1]);
            Assert.Contains("enemyZone/bossHp = 0.25", l[2]);
            // The boss comes with its warning, its timer and its own bar, which falls.
            Assert.Contains("enemy/battleSp [monster_201]", l[3]);
            Assert.Contains("bossCd/lab: \"59\"", l[3]);
            Assert.Contains("enemyZone/bossHp2 = 1.00", l[3]);
            Assert.Contains("== BossWarningWindow (top)", l[3]);
            Assert.Contains("enemyZone/bossHp2 = 0.80", l[4]);
            Assert.DoesNotContain("BossWarningWindow", l[4]);
            Assert.Contains("== Page_Victory (top)", l[5]);
            Assert.Contains("BG/Level: \"1\"", l[5]);
            Assert.Contains("Gem/num: \"1\"", l[5]);
            Assert.Contains("Coin/num: \"300\"", l[5]);
            Assert.Contains("lab_money1: \"1,383\"", l[5]);
            // The page closes by itself and the battles go on at level 2.
            Assert.DoesNotContain("Page_Victory", l[6]);
            Assert.Contains("enemy/battleSp [monster_102]", l[6]);
            Assert.Contains("lvlCom/labStart: \"2\"", l[6]);
            Assert.Contains("lvlCom/labEnd: \"3\"", l[6]);
            // Two taps within the click buff speed the attacks up by the slide rate.
            Assert.Contains("\"Speed x1.50\"", l[7]);
            Assert.Contains("SkillPoint/Label: \"1\"", l[8]);
        }
    }

    [Fact]
    public void TapsHalfASecondOfFramesApartEachHitTheBoss()
    {
        using (var game = new GameRun())
        {
            // The tap cooldown (100 ms) runs on the game's clock, which moves with the frames.
            string[] l = GameRun.Looks(game.PlayAfterGuide("wait 4", Tap, "look", "wait 0.5", Tap, "look"));
            Assert.Contains("enemyZone/bossHp2 = 0.95", l[0]);
            Assert.Contains("enemyZone/bossHp2 = 0.90", l[1]);
        }
    }

    [Fact]
    public void SwipeFromTheClickerOntoTheZoneHitsTheMonsterWhileAPetFights()
    {
        using (var game = new GameRun())
        {
            const string Swipe = "drag GameWindow/scene/platform/enemyZone/canClicker GameWindow/scene/platform/enemyZone/zone";
            // The drager entering the zone's trigger is a tap's hit (10 of the monster's 40).
            string[] l = GameRun.Looks(game.PlayAfterGuide(Swipe, "look", Swipe, "look", "click GameWindow/scene/actor/1", "wait 1", Swipe, "look"));
            Assert.Contains("enemyZone/bossHp = 0.75", l[0]);
            Assert.Contains("enemyZone/bossHp = 0.50", l[1]);
            Assert.Contains("battle/0/battleSp [role_0]", l[2]);
            Assert.Contains("enemyZone/bossHp = 0.50", l[2]);
        }
    }

    [Fact]
    public void BossTimerRunningOutOpensDefeatAndRetreatGoesBackToTheFirstMonster()
    {
        using (var game = new GameRun())
        {
            // The pet is called home once the boss is on, so nothing hits it.
            string[] l = GameRun.Looks(game.PlayAfterGuide("wait 4", "click GameWindow/scene/actor/1", "wait 58", "look", "wait 3", "look",
                "click Page_Defeat/GameObject/Drop", "wait 2", "look"));
            Assert.Contains("enemy/battleSp [monster_201]", l[0]);
            Assert.Contains("enemyZone/bossHp2 = 1.00", l[0]);
            Assert.DoesNotContain("Page_Defeat", l[0]);
            Assert.Contains("== Page_Defeat (top)", l[1]);
            Assert.DoesNotContain("bossCd", l[1]);
            Assert.DoesNotContain("Page_Defeat", l[2]);
            Assert.Contains("enemy/battleSp [monster_101]", l[2]);
            Assert.Contains("lvlCom/labStart: \"1\"", l[2]);
        }
    }

    [Fact]
    public void SpeedBoostHalvesTheAttackIntervalUntilItEnds()
    {
        using (var game = new GameRun())
        {
            string[] l = GameRun.Looks(game.PlayAfterGuide("click GameWindow/btns/Container/btn_buff", "wait 2",
                "click Page_Buff/GameObject/IncomeWindow/Buff1/Diamond", "click Page_Buff/GameObject/BG/Close", "wait 2", "look",
                "wait 6", "look", Tap, "look", Tap, "look", "wait 300", "look"));
            Assert.Contains("lab_money2: \"40\"", l[0]);
            Assert.Contains("\"Speed x2.00\"", l[0]);
            Assert.Contains("enemyZone/bossHp2 = 0.90", l[0]);
            // Six hits of 20 on the boss's 200 in 6 s: one a second instead of one in two.
            Assert.Contains("enemyZone/bossHp2 = 0.30", l[1]);
            Assert.Contains("enemyZone/bossHp2 = 0.25", l[2]);
            // A second tap starts the click buff, but the bought boost's rate stays in force.
            Assert.Contains("\"Speed x2.00\"", l[3]);
            Assert.Contains("\"Speed x1.00\"", l[4]);
        }
    }

    [Fact]
    public void EachItemDraggedOnThePlatformTakesASlotUntilItIsFull()
    {
        using (var game = new GameRun())
        {
            // Slot 0 holds the tutorial's pet (cell 1); level 5 opens all twelve cells: of eleven more pets, nine fill slots 1 to 9, two are refused.
            game.PlayAfterGuide();
            game.Edit(0, "IdleMerge_MaxThingLvlKey", "[5]", "IdleMerge_SceneThing_0_0", "[1,2,1,1,1,1,1,1,1,1,1,1]");
            string[] l = GameRun.Looks(game.Play(new[] { 0, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 }.SelectMany(i => new[] { "drag GameWindow/scene/actor/" + i + " GameWindow/scene/platform/pos/0", "look" })
                .Prepend("wait 3").ToArray()));
            Assert.Equal(new[] { 8, 7, 6, 5, 4, 3, 2, 1, 0, 0, 0 }, l.Select(b => Regex.Matches(b, @"platform/battle/\d/battleSp \[role_0\]").Count));
            Assert.Equal(new[] { 9, 10 }, Enumerable.Range(0, l.Length).Where(k => l[k].Contains("bg/content: \"The battlefield is full!\"")));
        }
    }
}
