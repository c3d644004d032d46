/*
 * Static string and number helpers with no shared state. They cover checks for null, empty or the
 * literal "null", an in-place selection sort, and substitution of a placeholder into formulas or
 * description text. They also provide number formatting, uppercase hex MD5 digests and string
 * reversal. getDynamicValueByString relies on StringToFormula.Eval to evaluate the substituted
 * text.
 */
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

public class StringUtil
{
    public StringUtil()
    {
    }

    public static bool IsNull(string str)
    {
        if (str == null || str == string.Empty || str == "null")
            return true;
        return false;
    }

    /// <summary>
    /// templist is the same object as list, so the caller's list is sorted ascending in place and
    /// also returned. For [3,1,2], i=0 finds the minimum 1 at index 1 and swaps it in, giving
    /// [1,3,2]; i=1 then finds 2, giving [1,2,3].
    /// </summary>
    public static List<int> SortChoose(List<int> list)
    {
        List<int> templist = list;
        int tempAttrValue;
        int tempAttrIndex;
        int tempSwap;
        for (int i = 0; i < templist.Count; i++)
        {
            tempAttrIndex = i;
            tempAttrValue = templist[i];
            for (int j = i + 1; j < templist.Count; j++)
            {
                if (tempAttrValue > templist[j])
                {
                    tempAttrValue = templist[j];
                    tempAttrIndex = j;
                }
            }
            tempSwap = templist[tempAttrIndex];
            templist[tempAttrIndex] = templist[i];
            templist[i] = tempSwap;
        }
        return list;
    }

    public static double getDynamicValueByString(string str, int value, string ratio = "x")
    {
        double tempValue = 0;
        // Every occurrence of ratio is replaced. For example, "x*2+1" with value 5 becomes "5*2+1"
        // before evaluation.
        string formula = str.Replace(ratio, value.ToString());
        tempValue = StringToFormula.Eval(formula);
        return tempValue;
    }

    public static string getDecsByValue(string decs, string ratio, double value)
    {
        string result = decs.Replace(ratio, value.ToString());
        return result;
    }

    public static string SaveTwoNum(float value)
    {
        // Only values whose text contains a '.' get two decimals. For example, 3.14159 gives
        // "3.14", while 5 stays "5".
        string[] Ss = value.ToString().Split('.');
        if (Ss.Length >= 2)
            return value.ToString("f2");
        return value.ToString();
    }

    /// <summary>
    /// MD5加密
    /// </summary>
    public static string MD5Encrypt(string strText)
    {
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] result = md5.ComputeHash(System.Text.Encoding.Default.GetBytes(strText));
        // BitConverter yields uppercase pairs like "0A-FF"; stripping the dashes leaves a
        // 32-character hex string. The bytes depend on Encoding.Default, so the same text can hash
        // differently on other platforms.
        return System.BitConverter.ToString(result).Replace("-", string.Empty);
    }

    public static string NumbderPoint(int num)
    {
        //                N0  #,##0， 
        //                N1  #,##0.0， 
        //                N2  #,##0.00， 
        //                N3  #,##0.000， 
        //                N4  #,##0.0000， 
        //                N5  #,##0.00000，
        string str = string.Format("{0:N1}", num);
        // N1 ends with a decimal separator and one digit, and dropping the last two characters
        // removes both. For example, 1234567 gives "1,234,567.0" and then "1,234,567" in a culture
        // using ',' grouping.
        string newString = str.Remove(str.Length - 2);
        return newString;
    }

    public static string Reverse(string str)
    {
        // Null or empty input throws ArgumentException; any other string is copied back to front
        // one char at a time.
        if (string.IsNullOrEmpty(str))
        {
            throw new System.ArgumentException("参数不合法");
        }
        StringBuilder sb = new StringBuilder(str.Length);
        for (int i = str.Length - 1; i >= 0; i--)
        {
            sb.Append(str[i]);
        }
        return sb.ToString();
    }

}
