using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The large numbers, the tables and the saved money, through the first commit's own code.</summary>
public class CoreTests
{
    [Fact]
    public void LargeNumberArithmetic()
    {
        // Carry runs through all 21 nines, so the sum grows to 22 digits.
        Assert.Equal("1000000000000000000001", SLongNumberCalculator.add("999999999999999999999", "2"));
        Assert.Equal("999999999999999999999", SLongNumberCalculator.sub("1000000000000000000001", "2"));
        Assert.Equal("121932631112635269", SLongNumberCalculator.multiply("123456789", "987654321"));
        // A float factor still gives a whole-number string: 300 × 0.5 = 150.
        Assert.Equal("150", SLongNumberCalculator.multiply("300", 0.5f));
        Assert.Equal(1, SLongNumberCalculator.num1BiggerThanNum2("1000", "999"));
        Assert.Equal(-1, SLongNumberCalculator.num1BiggerThanNum2("998", "999"));
    }

    [Fact]
    public void UnitDisplay()
    {
        var t = new SLongUnitTransform();
        t.init();
        Assert.Equal("999", t.Transform("999"));
        Assert.Equal("1.2M", t.Transform("1234567"));
        // 17 digits: 12,345,678,901,234,567 shows as 12.3 of the 10^15 unit, aa.
        Assert.Equal("12.3aa", t.Transform("12345678901234567"));
        Assert.Equal("1000", t.GetUnitIntFormat("K"));
        // Past the last unit (zz, 10^2040) the digits before it grow.
        Assert.Equal("1000.0zz", t.Transform("1" + new string('0', 2043)));
        t.init(SLongUnitTransform.TransformType.Six);
        // Six keeps up to six digits with commas, so 1,234,567 shows as 1,234K.
        Assert.Equal("1,234K", t.Transform("1234567"));
        Assert.Equal("100,000zz", t.Transform("1" + new string('0', 2045)));
        // 10^2046 is 1,000,000 of zz, and the thousands go into K before zz.
        Assert.Equal("1,000Kzz", t.Transform("1" + new string('0', 2046)));
    }

    [Fact]
    public void TablesLoadFromTheShippedJson()
    {
        Assert.Single(GameSettingList.inst.list);
        TableThing first = TableThingList.inst.list[0];
        Assert.Equal(1, first.id);
        Assert.False(string.IsNullOrEmpty(TableDescriptionList.inst.list[5].desc));
    }

    [Fact]
    public void SavedMoneyIsReadBackByInit()
    {
        // A fresh directory per run, so Init starts from an empty save.
        string dir = Path.Combine(Path.GetTempPath(), "game-money-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        PlayerPrefs.Reload(); // not the in-process game's save, when it ran first
        var money = new SLongMoneyManager();
        money.Init();
        money.AddMoney("12345678901234567890", SLongMoneyManager.MoneyType.Diamond);
        money.Save();
        // Written to disk and reloaded, so the second manager reads the file and not in-memory
        // values.
        PlayerPrefs.Save();
        PlayerPrefs.Reload();
        var again = new SLongMoneyManager();
        again.Init();
        Assert.Equal("12345678901234567890", again.GetMoney(SLongMoneyManager.MoneyType.Diamond));
        Directory.Delete(dir, true);
    }
}
