using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// Each page opened from its button or caller, checked by what it shows, closed by its close button
/// and by back; the window stack: back reaches the top window only, message windows stay off it.
/// </summary>
public class PageTests
{
    const string G = "click GameWindow/", Close = "/GameObject/BG/Close";

    /// <summary>Open from a GameWindow button, close button, open again, back: three looks.</summary>
    static string[] OpenClose(string button, string page) => new[]
    {
        G + button, "wait 1.2", "look", "click " + page + Close, "wait 1.2", "look", G + button, "wait 1.2", "back", "wait 1.2", "look",
    };

    static List<string> Looks(string output) => output.Split("== GameWindow").Skip(1).ToList();

    static void OpensAndCloses(List<string> looks, ref int i, string page, string content)
    {
        Assert.Contains("== " + page + " (top)\n", looks[i]);
        Assert.Contains(content, looks[i]);
        Assert.DoesNotContain("== " + page, looks[i + 1]);
        Assert.DoesNotContain("== " + page, looks[i + 2]);
        i += 3;
    }

    /// <summary>A look of the series shows the page on top, the next one (past its closer) does not.</summary>
    static void ComesAndCloses(List<string> looks, string page)
    {
        int i = looks.FindIndex(l => l.Contains("== " + page + " (top)"));
        Assert.True(i >= 0 && i + 1 < looks.Count, page + " never came");
        Assert.DoesNotContain("== " + page, looks[i + 1]);
    }

    /// <summary>The look shows one page showing under another on top.</summary>
    static void Over(string look, string under, string top) => Assert.Matches("== " + under + "\n(  .*\n)*== " + top + " \\(top\\)", look);

    static string[] Poll(int times, params string[] each) => Enumerable.Repeat(each, times).SelectMany(c => c).ToArray();

