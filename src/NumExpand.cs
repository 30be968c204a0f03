/*
 * Performs arithmetic on non-negative whole numbers stored as decimal digit strings, so values are
 * not limited by built-in numeric types. Add, Reduce and Ride work from the last digit to the
 * first, carrying into or borrowing from the preceding cell. Reduce calls Compare to put the
 * larger operand first. getString turns a digit string into a short display value with a unit
 * suffix, and the Num helpers add a sign flag.
 */
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// 大数扩充
/// </summary>
public static class NumExpand
{
    /// <summary>
    /// Pads the shorter operand with leading zeros so both align by index, then adds column by
    /// column. The first cell is never split, so a final carry is inserted as two digits. Example:
    /// "95"+"7" pads to "07"; 5+7=12 keeps 2 and carries 1; 9+0+1=10 gives "102".
    /// </summary>
    public static string Add(this string strNum1, string strNum2)
    {
        int maxlength = strNum1.Length > strNum2.Length ? strNum1.Length : strNum2.Length;//最大长度
        int[] addResult;

        //根据长度不同选择补0操作
        if (strNum1.Length > strNum2.Length)
        {
            StringBuilder stringBuilder = new StringBuilder(5);
            stringBuilder.Append(strNum2);
            for (int i = 0; i < strNum1.Length - strNum2.Length; i++)
            {
                stringBuilder.Insert(0, '0');
            }
            strNum2 = stringBuilder.ToString();
        }
        else
        {
            StringBuilder stringBuilder = new StringBuilder(5);
            stringBuilder.Append(strNum1);
            for (int i = 0; i < strNum2.Length - strNum1.Length; i++)
            {
                stringBuilder.Insert(0, '0');
            }
            strNum1 = stringBuilder.ToString();
        }
        //创建一个临时的结果数组，数组长度与最大长度相等
        addResult = new int[maxlength];


        //临时的数组赋值为0
        for (int i = 0; i < maxlength; i++)
            addResult[i] = 0;

        //结果
        StringBuilder lineResult = new StringBuilder(5);

        //从最低为开始相加
        for (int i = maxlength - 1; i >= 0; i--)
        {
            addResult[i] += int.Parse(strNum1[i].ToString()) + int.Parse(strNum2[i].ToString());
            if (addResult[i] >= 10 && i >= 1)
            {
                addResult[i - 1] += addResult[i] / 10;
                addResult[i] %= 10;
            }
            lineResult.Insert(0, addResult[i]);
        }
        return lineResult.ToString();
    }
    /// <summary>
    /// Subtracts the smaller operand, chosen by Compare, from the larger, so the result is the
    /// unsigned size of the difference. Example: "1" and "100" become "100" minus "001"; two
    /// borrows give "099", which is trimmed to "99".
    /// </summary>
    public static string Reduce(this string num1, string num2)
    {
       string strNum1 = Compare(num1,num2) ? num1 : num2; 
       string strNum2 = Compare(num1,num2) ? num2 : num1; 
        int maxlength = strNum1.Length;//最大长度

        StringBuilder stringBuilder = new StringBuilder(5);
        //根据长度不同选择补0操作
        stringBuilder.Append(strNum2);
        for (int i = 0; i < strNum1.Length - strNum2.Length; i++)
        {
            stringBuilder.Insert(0, '0');
        }
        strNum2 = stringBuilder.ToString();



        //创建一个临时的结果数组，数组长度与最大长度相等
        int[] minResult = new int[maxlength];


        //临时的数组赋值为0
        for (int i = 0; i < maxlength; i++)
            minResult[i] = 0;

        //结果
        StringBuilder lineResult = new StringBuilder(5);

        //从最低为开始相加
        for (int i = maxlength - 1; i >= 0; i--)
        {
            minResult[i] = minResult[i]+(int.Parse(strNum1[i].ToString()) - int.Parse(strNum2[i].ToString()));


            // A negative column borrows one from the preceding cell and adds ten. The first column
            // has nothing to borrow from.
            if (minResult[i] < 0)
            {
                if (i >= 1)
                {
                    minResult[i - 1] --;
                    minResult[i] = 10 + minResult[i];
                }
            }
            lineResult.Insert(0,minResult[i]);
        }
         // Drops leading zeros left by borrowing; an all-zero result, as for equal operands,
         // becomes "0".
         StringBuilder resultString = new StringBuilder(5);
         bool isFirstZero = true;
         for(int i=0;i < lineResult.Length;i++){
            if(lineResult[i] != '0'){
                isFirstZero = false;
            }
            if(!isFirstZero){
                resultString.Append(lineResult[i]);
            }
         }
        if(resultString.Length == 0){
            resultString.Append("0");
        }
        return resultString.ToString();
    }

