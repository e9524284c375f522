/*
 * Static string helpers for title-casing, trimming quotes, splitting on one character and padding
 * numbers to two digits.
 */
using System.Globalization;

public static class TextConversion
{
    /// <summary>
    /// 先頭文字を大文字に変え、残りを小文字にする
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static string ToTitleCase(string text)
    {
        //文字列中の最初の文字のみ大文字に変換、ほかは小文字に変換する
        text = text.ToLower();
        // Lowering first matters because TextInfo.ToTitleCase leaves all-uppercase words as they
        // are; the result capitalises the first letter of each word under the current culture,
        // e.g. hELLO wORLD becomes Hello World.
        TextInfo tonyu = CultureInfo.CurrentCulture.TextInfo;
        string answer = tonyu.ToTitleCase(text);
        return answer;
    }

    /// <summary>
    /// ダブルクォーテーションで括られたテキストの除去
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static string DoubleQuotationRemove(string text)
    {
        if (text != string.Empty && text.Contains("\""))
        {
            // A quote anywhere in the text makes this drop the first and last characters, e.g.
            // "abc" with its quotes becomes abc.
            text = text.Substring(1, text.Length - 2);
        }

        return text;
    }
    /// <summary>
    /// 指定した文字で分類
    /// </summary>
    /// <param name="targetText"></param>
    /// <param name="targetChar"></param>
    /// <returns></returns>
    public static string[] ConversionSplteText(string targetText, char targetChar)
    {
        if (targetText == string.Empty)
        {
            // Empty input gives null rather than an empty array.
            return null;
        }

        //指定した文字列で分類する
        string[] retText = targetText.Split(targetChar);

        return retText;
    }

    /// <summary>
    /// 0埋め処理
    /// </summary>
    /// <param name="indexText"></param>
    /// <returns></returns>
    public static string ConversionDigit(string indexText)
    {
        string retText = string.Empty;
        int _indexText = 0;
        int.TryParse(indexText, out _indexText);

        // Values under 10 get one leading zero: 7 gives 07 and 12 stays 12, while text that does
        // not parse becomes 0 and gives 00.
        if (_indexText < 10)
        {
            retText = "0" + _indexText.ToString();
        }
        else
        {
            retText = _indexText.ToString();
        }

        return retText;
    }
}
