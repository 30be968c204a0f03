/*
 * Checks Num, which keeps the digits in value and the sign in isP. The tests cover signed addition
 * and subtraction, multiplication by ints and floats, division by powers of ten and by another
 * Num, comparisons with Num, int and digit strings, the unit display from thousands up, and a save
 * through DataMgr.
 */
using Newtonsoft.Json;
using Xunit;

/// <summary>Num over NumExpand's string arithmetic: the coins, gems and hit points of the game.</summary>
public class NumTests
{
    static Num N(int n) => new Num(n);

    [Fact]
    public void AddsAndSubtractsAcrossSigns()
    {
        // 5 + -8 crosses to -3. 100 - 100 gives "0" with isP true, and 999 + 1 carries to 1000.
        Assert.Equal("-3", (N(5) + N(-8)).ToString());
        Assert.Equal("3", (N(-5) - N(-8)).ToString());
        Num zero = N(100) - N(100);
        Assert.Equal("0", zero.value);
        Assert.True(zero.isP);
        Assert.Equal("1000", (new Num("999", true) + N(1)).value);
    }

    [Fact]
    public void MultipliesByIntAndFloatKeepingTwoDecimals()
    {
        Assert.Equal("-30", (N(10) * -3).ToString());
        // 12345 × 0.33 is 4073.85, and value keeps 4073.
        Assert.Equal("107", (N(100) * 1.07f).value);
        Assert.Equal("4073", (N(12345) * 0.33f).value);
    }

    [Fact]
    public void DividesByPowersOfTenAndByNum()
    {
        // Dividing by 1000 drops three digits, and 5 / 100 gives "0". Num by Num gives a float
        // that keeps the sign: 30 / 120 = 0.25.
        Assert.Equal("123", (N(123456) / 1000).value);
        Assert.Equal("0", (N(5) / 100).value);
        Assert.Equal(0.25f, N(30) / N(120), 3);
        Assert.True(N(-30) / N(120) < 0);
    }

    [Fact]
    public void ComparesWithNumIntAndDigitString()
    {
        Assert.True(N(-5) < N(3));
        Assert.True(N(-5) < -4);
        Assert.True(N(12) >= "12");
        Assert.False(N(11) >= "12");
        Assert.True(0.ToNum() == 0);
        // A default Num is not above 0, and a Num compares unequal to null.
        Assert.False(new Num() > 0);
        Assert.True(N(7) != null);
    }

    [Fact]
    public void ShowsUnitsFromThousands()
    {
        // 2144444444 shows as 2.14B, cut to two decimals. A 1 with ninety zeros shows as 1zz, and
        // -1500 as -1.5K.
        Assert.Equal("2.14B", N(2144444444).ToString());
        Assert.Equal("999", N(999).ToString());
        Assert.Equal("1zz", new Num("1" + new string('0', 90), true).ToString());
        Assert.Equal("-1.5K", N(-1500).ToString());
    }

    [Fact]
    public void SavesAndLoadsThroughDataMgr()
    {
        RuleSetup.Fresh();
        // The saved value comes back as the digits "123456789" with isP false, and a missing key
        // reads as 0.
        DataMgr.Instance.Set("coin", N(-123456789));
        Num back = DataMgr.Instance.Get<Num>("coin");
        Assert.Equal("123456789", back.value);
        Assert.False(back.isP);
        Assert.Equal("0", DataMgr.Instance.Get<Num>("nothing").value);
        Assert.Equal(JsonConvert.SerializeObject(N(5)), JsonConvert.SerializeObject(JsonConvert.DeserializeObject<Num>(JsonConvert.SerializeObject(N(5)))));
    }
}