    /// <summary>
    /// Returns "0" for an empty or all-zero string, and returns the input unchanged when it starts
    /// with a nonzero digit.
    /// </summary>
    static string removeFrontZero(string number)
    {
        StringBuilder lineResult = new StringBuilder(5);
        if(number.Length == 0){return "0";}
        if(number[0] != '0'){return number;}
        bool isFirstZero = true;
        for(int i=0;i < number.Length;i++){
            if(number[i] != '0'){
                isFirstZero = false;
            }
            if(!isFirstZero){lineResult.Append(number[i]);}
        }
        if(lineResult.Length == 0){
            lineResult.Append("0");
        }
      return lineResult.ToString();
    }

    /// <summary>
    /// True when strNum1 is greater than or equal to strNum2. Length decides first, so inputs must
    /// have no leading zeros. At equal length the first differing digit decides, and identical
    /// strings give true.
    /// </summary>
    public static bool Compare(this string strNum1, string strNum2)
    {
        if (strNum1.Length > strNum2.Length)
            return true;
        if (strNum1.Length < strNum2.Length)
            return false;

        for (int i = 0; i < strNum1.Length; i++)
        {
            if (strNum1[i] != strNum2[i])
            {
               return int.Parse(strNum1[i].ToString()) >= int.Parse(strNum2[i].ToString());
            }
        }
        return true;
    }

     /// <summary>
     /// Like Compare, but the first differing digit must be strictly greater. Identical strings
     /// still return true.
     /// </summary>
     public static bool Compare1(this string strNum1, string strNum2)
    {
        if (strNum1.Length > strNum2.Length)
            return true;
        if (strNum1.Length < strNum2.Length)
            return false;

        for (int i = 0; i < strNum1.Length; i++)
        {
            if (strNum1[i] != strNum2[i])
            {
               return int.Parse(strNum1[i].ToString()) > int.Parse(strNum2[i].ToString());
            }
        }
        return true;
    }
    /// <summary>
    /// Multiplies each digit by num and carries the tens leftward. Example: "25" times 4: 20 keeps
    /// 0 and carries 2, then 8+2=10, giving "100". A zero multiplier gives zeros, which
    /// removeFrontZero reduces to "0".
    /// </summary>
    public static string Ride(this string strNum1,int num){
        int maxlength = strNum1.Length;//最大长度

        //创建一个临时的结果数组，数组长度与最大长度相等
        int[] addResult = new int[maxlength];

        //临时的数组赋值为0
        for (int i = 0; i < maxlength; i++)
            addResult[i] = 0;

        //结果
        StringBuilder lineResult = new StringBuilder(5);

        //从最低为开始相加
        for (int i = maxlength - 1; i >= 0; i--)
        {
            addResult[i] += int.Parse(strNum1[i].ToString()) * num;
            if (addResult[i] >= 10 && i >= 1)
            {
                addResult[i - 1] += addResult[i] / 10;
                addResult[i] %= 10;
            }
            lineResult.Insert(0, addResult[i]);
        }
        return removeFrontZero(lineResult.ToString());
    }

