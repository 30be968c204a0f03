using System;

/// <summary>
/// Signed big number: the digits sit in value and the sign in isP. The arithmetic runs on the
/// string methods of NumExpand, and every result that is zero has isP true.
/// </summary>
public class Num
{
    /// <summary>
    /// Digits without leading zeros, "0" for zero.
    /// </summary>
    public string value;
    /// <summary>
    /// True for a positive number or zero.
    /// </summary>
    public bool isP;

    public Num()
    {
        this.value = "0";
        this.isP = true;
    }

    public Num(int num)
    {
        this.value = Math.Abs((long)num).ToString();
        this.isP = num >= 0;
    }

    /// <summary>
    /// Strips leading zeros but keeps the sign as given, so NumExpand.ToNum(0) stays "0" with isP
    /// false; comparisons still read that as zero.
    /// </summary>
    public Num(string value, bool isP)
    {
        this.value = Clean(value);
        this.isP = isP;
    }

    public static Num operator +(Num a, Num b)
    {
        string x = Clean(a.value);
        string y = Clean(b.value);
        if (a.isP == b.isP)
        {
            return Make(x.Add(y), a.isP);
        }
        // Signs differ: the larger magnitude keeps its sign.
        return Make(x.Reduce(y), x.Compare(y) ? a.isP : b.isP);
    }

    public static Num operator -(Num a, Num b)
    {
        return a + new Num(b.value, !b.isP);
    }

    /// <summary>
    /// A negative multiplier flips the sign.
    /// </summary>
    public static Num operator *(Num a, int b)
    {
        return Make(Multiply(Clean(a.value), Math.Abs((long)b)), a.isP == (b >= 0));
    }

    /// <summary>
    /// Keeps two decimals of b: "12345" * 0.33f is 12345 * 33 / 100 = "4073".
    /// </summary>
    public static Num operator *(Num a, float b)
    {
        long hundredths = (long)Math.Round(b * 100d);
        string digits = Multiply(Clean(a.value), Math.Abs(hundredths));
        return Make(DivideTen(digits, 100), a.isP == (hundredths >= 0));
    }

    /// <summary>
    /// Drops one trailing digit per factor of ten (NumExpand.Divide); a number shorter than that
    /// gives 0.
    /// </summary>
    public static Num operator /(Num a, int b)
    {
        return Make(DivideTen(Clean(a.value), b < 0 ? -b : b), a.isP == (b >= 0));
    }

    /// <summary>
    /// Signed ratio from NumExpand.Divid1; a zero on either side gives 0.
    /// </summary>
    public static float operator /(Num a, Num b)
    {
        float ratio = Clean(a.value).Divid1(Clean(b.value));
        return Sign(a) * Sign(b) < 0 ? -ratio : ratio;
    }

    public static bool operator >(Num a, Num b)
    {
        return Cmp(a, b) > 0;
    }

    public static bool operator <(Num a, Num b)
    {
        return Cmp(a, b) < 0;
    }

    public static bool operator >=(Num a, Num b)
    {
        return Cmp(a, b) >= 0;
    }

    public static bool operator <=(Num a, Num b)
    {
        return Cmp(a, b) <= 0;
    }

    /// <summary>
    /// Two nulls are equal; null and a number are not.
    /// </summary>
    public static bool operator ==(Num a, Num b)
    {
        if (ReferenceEquals(a, b))
        {
            return true;
        }
        if (a is null || b is null)
        {
            return false;
        }
        return Cmp(a, b) == 0;
    }

    public static bool operator !=(Num a, Num b)
    {
        return !(a == b);
    }

    public static bool operator >(Num a, int b)
    {
        return a > new Num(b);
    }

    public static bool operator <(Num a, int b)
    {
        return a < new Num(b);
    }

    public static bool operator >=(Num a, int b)
    {
        return a >= new Num(b);
    }

    public static bool operator <=(Num a, int b)
    {
        return a <= new Num(b);
    }

    public static bool operator ==(Num a, int b)
    {
        return a == new Num(b);
    }

    public static bool operator !=(Num a, int b)
    {
        return !(a == b);
    }

    /// <summary>
    /// b is a digit string read as a positive number, e.g. coin &gt;= cost.value.
    /// </summary>
    public static bool operator >=(Num a, string b)
    {
        return a >= new Num(b, true);
    }

    public static bool operator <=(Num a, string b)
    {
        return a <= new Num(b, true);
    }

    public override bool Equals(object obj)
    {
        return obj is Num other && Cmp(this, other) == 0;
    }

    public override int GetHashCode()
    {
        if (Sign(this) == 0)
        {
            return 0;
        }
        return unchecked(Clean(this.value).GetHashCode() * 2 + (this.isP ? 1 : 0));
    }

    /// <summary>
    /// Shown form with units, e.g. "2.14B".
    /// </summary>
    public override string ToString()
    {
        return this.GetString();
    }

    /// <summary>
    /// Null or empty gives "0"; leading zeros are removed.
    /// </summary>
    private static string Clean(string digits)
    {
        if (string.IsNullOrEmpty(digits))
        {
            return "0";
        }
        string result = digits.TrimStart('0');
        return result.Length == 0 ? "0" : result;
    }

    /// <summary>
    /// Builds a result; zero always gets isP true.
    /// </summary>
    private static Num Make(string digits, bool isP)
    {
        Num num = new Num(digits, isP);
        num.isP = num.value == "0" || isP;
        return num;
    }

    /// <summary>
    /// -1, 0 or 1; a zero value is 0 whatever isP says.
    /// </summary>
    private static int Sign(Num num)
    {
        if (Clean(num.value) == "0")
        {
            return 0;
        }
        return num.isP ? 1 : -1;
    }

    private static int Cmp(Num a, Num b)
    {
        int signA = Sign(a);
        int signB = Sign(b);
        if (signA != signB)
        {
            return signA < signB ? -1 : 1;
        }
        if (signA == 0)
        {
            return 0;
        }
        string x = Clean(a.value);
        string y = Clean(b.value);
        int magnitude = x == y ? 0 : (x.Compare(y) ? 1 : -1);
        return signA * magnitude;
    }

    /// <summary>
    /// Ride in base-10000 parts, since Ride overflows an int once a digit times the factor passes
    /// int.MaxValue.
    /// </summary>
    private static string Multiply(string digits, long factor)
    {
        if (factor < 10000)
        {
            return digits.Ride((int)factor);
        }
        string result = "0";
        string zeros = "";
        while (factor > 0)
        {
            int part = (int)(factor % 10000);
            if (part != 0)
            {
                result = result.Add(digits.Ride(part) + zeros);
            }
            factor /= 10000;
            zeros += "0000";
        }
        return Clean(result);
    }

    /// <summary>
    /// NumExpand.Divide, guarded: fewer digits than the zeros dropped gives "0".
    /// </summary>
    private static string DivideTen(string digits, int divisor)
    {
        int drop = 0;
        for (int rest = divisor; rest >= 10; rest /= 10)
        {
            drop++;
        }
        if (digits.Length <= drop)
        {
            return "0";
        }
        return digits.Divide(divisor);
    }
}
