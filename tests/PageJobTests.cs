/*
 * Plays each page's own job from its buttons after the tutorial and checks three things: the looks
 * the host prints, the "clicked" or "refused" line it writes for each click, and the money labels.
 * Most tests run the game twice on the same save folder. Between runs they use GameRun.Edit to set
 * the level, the money or the date in PlayerPrefs, so the second Play is a restart from that
 * state. ReachLevel3 is a shared command prefix that spends 16 of the 50 starting diamonds on two
 * shop pets.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>The pages' own jobs, played from their buttons after the tutorial.</summary>
public class PageJobTests
{
    /// <summary>
    /// Path prefixes for the GameWindow button bar and the shop's rows; a row number is appended
    /// before "/buy".
    /// </summary>
    const string Btns = "GameWindow/btns/Container/", Shop = "Page_Shop/GameObject/roleView/";

    /// <summary>Two level-2 pets bought with diamonds and merged: level 3 unlocks the tasks and the lucky spin.</summary>
    static readonly string[] ReachLevel3 =
    {
        "click " + Btns + "btn_shop", "wait 2", "click " + Shop + "2/buy", "click " + Shop + "2/buy", "click Page_Shop/GameObject/BG/Close", "wait 2",
        "click GameWindow/scene/actor/0", "click GameWindow/scene/actor/2", "wait 4", "drag GameWindow/scene/actor/2 GameWindow/scene/actor/0", "wait 4",
        "click Page_NewRole/GameObject/Close", "wait 4",
    };

    static long Money(string look, string label = "lab_money1")
    {
        // Takes the first label match with digits and commas and drops the commas, so "1,383"
        // reads as 1383. If the label is missing, the empty group makes long.Parse throw, which
        // fails the test.
        return long.Parse(Regex.Match(look, label + ": \"([0-9,]+)\"").Groups[1].Value.Replace(",", ""));
    }

    [Fact]
    public void ShopRowsShowTheirPriceKindAndBuyOntoTheGrid()
    {
        using (var game = new GameRun())
        {
            // The tutorial leaves 50 diamonds; row 2 is priced in diamonds at 8, so buying it
            // shows 42, and the new pet is found by its sprite name.
            string[] looks = GameRun.Looks(game.PlayAfterGuide("click " + Btns + "btn_shop", "wait 2", "look", "click " + Shop + "2/buy", "wait 2", "look"));
            Assert.Contains("roleView/1/buy/type [ui_common_icon_coin]", looks[0]);
            Assert.Contains("roleView/2/buy/type [ui_common_icon_diamond]", looks[0]);
            Assert.Contains("roleView/2/buy/money: \"8\"", looks[0]);
            Assert.Contains("lab_money2: \"42\"", looks[1]);
            Assert.Contains("battleSp [role_-1002]", looks[1]);

            // At level 6: level 4 is the ad slot, 5 costs diamonds, 6 is locked until level 8.
            game.Edit(0, "IdleMerge_MaxThingLvlKey", "[6]", "IdleMerge_Moneys", "{\"0\":\"0\",\"1\":\"42\"}");
            // The restart has 0 coins and 42 diamonds. Row 1, priced in coins, shows a gray button
            // and its click is refused. Row 5 costs 25, so the first click leaves 17, and the
            // second click, with 17 below 25, opens Page_Diamonds.
            string output = game.Play("wait 3", "click " + Btns + "btn_shop", "wait 2", "look", "click " + Shop + "1/buy",
                "click " + Shop + "5/buy", "wait 1", "click " + Shop + "5/buy", "wait 2", "look");
            looks = GameRun.Looks(output);
            Assert.Contains("roleView/4/buy/type [ui_common_icon_tv]", looks[0]);
            Assert.Contains("roleView/5/buy/money: \"25\"", looks[0]);
            Assert.Contains("roleView/6/buy/money: \"LV 8\"", looks[0]);
            Assert.Contains("roleView/1/buy [ui_common_button_gray]", looks[0]);
            Assert.Contains("refused " + Shop + "1/buy", output);
            Assert.Contains("lab_money2: \"17\"", looks[1]);
            Assert.Contains("== Page_Diamonds (top)", looks[1]);
        }
    }

    [Fact]
    public void DiamondBoostsRunForTheirTimeAndShowTheirNotice()
    {
        using (var game = new GameRun())
        {
            const string Buy2 = "click Page_Buff/GameObject/IncomeWindow/Buff2/Diamond";
            // Buff1 costs 10 diamonds (50 to 40). After a 1 s wait its timer reads 00:04:5x, just
            // under five minutes.
            string[] looks = GameRun.Looks(game.PlayAfterGuide("click " + Btns + "btn_buff", "wait 2", "click Page_Buff/GameObject/IncomeWindow/Buff1/Diamond", "wait 1", "look",
                "click Page_Buff/GameObject/BG/Close", "wait 1.5", "look", "click " + Btns + "btn_buff", "wait 2", Buy2, Buy2, Buy2, Buy2, Buy2, "wait 1", "look"));
            Assert.Contains("Buff1/Label: \"00:04:5", looks[0]);
            Assert.Contains("lab_buffTime: \"Speed x2.00\"", looks[0]);
            Assert.Contains("lab_money2: \"40\"", looks[0]);
            // The speed notice is looked for only after the page has closed.
            Assert.Contains("== BuffEffectWindow", looks[1]);
            Assert.Contains("txt: \"Speed x2\"", looks[1]);
            // Five quick clicks on Buff2 from 40 diamonds: its timer shows about twenty minutes
            // with coins x3, and a click that is short of diamonds opens Page_Diamonds.
            Assert.Contains("Buff2/Label: \"00:19:5", looks[2]);
            Assert.Contains("lab_buffTime: \"Coins x3.00\"", looks[2]);
            Assert.Contains("== Page_Diamonds (top)", looks[2]);
        }
    }

    [Fact]
    public void TimePropsPayTheirHoursOfIncomeAtOnce()
    {
        using (var game = new GameRun())
        {
            const string Time = "click Page_Buff/GameObject/TimeWindow/";
            game.PlayAfterGuide();
            // Level 4 is where Time Props unlock, so the restart can open that tab from the coin
            // counter.
            game.Edit(0, "IdleMerge_MaxThingLvlKey", "[4]");
            string[] looks = GameRun.Looks(game.Play("wait 3", "click GameWindow/topPanel/top/money1", "wait 2", "look", Time + "shop1/diamond", "wait 4", "look",
                Time + "shop2/diamond", "wait 1", "look"));
            // 36,000 is one hour of income at the 10 coins a second that one level-2 pet earns:
            // 3,600 × 10. The extra 100 in the range allows for income earned during the waits.
            Assert.Contains("shop1/money: \"36,000\"", looks[0]);
            Assert.InRange(Money(looks[1]) - Money(looks[0]), 36000, 36100);
            // shop1 costs 20 diamonds (50 to 30). shop2 is then clicked with 30 left and opens
            // Page_Diamonds.
            Assert.Contains("lab_money2: \"30\"", looks[1]);
            Assert.Contains("== Page_Diamonds (top)", looks[2]);
        }
    }

    [Fact]
    public void SkillUpgradesSpendTheirPointsOnce()
    {
        using (var game = new GameRun())
        {
            const string Skill = "Page_Skill/GameObject/";
            game.PlayAfterGuide();
            // Sets 793 coins, 50 diamonds and 4 skill points (money kind 2) before the restart.
            game.Edit(0, "IdleMerge_Moneys", "{\"0\":\"793\",\"1\":\"50\",\"2\":\"4\"}");
            string output = game.Play("wait 3", "click " + Btns + "btn_skill", "wait 2", "click " + Skill + "Skill1/buy", "click " + Skill + "Skill2/buy",
                "click " + Skill + "Skill1/buy", "click " + Skill + "Skill1/buy", "look");
            Assert.Contains("Skill1/level/level: \"20%\"", output);
            Assert.Contains("Skill1/buy/money: \"3\"", output);
            Assert.Contains("Skill2/level/level: \"5%\"", output);
            // The four points reach 0, so a later Skill1 click is refused and its level stays at
            // 20%.
            Assert.Contains("SkillPoint/Label: \"0\"", output);
            Assert.Contains("refused " + Skill + "Skill1/buy", output);
            // A saved level past the table's last row (level 5) loads as the last row.
            string prefs = System.IO.Path.Combine(game.SaveDir, "PlayerPrefs.json");
            // Works on the raw JSON text: the Replace only changes something if the save holds
            // Skill1's level written exactly as 2, and otherwise the next assertion fails.
            System.IO.File.WriteAllText(prefs, System.IO.File.ReadAllText(prefs).Replace("\"IdleMerge_SkillLvl_0_1\":2", "\"IdleMerge_SkillLvl_0_1\":9"));
            output = game.Play("wait 3", "click " + Btns + "btn_skill", "wait 2", "look");
            Assert.Contains("Skill1/level/level: \"100%\"", output);
        }
    }

    [Fact]
    public void DiamondSpinStopsOnAPrizeAndGrantsIt()
    {
        using (var game = new GameRun())
        {
            // ReachLevel3 leaves 34 diamonds, and the diamond spin costs 10, leaving 24.
            string[] looks = GameRun.Looks(game.PlayAfterGuide(ReachLevel3.Concat(new[] { "click GameWindow/right/rightGrid/btn_spin", "wait 2",
                "click Page_Roulette/GameObject/Diamond", "wait 6", "look", "click Page_Award/GameObject/Confirm", "wait 4", "look" }).ToArray()));
            Assert.Contains("lab_money2: \"24\"", looks[0]);
            Assert.Contains("== Page_Award", looks[0]);
            // The prize is read from the page, so each case checks only that prize's own effect,
            // and a label outside the list fails the test.
            string prize = Regex.Match(looks[0], "AwardLabel: \"([^\"]+)\"").Groups[1].Value;
            switch (prize)
            {
                // One hour at 10 coins a second is 36,000, and ten minutes is 600 × 10 = 6,000.
                // Coins above these show that the prize was paid.
                case "1 hour of coins": Assert.True(Money(looks[1]) > 36000); break;
                case "10 minutes of coins": Assert.True(Money(looks[1]) > 6000); break;
                // 24 left after the spin plus 20 won gives 44.
                case "20 diamonds": Assert.Contains("lab_money2: \"44\"", looks[1]); break;
                case "A gift box": Assert.Contains("Award1/Level", looks[0]); break;
                case "Coins x5 for 2 minutes": Assert.Contains("Coins x5.00", looks[1]); break;
                case "Speed x2 for 2 minutes": Assert.Contains("Speed x2.00", looks[1]); break;
                default: Assert.Fail("no prize shown: " + prize); break;
            }
        }
    }

    [Fact]
    public void DailyTaskIsClaimedOnceAndSignInCountsOnANewDay()
    {
        using (var game = new GameRun())
        {
            const string Open = "click GameWindow/right/rightGrid/btn_daily", Claim = "click Page_Daily/GameObject/daily3/claim";
            string output = game.PlayAfterGuide(Open, "wait 2", "look", Claim, "wait 3", "look", Claim);
            string[] looks = GameRun.Looks(output);
            // daily3 is the sign-in task, already complete after the tutorial. Its claim pays
            // about 1,000 coins, and the range allows for income during the wait.
            Assert.Contains("daily3/total/Label: \"1/1\"", looks[0]);
            Assert.InRange(Money(looks[1]) - Money(looks[0]), 1000, 1100);
            Assert.Contains("refused Page_Daily/GameObject/daily3/claim", output);
            // The claim is kept in the save, so a restart on the same day still refuses it.
            Assert.Contains("refused Page_Daily/GameObject/daily3/claim", game.Play("wait 3", Open, "wait 2", Claim));

            // Setting the saved Date key to an earlier day makes the next start count as a new
            // day, so the same claim is accepted.
            game.Edit(0, "Date", "2020-01-01");
            Assert.Contains("clicked Page_Daily/GameObject/daily3/claim", game.Play("wait 3", Open, "wait 2", Claim));
        }
    }

    [Fact]
    public void TasksCountNewPetsAndPayOnceClaimed()
    {
        using (var game = new GameRun())
        {
            const string Row = "Page_Task/GameObject/taskView/";
            string output = game.PlayAfterGuide(ReachLevel3.Concat(new[] { "click " + Btns + "btn_achievement", "wait 2", "look",
                "click " + Row + "0/claim", "wait 1", "look", "click " + Row + "0/claim" }).ToArray());
            string[] looks = GameRun.Looks(output);
            // Level 2: one merged in the tutorial, two bought; level 3: one merged.
            Assert.Contains("taskView/0/total/Label: \"3/3\"", looks[0]);
            // Row 1 counts level-3 pets toward 2, and only one is made by ReachLevel3's merge.
            Assert.Contains("taskView/1/total/Label: \"1/2\"", looks[0]);
            Assert.Contains("taskView/0/type [ui_common_icon_diamond]", looks[0]);
            Assert.Contains("lab_money2: \"34\"", looks[0]);
            // Row 0's diamond reward is 5: from 34 to 39. The second claim on the same row is
            // refused.
            Assert.Contains("lab_money2: \"39\"", looks[1]);
            Assert.Contains("refused " + Row + "0/claim", output);
        }
    }

    [Fact]
    public void OfflineEarningsShowPastTheThresholdAndPay()
    {
        using (var game = new GameRun())
        {
            game.PlayAfterGuide();
            // Thirty seconds away is below the threshold, so no Page_Offline opens.
            game.Edit(30);
            string below = game.Play("wait 6", "look");
            Assert.DoesNotContain("Page_Offline", below);
            Assert.True(Money(below) >= 793 + 300);

            game.Edit(1000);
            string[] looks = GameRun.Looks(game.Play("wait 3", "look", "click Page_Offline/GameObject/Diamond", "wait 3", "look"));
            // 1,000 s at 10 coins a second is 10,000, and the pattern also allows one more
            // second's worth, 10,010.
            Assert.Matches("GameObject/Money: \"10,0[01]0\"", looks[0]);
            // The diamond choice pays three times the shown 10,000, for 10 of the 50 diamonds.
            Assert.InRange(Money(looks[1]) - Money(looks[0]), 30000, 30100);
            Assert.Contains("lab_money2: \"40\"", looks[1]);

            // Taps again while it closes pay nothing more.
            game.Edit(100000);
            looks = GameRun.Looks(game.Play("wait 3", "look", "click Page_Offline/GameObject/BG/Close", "click Page_Offline/GameObject/BG/Close",
                "click Page_Offline/Shadow", "wait 3", "look"));
            // 100,000 s would be 1,000,000 coins, but the page shows 72,000, which is 7,200 s at
            // 10 a second. Closing pays the shown amount once.
            Assert.Contains("GameObject/Money: \"72,000\"", looks[0]);
            Assert.InRange(Money(looks[1]) - Money(looks[0]), 72000, 72100);
        }
    }

    [Fact]
    public void PlayerPageShowsNameAndIncomeAndKeepsTheSoundChoice()
    {
        using (var game = new GameRun())
        {
            const string Open = "click GameWindow/topPanel/top/btn_player", Win = "click Page_Information/GameObject/Window/";
            string[] looks = GameRun.Looks(game.PlayAfterGuide(Open, "wait 2", "look", Win + "Music/Btn", Win + "Sound/Btn", "look"));
            Assert.Matches("Name/Label: \"Player_\\d+\"", looks[0]);
            // Income is 10 coins a second, as shown next to the money label.
            Assert.Contains("Money/Label1: \"10/\"", looks[0]);
            Assert.Contains("Music/Btn [ui_information_button_on]", looks[0]);
            Assert.Contains("Music/Btn [ui_information_button_off]", looks[1]);
            Assert.Contains("Sound/Btn [ui_information_button_off]", looks[1]);
            // A restart on the same folder still shows both switches off, so the choices are
            // stored in the save.
            string again = game.Play("wait 3", Open, "wait 2", "look");
            Assert.Contains("Music/Btn [ui_information_button_off]", again);
            Assert.Contains("Sound/Btn [ui_information_button_off]", again);
        }
    }

    [Fact]
    public void HandbookTabsShowTheLevelsReached()
    {
        using (var game = new GameRun())
        {
            // Forty seconds lets the level-1 battles run on. The handbook shows pets up to the
            // tutorial's level 2, and its level tab shows only level 1.
            string[] looks = GameRun.Looks(game.PlayAfterGuide("wait 40", "click GameWindow/topPanel/top/btn_handbook", "wait 2", "look",
                "click Page_Illustration/GameObject/Level", "wait 1", "look"));
            Assert.Contains("CharacterView/2/unlock/role [role_2]", looks[0]);
            Assert.DoesNotContain("CharacterView/3/unlock", looks[0]);
            Assert.Contains("LevelView/1/unlock/level: \"1\"", looks[1]);
            Assert.DoesNotContain("LevelView/2/unlock", looks[1]);
        }
    }
}