    /// <summary>
    /// Counts how many times num divides by ten and drops that many trailing digits, which
    /// truncates the result. Other divisors only log a warning. Example: "123456" and 1000 give
    /// "123".
    /// </summary>
    public static string Divide(this string strNum1, int num)
    {
        if (num % 10 != 0)
        {
            Debug.LogWarning("除数不是10的n次方");
        }
        if (strNum1 == "0" || num == 0)
        {
            return "0";
        }
        int yu = 0;
        while (num >= 10)
        {
            num /= 10;
            yu++;
        }
        if (strNum1 == "0")
        {
            return "0";
        }
        return removeFrontZero(strNum1.Substring(0, strNum1.Length - yu) );
    }

    /// <summary>
    /// Approximate float ratio. A zero operand gives 0, and a length gap of fifteen or more gives 1
    /// or 0. When both strings are longer than three digits, the shorter is cut to three digits and
    /// the longer to three plus the gap. Example: "123456" over "7890" becomes 12345/789, about
    /// 15.65.
    /// </summary>
    public static float Divid1(this string strNum1,string strNum2){
        if (strNum1 == "0" || strNum2 =="0")
        {
            return 0;
        }
        else if (strNum1.Length - strNum2.Length >= 15)
        {
            return 1;
        }
        else if (strNum1.Length - strNum2.Length <= -15)
        {
            return 0;
        }

        if(strNum2.Length > 3 && strNum1.Length > 3){
            float result = 0;
            if(strNum1.Length > strNum2.Length){
                string tmpstr1 =strNum2.Substring(0,3);
                string tmpstr2 = strNum1.Substring(0,strNum1.Length - strNum2.Length+3);
                result = float.Parse(tmpstr2) / float.Parse(tmpstr1);
            }else{
                string tmpstr1 = strNum1.Substring(0,3);
                string tmpstr2 = strNum2.Substring(0,strNum2.Length - strNum1.Length+3);
                result = float.Parse(tmpstr1) / float.Parse(tmpstr2);
            }
            return result;
        }else{
             return float.Parse(strNum1)/float.Parse(strNum2);
        }
    }

    /// <summary>
    /// level counts the three-digit groups after the leading group and picks the suffix from
    /// GameConst.BINGINT_UNITS. The leading group plus three more digits, divided by 1000, is
    /// rounded to two places. Example: "1234567" gives level 2 and 1234/1000, which rounds to 1.23.
    /// </summary>
    public static string getString(this string strNum1)
    {
        int level;
        string strResult;
        if (strNum1.Length > 3)
        {
            level = strNum1.Length % 3 == 0 ? strNum1.Length / 3 - 1 : strNum1.Length / 3;
            double num;
            if (strNum1.Length % 3 == 0)
            {
                num = double.Parse(strNum1.Substring(0, 6)) / 1000d;
            }
            else
            {
                num = double.Parse(strNum1.Substring(0, (strNum1.Length % 3) + 3)) / 1000d;
            }
            strResult = Math.Round(num, 2) + "";
        }
        else
        {
            level = 0;
            strResult = strNum1;
        }
        return $"{strResult}{GameConst.BINGINT_UNITS[level]}";
    }
    /// <summary>
    /// Keeps the digit string and flips isP.
    /// </summary>
    public static Num GetOpposite(this Num num1){
        return new Num(num1.value,!num1.isP);
    }


    public static Num ToNum(this string num1,bool isP = true){
        return new Num(num1,isP);
    }

    /// <summary>
    /// Zero and negative values store the absolute value with isP false.
    /// </summary>
    public static Num ToNum(this int num1)
    {
        if(num1 > 0){
            return new Num(num1.ToString(),true);
        }else{
            return new Num(Mathf.Abs(num1).ToString(),false);
        }
    }

    /// <summary>
    /// Adds a minus sign when isP is false.
    /// </summary>
    public static string GetString(this Num num1){
        return $"{(num1.isP?"":"-")}{getString(num1.value)}";
    }

}