    [Fact]
    public void GameWindowButtonsMessagesAndTheWindowStack()
    {
        using (var game = new GameRun())
        {
            var c = new List<string> { G + "scene/actor/1" }; // the pet leaves battle: no battle pop-ups meanwhile
            // A locked tab's tip is a MessageTip, off the stack: back closes the page under it.
            c.AddRange(new[] { G + "btns/Container/btn_buff", "wait 1.2", "click Page_Buff/GameObject/TimeProps", "wait 0.5", "look", "back", "wait 1.2", "look", "wait 2", "look" });
            c.AddRange(OpenClose("btns/Container/btn_shop", "Page_Shop"));
            c.AddRange(OpenClose("btns/Container/btn_buff", "Page_Buff"));
            c.AddRange(OpenClose("btns/Container/btn_skill", "Page_Skill"));
            c.AddRange(OpenClose("right/rightGrid/btn_daily", "Page_Daily"));
            c.AddRange(OpenClose("right/rightGrid/btn_vip", "Page_Vip"));
            c.AddRange(OpenClose("scene/btn_addGrid", "Page_Vip"));
            c.AddRange(OpenClose("topPanel/top/btn_handbook", "Page_Illustration"));
            c.AddRange(OpenClose("topPanel/top/btn_player", "Page_Information"));
            c.AddRange(OpenClose("topPanel/top/money2", "Page_Diamonds"));
            // Two pages: back reaches the top one only.
            c.AddRange(new[] { G + "btns/Container/btn_shop", "wait 1.2", G + "btns/Container/btn_skill", "wait 1.2", "look", "back", "wait 1.2", "look", "back", "wait 1.2", "look" });
            // The skill help is a Page_Tips over Page_Skill: its confirm and back close it alone.
            c.AddRange(new[] { G + "btns/Container/btn_skill", "wait 1.2", "click Page_Skill/GameObject/BG/Tips", "wait 1.2", "look", "click Page_Tips/GameObject/Confirm", "wait 1.2", "look" });
            c.AddRange(new[] { "click Page_Skill/GameObject/BG/Tips", "wait 1.2", "back", "wait 1.2", "look", "back", "wait 1.2" });
            // A daily reward's GetMoneyWindow is on top and ignores back; it closes by itself.
            c.AddRange(new[] { G + "right/rightGrid/btn_daily", "wait 1.2", "click Page_Daily/GameObject/daily3/claim", "wait 0.5", "back", "wait 0.5", "look", "wait 3", "look", "back", "wait 1.2" });
            // A bought boost shows the BuffEffectWindow once the page has closed.
            c.AddRange(new[] { G + "btns/Container/btn_buff", "wait 1.2", "click Page_Buff/GameObject/IncomeWindow/Buff1/Diamond", "click Page_Buff" + Close, "wait 1.2", "look", "wait 3.5", "look" });
            var looks = Looks(game.PlayAfterGuide(c.ToArray()));

            Assert.Matches("== Page_Buff \\(top\\)\n(  .*\n)*== MessageTip\n  bg \\[Warning\\]\n  bg/content: \"Unlocks at level 4: Time Props\"", looks[0]);
            Assert.StartsWith(" (top)\n", looks[1]);
            Assert.Contains("== MessageTip", looks[1]);
            Assert.DoesNotContain("Page_Buff", looks[1]);
            Assert.DoesNotContain("MessageTip", looks[2]);
            int i = 3;
            OpensAndCloses(looks, ref i, "Page_Shop", "roleView/1/buy/money: \"114\"");
            OpensAndCloses(looks, ref i, "Page_Buff", "IncomeWindow/Buff1/Diamond/num: \"10\"");
            OpensAndCloses(looks, ref i, "Page_Skill", "Skill1/name: \"Income Boost\"");
            OpensAndCloses(looks, ref i, "Page_Daily", "daily3/desc: \"Sign in today\"");
            OpensAndCloses(looks, ref i, "Page_Vip", "");
            OpensAndCloses(looks, ref i, "Page_Vip", "");
            OpensAndCloses(looks, ref i, "Page_Illustration", "CharacterView/2/unlock/level: \"2\"");
            OpensAndCloses(looks, ref i, "Page_Information", "Name/Label: \"Player_");
            OpensAndCloses(looks, ref i, "Page_Diamonds", "");
            Over(looks[i], "Page_Shop", "Page_Skill");
            Assert.Contains("== Page_Shop (top)", looks[i + 1]);
            Assert.DoesNotContain("Page_Skill", looks[i + 1]);
            Assert.StartsWith(" (top)\n", looks[i + 2]);
            i += 3;
            Over(looks[i], "Page_Skill", "Page_Tips");
            Assert.Contains("== Page_Tips (top)\n  GameObject/Content: \"Defeat bosses to earn skill points", looks[i]);
            Assert.Contains("== Page_Skill (top)\n", looks[i + 1]);
            Assert.DoesNotContain("Page_Tips", looks[i + 1] + looks[i + 2]);
            Over(looks[i + 3], "Page_Daily", "GetMoneyWindow");
            Assert.Contains("== Page_Daily (top)", looks[i + 4]);
            Assert.DoesNotContain("GetMoneyWindow", looks[i + 4]);
            Assert.Contains("== BuffEffectWindow\n  eff_buff_jinbi_1/Texture/txt: \"Speed x2\"", looks[i + 5]);
            Assert.DoesNotContain("BuffEffectWindow", looks[i + 6]);
        }
    }

    [Fact]
    public void BattleAndOfflinePagesComeAndClose()
    {
        using (var game = new GameRun())
        {
            // The pet in battle wins the first boss: Page_Victory, closed by its button; it loses the
            // next: Page_Defeat, closed by back; and after the retreat once more, closed by its Drop.
            var c = new List<string>(Poll(150, "wait 1", "look", "click Page_Victory" + Close, "back"));
            c.Add("click #");
            c.AddRange(Poll(100, "wait 1", "look", "click Page_Defeat/GameObject/Drop"));
            string[] rounds = game.PlayAfterGuide(c.ToArray()).Split("no object at #");
            ComesAndCloses(Looks(rounds[0]), "Page_Victory");
            ComesAndCloses(Looks(rounds[0]), "Page_Defeat");
            ComesAndCloses(Looks(rounds[1]), "Page_Defeat");
            Assert.Contains("== Page_Victory (top)\n  GameObject/BG/Level: \"1\"\n  GameObject/Gem/num: \"1\"\n  GameObject/Coin/num: \"300\"", rounds[0]);
            // Coming back after time away: Page_Offline, closed by its button, and the next time by back.
            game.Edit(1000);
            List<string> looks = Looks(game.Play(Poll(8, "wait 1", "look", "click Page_Offline" + Close)));
            ComesAndCloses(looks, "Page_Offline");
            Assert.Contains("GameObject/Money: \"", looks.First(l => l.Contains("== Page_Offline")));
            game.Edit(1000);
            ComesAndCloses(Looks(game.Play(Poll(8, "wait 1", "look", "back"))), "Page_Offline");
        }
    }

