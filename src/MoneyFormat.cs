/*
 * Turns a number into a short display string and a scale suffix, packed in a MoneyDetail. The
 * digit count of the integer part, read from plain text or from the exponent of double's E
 * notation, gives a multiple of three that keys Scales. Below six digits no suffix is used, and
 * the value is printed with group separators instead. Above that, the leading one to three digits
 * and two decimals are kept. Default joins number and suffix into one string.
 */
using System.Collections.Generic;

public static class MoneyFormat
{
    /// <summary>
    /// Keys are powers of ten in steps of three; GetNumberDetails only looks up keys of 6 and
    /// above.
    /// </summary>
    public static Dictionary<int, string> Scales = new Dictionary<int, string>
    {
        { 0, string.Empty }, { 3, string.Empty }, { 6, "M" }, { 9, "B" }, { 12, "T" },
        { 15, "a" }, { 18, "b" }, { 21, "c" }, { 24, "d" }, { 27, "e" }, { 30, "f" }, { 33, "g" },
        { 36, "h" }, { 39, "i" }, { 42, "j" }, { 45, "k" }, { 48, "l" }, { 51, "m" }, { 54, "n" },
        { 57, "o" }, { 60, "p" }, { 63, "q" }, { 66, "r" }, { 69, "s" }, { 72, "t" }, { 75, "u" },
        { 78, "v" }, { 81, "w" }, { 84, "x" }, { 87, "y" }, { 90, "z" },
        { 93, "aa" }, { 96, "bb" }, { 99, "cc" }, { 102, "dd" }, { 105, "ee" }, { 108, "ff" }, { 111, "gg" },
        { 114, "hh" }, { 117, "ii" }, { 120, "jj" }, { 123, "kk" }, { 126, "ll" }, { 129, "mm" }, { 132, "nn" },
        { 135, "oo" }, { 138, "pp" }, { 141, "qq" }, { 144, "rr" }, { 147, "ss" }, { 150, "tt" }, { 153, "uu" },
        { 156, "vv" }, { 159, "ww" }, { 162, "xx" }, { 165, "yy" }, { 168, "zz" },
        { 171, "aaa" }, { 174, "bbb" }, { 177, "ccc" }, { 180, "ddd" }, { 183, "eee" }, { 186, "fff" }, { 189, "ggg" },
        { 192, "hhh" }, { 195, "iii" }, { 198, "jjj" }, { 201, "kkk" }, { 204, "lll" }, { 207, "mmm" }, { 210, "nnn" },
        { 213, "ooo" }, { 216, "ppp" }, { 219, "qqq" }, { 222, "rrr" }, { 225, "sss" }, { 228, "ttt" }, { 231, "uuu" },
        { 234, "vvv" }, { 237, "www" }, { 240, "xxx" }, { 243, "yyy" }, { 246, "zzz" },
        { 249, "aaaa" }, { 252, "bbbb" }, { 255, "cccc" }, { 258, "dddd" }, { 261, "eeee" }, { 264, "ffff" }, { 267, "gggg" },
        { 270, "hhhh" }, { 273, "iiii" }, { 276, "jjjj" }, { 279, "kkkk" }, { 282, "llll" }, { 285, "mmmm" }, { 288, "nnnn" },
        { 291, "oooo" }, { 294, "pppp" }, { 297, "qqqq" }, { 300, "rrrr" }, { 303, "ssss" }, { 306, "tttt" }, { 309, "uuuu" },
        { 312, "vvvv" }, { 315, "wwww" }, { 318, "xxxx" }, { 321, "yyyy" }, { 324, "zzzz" },
        { 327, "aaaaa" }, { 330, "bbbbb" }, { 333, "ccccc" }, { 336, "ddddd" }, { 339, "eeeee" }, { 342, "fffff" }, { 345, "ggggg" },
        { 348, "hhhhh" }, { 351, "iiiii" }, { 354, "jjjjj" }, { 357, "kkkkk" }, { 360, "lllll" }, { 363, "mmmmm" }, { 366, "nnnnn" },
        { 369, "ooooo" }, { 372, "ppppp" }, { 375, "qqqqq" }, { 378, "rrrrr" }, { 381, "sssss" }, { 384, "ttttt" }, { 387, "uuuuu" },
        { 390, "vvvvv" }, { 393, "wwwww" }, { 396, "xxxxx" }, { 399, "yyyyy" }, { 402, "zzzzz" }
    };
    /// <summary>
    /// Exponent from which suffixes begin: 1,000,000 (exponent 6) gets "M", while 999,999 is
    /// printed in full.
    /// </summary>
    private static int lowestScale = 6;

