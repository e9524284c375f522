/*
 * Compares two strings by the number formed from their digits, for use as a sort comparison.
 */
using UnityEngine;

public static class Compare 
{
    /// <summary>
    /// 数値にコンバートしてから比較する
    /// </summary>
    public static int NumberString(object x, object y)
    {
        string strX = (string)x;
        string strY = (string)y;

        // 数字以外を削除する正規表現
        System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(@"[^0-9]");

        // 数字以外を削除
        strX = re.Replace(strX, string.Empty);
        strY = re.Replace(strY, string.Empty);

        // 数字のみ（数：0～９）に対応。intにキャストする。
        int intX = int.Parse(strX);
        // The digits are joined, so "a1b2" reads as 12. "cg12" against "cg3" returns 9. A string
        // without digits throws FormatException.
        int intY = int.Parse(strY);

        // 比較
        return intX - intY;
    }
}