    [Fact]
    public void LevelFourPagesNewRoleFixedAndAward()
    {
        using (var game = new GameRun())
        {
            var c = new List<string> { G + "scene/actor/1", G + "btns/Container/btn_shop", "wait 1.2" };
            c.AddRange(Poll(4, "click Page_Shop/GameObject/roleView/2/buy", "wait 0.5"));
            // Four level-2 pets bought with diamonds, merged up to level 4: Page_NewRole, closed by its button, then by back.
            c.AddRange(new[] { "click Page_Shop" + Close, "wait 7", "drag GameWindow/scene/actor/2 GameWindow/scene/actor/3", "wait 2.5", "look", "click Page_NewRole/GameObject/Close", "wait 1.2", "look" });
            c.AddRange(new[] { "drag GameWindow/scene/actor/0 GameWindow/scene/actor/4", "drag GameWindow/scene/actor/3 GameWindow/scene/actor/4", "wait 2.5", "look", "back", "wait 1.2", "look" });
            // The gift package: its MessageTip, then Page_Fixed, closed by back.
            c.AddRange(Poll(25, "wait 1", "look", "back"));
            c.Add("click #");
            c.AddRange(OpenClose("right/rightGrid/btn_rank", "Page_Rank"));
            c.AddRange(OpenClose("right/rightGrid/btn_spin", "Page_Roulette"));
            c.AddRange(OpenClose("btns/Container/btn_achievement", "Page_Task"));
            c.AddRange(OpenClose("topPanel/top/money1", "Page_Buff"));
            // A spin paid with diamonds ends on Page_Award.
            c.AddRange(new[] { G + "right/rightGrid/btn_spin", "wait 1.2", "click Page_Roulette/GameObject/Diamond", "wait 6", "look", "click Page_Award" + Close, "wait 1.2", "look" });
            string[] parts = game.PlayAfterGuide(c.ToArray()).Split("no object at #");

            List<string> looks = Looks(parts[0]);
            Assert.Contains("== Page_NewRole (top)\n  GameObject/Role/Role/Sprite [role_3]\n  GameObject/Role/Role/Data/Label: \"3\"", looks[0]);
            Assert.DoesNotContain("Page_NewRole", looks[1]);
            Assert.Contains("== Page_NewRole (top)\n  GameObject/Role/Role/Sprite [role_4]", looks[2]);
            Assert.DoesNotContain("Page_NewRole", looks[3]);
            Assert.Contains(looks, l => l.Contains("== MessageTip\n  bg [Warning_2]\n  bg/content: \"A gift package has arrived!\""));
            ComesAndCloses(looks, "Page_Fixed");
            looks = Looks(parts[1]);
            int i = 0;
            OpensAndCloses(looks, ref i, "Page_Rank", "listView/0/name: \"Player_");
            OpensAndCloses(looks, ref i, "Page_Roulette", "award1/Label: \"1 hour of coins\"");
            OpensAndCloses(looks, ref i, "Page_Task", "taskView/0/desc: \"Get 3 pets of level 2\"");
            OpensAndCloses(looks, ref i, "Page_Buff", "TimeWindow/shop1/diamond/num: \"20\"");
            Assert.Contains("== Page_Award (top)\n", looks[i]);
            Assert.Contains("GameObject/Award1/AwardLabel: \"", looks[i]);
            Assert.DoesNotContain("Page_Award", looks[i + 1]);
        }
    }

    [Fact]
    public void LoadingAndTutorialWindowsIgnoreBack()
    {
        using (var game = new GameRun())
        {
            string[] parts = game.Play("wait 0.3", "look", "back", "wait 5", "look", "back", "wait 0.5", "look", "click TalkWindow/bg", "wait 3", "look").Split("clicked TalkWindow/bg");
            Assert.StartsWith("== LoadingWindow (top)\n", parts[0]);
            Assert.Contains("bottom/Label: \"loading...", parts[0]);
            Assert.Equal(2, parts[0].Split("== TalkWindow (top)\n  bottom_left/tw_talkBg/content: \"Welcome!").Length - 1);
            Assert.Contains("== GuideWindow (top)", parts[1]);
            Assert.DoesNotContain("TalkWindow", parts[1]);
        }
    }
}