    public static MoneyDetail GetNumberDetails(string money)
    {
        return GetNumberDetails(double.Parse(money));
    }
    public static MoneyDetail GetNumberDetails(double money)
    {
        string strMoney = money.ToString();
        // Exponent of the leading digit, e.g. "12345678" has 8 digits, so 7.
        int nCount = DigitCount(strMoney) - 1;
        if (nCount < lowestScale)
        {
            if (nCount < 3)
            {
                // Under 1000 three decimals are shown unless the first two are zero: 12.004 gives
                // "12", 12.5 gives "12.500".
                string temp = money.ToString("#,##0.000");
                if (temp.Substring(temp.IndexOf(".") + 1, 2).Equals("00"))
                {
                    return new MoneyDetail(money, money.ToString("#,##0"), string.Empty);
                }
                else
                {
                    return new MoneyDetail(money, temp, string.Empty);
                }
            }
            // 1000 to 999,999 are rounded to whole numbers, e.g. 123456.7 gives "123,457".
            return new MoneyDetail(money, money.ToString("#,##0"), string.Empty);
        }
        // For 12,345,678: nCount 7, nTemp 1, nScale 6, so two leading digits and suffix "M".
        int nTemp = nCount % 3;
        int nScale =nCount - nTemp;

        string strScalse="Bad: "+ nCount.ToString();
        Scales.TryGetValue(nScale, out strScalse);
        string strNumber = string.Empty;
        // Large doubles print as e.g. "1.23456789E+15"; the digits come from the mantissa before
        // the E.
        if (strMoney.IndexOf("E") > 0)
        {
            string strBase = strMoney.Substring(0, strMoney.IndexOf("E"));
            if (strBase.Length < nTemp + 4)
            {
                // Pads a short mantissa so the substrings below cannot run past its end: "1E+16"
                // (nTemp 1) becomes "10000".
                strBase = strBase + new string('0', nTemp + 4 - strBase.Length);
            }
            strNumber  = strBase.Replace(".", string.Empty).Substring(0, nTemp + 1);
            strNumber += ".";
            strNumber += strBase.Replace(".", string.Empty).Substring(nTemp + 1, 2);
            // A ".00" tail is dropped: "1E+16" yields "10.00", then "10" with suffix "a".
            if (strNumber.IndexOf('.') > 0 && strNumber.Substring(strNumber.IndexOf('.'), 3).Equals(".00"))
            {
                strNumber = strNumber.Substring(0, strNumber.IndexOf('.'));
            }
        }
        else
        {
            if (nTemp == 0)
            {
                // No ".00" trimming happens here: 1,000,000 gives "1.00" and "M".
                strNumber = strMoney.Substring(0, 1) + "."+ strMoney.Substring(1, 2);
            }
            else
            {
                // Takes the two digits after the leading group: "12345678" gives ".34" and "12",
                // so "12.34M".
                string strTemp = "." + strMoney.Substring(nTemp + 1, 2);
                strNumber = strMoney.Substring(0, nTemp + 1);
                if (!strTemp.Equals(".00"))
                {
                    strNumber += strTemp;
                }
            }
        }
        return new MoneyDetail(money, strNumber, strScalse);
    }


    private static int DigitCount(string sNum)
    {
        // Text in E notation: the exponent after the sign plus one is the integer digit count,
        // e.g. "E+15" gives 16.
        int nIndex = sNum.IndexOf("+");
        if (nIndex > 0)
        {
            string strTemp = sNum.Substring(nIndex, sNum.Length - nIndex);
            return int.Parse(strTemp) + 1;
        }
        // Otherwise the digits before any decimal point are counted: "12345.67" gives 5.
        int nDotIndex = sNum.IndexOf("."); 
        if (nDotIndex > 0)
        {
            sNum = sNum.Substring(0, nDotIndex);
        }
        return sNum.Length;
    }

    /// <summary>
    /// E.g. 12345678 becomes "12.34M".
    /// </summary>
    public static string Default( double unformatted)
    {
        MoneyDetail detail = GetNumberDetails(unformatted);
        return detail.FormattedNumber + detail.Scale;
    }

    public static string Default(string unformatted)
    {
        MoneyDetail detail = GetNumberDetails(unformatted);
        return detail.FormattedNumber + detail.Scale;
    }

    public static MoneyDetail GetMoney(double unformatted)
    {
        return GetNumberDetails(unformatted);
    }
}
