/*
 * Writes a money amount given in digits in Chinese uppercase numerals with units. PCget checks the
 * text with DataChk, splits it at '.', writes every digit of the whole part followed by its place
 * unit from strPrice and the first two fraction digits followed by 角 and 分, then StrForm removes
 * or merges zero places. strRMB maps a digit to its numeral by index, and strMast lists the units
 * 万 and 亿, which StrForm keeps after a zero.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Data.OleDb;
using System.Net.Sockets;

public class PriceChange
{
    /// <summary>
    /// Units by place: index 0 is 分, 1 角, 2 元, then up by place; a whole part of n digits starts at
    /// index n+1, so "305" starts at 佰.
    /// </summary>
    public string[] strPrice = { "分", "角", "元", "拾", "佰", "仟", "万", "拾", "佰", "仟", "亿", "拾", "佰", "仟", "兆" };

    public string[] strRMB = { "零", "壹", "贰", "叁", "肆", "伍", "陆", "柒", "捌", "玖", "拾" };
    public string strMast = String.Empty;
    public PriceChange()
    {
        strMast = "万亿";
    }
    #region 公共方法
    /// <summary>
    /// <para>Info:人民币大小转换处理</para >
    /// </summary>
    /// <param name="strMoney">需要处理为大写的数据</param>
    public string PCget(string strMoney)
    {
        try
        {
            if (!DataChk(strMoney))
            {
                throw new ArgumentException("人民币数值类型错误！");
            }
            bool blnEmpty = false;
            string strResult = string.Empty;
            foreach (string str in strMoney.Split('.'))
            {
                string strMoneyTemp = str.Replace(",", "").Replace("，", "");
                int intLen = strMoneyTemp.Length;
                // Each part may have at most 13 characters once commas are removed; 13 digits
                // start at 兆, index 14.
                if (intLen > 13)
                {
                    throw new ArgumentException(
                        "人民币数值位数超出本程序处理的范围。人民币最大值到“万亿”。");
                }
                // Trace of "305": 叁佰, 零拾, 伍元 give 叁佰零拾伍元, and StrForm makes it 叁佰零伍元.
                int intMid = intLen + 1;
                // blnEmpty turns true after the first part that has digits; each later part is
                // read as the fraction.
                if (!blnEmpty)
                {
                    for (int i = 0; i < intLen; i++)
                    {
                        blnEmpty = true;
                        strResult = strResult +
                            strRMB[Convert.ToInt32(strMoneyTemp.Substring(i, 1))] +
                            strPrice[intMid];
                        intMid--;
                    }
                }
                else
                {
                    // The fraction is written in 角 and 分; digits past 分 have no unit and are left out.
                    for (int i = 0; i < intLen && i < 2; i++)
                    {
                        strResult = strResult +
                            strRMB[Convert.ToInt32(strMoneyTemp.Substring(i, 1))] +
                            strPrice[1 - i];
                        intMid--;
                    }
                }
            }
            // Example "0.5": 零元伍角 becomes 伍角, since a zero whole number is removed with its 元.
            strResult = StrForm(strResult);
            return strResult;
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }
    /// <summary>
    /// Repeats from intStart until no 零 is left, each pass removing a zero, its unit or both: "100"
    /// goes 壹佰零拾零元, then 壹佰零元, then 壹佰元.
    /// </summary>
    private string StrForm(string strFrom)
    {
        bool blnMod = true;
        int intStart = 0;
        while (blnMod)
        {
            int intPoint = strFrom.IndexOf("零", intStart);
            if (intPoint != -1)
            {
                // A zero before 万 or 亿 is dropped and the unit kept; when the character before the
                // zero is also 万 or 亿, the unit goes as well.
                if (strMast.Replace(strFrom.Substring(intPoint + 1, 1), "").Length < strMast.Length)
                {
                    if (strMast.Replace(strFrom.Substring(intPoint - 1, 1), "").Length < strMast.Length)
                    {
                        strFrom = strFrom.Remove(intPoint, 2);
                    }
                    else
                    {
                        strFrom = strFrom.Remove(intPoint, 1);
                    }
                }
                else if (strFrom.Substring(intPoint + 1, 1) == "元")
                {
                    // 元 stays after a whole number; a zero whole number goes with it.
                    strFrom = strFrom.Remove(intPoint, intPoint > 0 ? 1 : 2);
                }
                else if (intPoint + 2 < strFrom.Length && strFrom.Substring(intPoint + 2, 1) != "零")
                {
                    // A zero place before a further digit is written once as 零, without its unit.
                    strFrom = strFrom.Remove(intPoint + 1, 1);
                    // Starts the next search after the kept 零 so that it is not found again.
                    intStart = intPoint + 1;
                }
                else
                {
                    // A zero followed by another zero or by the end of the text goes with its
                    // unit.
                    strFrom = strFrom.Remove(intPoint, 2);
                }
            }
            else
            {
                blnMod = false;
            }
        }
        return strFrom;
    }
    /// <summary>
    /// <para>Info:数据内容检查</para >
    /// </summary>
    /// <param name="strData">需要转换的</param>
    public static bool DataChk(string strData)
    {

        double dblChk;
        // Commas, both ASCII and full-width, and every dot are removed before parsing, so
        // "1,234.56" is checked as 123456.
        if (double.TryParse(strData.Replace(",", "").Replace("，", "").Replace(".", ""), out dblChk))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion
}
