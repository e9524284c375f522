/*
 * Keeps the list of screen filters to restore on load. RegisterFilterValue takes a target that may
 * hold several '|'-separated screen names and reduces it: PosAll wins, PosBg plus PosSp becomes
 * PosAll, and PosSp drops sprite-specific names. It then hands each remaining name to
 * SetAllocation, which replaces the whole list, replaces the PosSp entries, or adds or updates one
 * entry through AddFilterValue. Entries are keyed by sprite type, so a filter for a known sprite
 * type replaces the old entry.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class SetFilterValue
{
    #region//プロパティ

    //格納リスト
    public List<FilterValue> FilterValueList
    {
        get { return filterValueList; }
        set { filterValueList = value; }
    }
    #endregion

    //格納リスト
    private List<FilterValue> filterValueList;

    /// <summary>
    /// フィルター値の登録
    /// </summary>
    /// <param name="targetScreen"></param>
    /// <param name="filterName"></param>
    /// <param name="colorCode"></param>
    /// <param name="alphaValue"></param>
    public void RegisterFilterValue(string targetScreen, string filterName, string colorCode,int alphaValue )
    {

        // The list is created on first use; SetAllocation and AddFilterValue assume it exists.
        if (filterValueList == null)
        {
            FilterValueList = new List<FilterValue>();
        }

        //指定（BG|SP1）でテキストファイルが読まれているかどうか
        if (isSplitText(targetScreen))
        {
            //分けてテキストデータを受け付ける
            string[] spliteString;
            spliteString = TextConversion.ConversionSplteText(targetScreen, '|');
            List<string> listSpliteString = spliteString.ToList();


            //全面の指定が含まれる場合は全表示にする
            if (listSpliteString.Contains("PosAll"))
            {
                listSpliteString.Clear();
                listSpliteString.Add("PosAll");
            }

            //BgとSpの両方を指定・更新した場合AllにSetする
            if ((listSpliteString.Contains("PosBg")) && (listSpliteString.Contains("PosSp")))
            {
                listSpliteString.Clear();
                listSpliteString.Add("PosAll");
            }


            //spで更新する場合は登録されているSp全てはクリアして新規でフィルター設定
            if (listSpliteString.Contains("PosSp"))
            {
                //spで始まる文字があるかどうか
                bool DeleteFlag = listSpliteString.Any(x => x.Substring(0, 2) == "Sp");

                //削除するものがあるなら
                if (DeleteFlag)
                {
                    //削除用
                    listSpliteString.RemoveAll(x => x.Substring(0,2) == "Sp");

                }
            }


            //フィルター設定
            for (int i = 0; i < listSpliteString.Count; i++)
            {
                SetAllocation(listSpliteString[i], filterName, colorCode, alphaValue);
            }
        }
        else
        {
            // A target without '|' is allocated as a single name with none of the reductions
            // above.
            SetAllocation(targetScreen, filterName, colorCode, alphaValue);

        }

    }

    /// <summary>
    ///文字列を分けるかどうか
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public bool isSplitText(string text)
    {
        // Only the presence of '|' decides; nothing else about the text is checked.
        if (text.Contains("|"))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 文字称を分けて配列で返す
    /// </summary>
    /// <param name="targetText"></param>
    /// <param name="targetChar"></param>
    /// <returns></returns>
    public string[] ConversionSplitText(string targetText, char targetChar)
    {
        //ターゲットのテキストが空っぽなら処理しない
        if (targetText == string.Empty)
        {
            // An empty target gives null, not an empty array, so callers must test for null;
            // otherwise Split returns every piece, including empty ones between adjacent
            // separators.
            return null;
        }

        //ターゲットのキャラで文字列を区切る
        string[] targetScreenArray = targetText.Split(targetChar);
        return targetScreenArray;
    }


    /// <summary>
    /// フィルターの振り分け処理
    /// </summary>
    /// <para name="targetText">ターゲットの文字列</para>
    /// <para name="filterName">フィルター名</para>
    /// <para name="colorCode">カラーコード</para>
    /// <para name="alphaValue">アルファ値</para>
    public void SetAllocation(string targetText,string filterName,string colorCode,int alphaValue)
    {

        //全てをつなぐフィルター
        if (targetText == "PosAll")
        {
            // PosAll replaces every existing filter, so after it the list holds exactly one entry.
            filterValueList.Clear();
            filterValueList.Add(new FilterValue(targetText, "SpNon",filterName,colorCode,alphaValue));
        }
        //背景のフィルター
        else if (targetText == "PosBg")
        {
            // The background entry is keyed by the sprite type "spNon", so a repeated PosBg
            // updates it in place through AddFilterValue.
            AddFilterValue(targetText, "spNon",filterName, colorCode, alphaValue);
        }
        //SPのフィルター
        else if (targetText == "PosSp")
        {
            //指定SPを削除して追加
            filterValueList.RemoveAll(x => x.TargetScreen == "PosSp");
            filterValueList.Add(new FilterValue(targetText, "SpNon",filterName, colorCode, alphaValue));
        }
        //スプライトの指定ありのフィルター
        else if (targetText.Contains("Sp"))
        {
            string targetScreen = "PosSp";
            string spType = targetText;

            AddFilterValue(targetScreen, spType, filterName, colorCode, alphaValue);
        }
    }

    //フィルターの追加
    public void AddFilterValue(string targetText, string spType, string filterName, string colorCode, int alphaValue)
    {
        //同じスプライトタイプのフィルターがあるか
        bool targetScreenCheck;
        // Matching is by sprite type only, whatever the target screen of the existing entry.
        targetScreenCheck = filterValueList.Any(x => x.SpType == spType);
        //ターゲット画面がないなら新規登録
        if (targetScreenCheck == false)
        {
            filterValueList.Add(new FilterValue(targetText, spType, filterName, colorCode, alphaValue));
        }
        //ターゲット画面があるなら更新
        else
        {
            //キャラの設定フィルターが登録されたか
            for (int i = 0; i < FilterValueList.Count; i++)
            {
                //特定のスプライトのタイプがあったなら更新
                if (filterValueList[i].SpType == spType)
                {
                    // A fresh object replaces every entry with this sprite type, keeping its
                    // position in the list.
                    FilterValue filterValue = new FilterValue(targetText, spType, filterName, colorCode, alphaValue);
                    filterValueList[i] = filterValue;
                }
            }
        }

    }

    //リストの初期化
    public void ClearFilterValue()
    {
        // Empties the list in place; FilterValueList still returns the same list object
        // afterwards.
        filterValueList.Clear();

    }
}

/// <summary>
/// フィルター情報保持クラス
/// </summary>
[System.Serializable]
public class FilterValue
{
    #region//フィールド情報
    [SerializeField]
    private string targetScreen;
    [SerializeField]
    private string spType; //画面格納情報
    [SerializeField]
    private string filterName;
    [SerializeField]
    private string colorCode;
    [SerializeField]
    private int alphaValue;

    #endregion

    #region//プロパティ
    public FilterValue(string targetScreen, string spType, string filterName, string colorCode, int alphaValue)
    {
        this.targetScreen = targetScreen;
        this.spType = spType;
        this.filterName = filterName;
        this.colorCode = colorCode;
        this.alphaValue = alphaValue;
    }

    public string TargetScreen
    {
        get { return targetScreen; }
        set { targetScreen = value; }
    }

    //スプライトの画面格納情報
    public string SpType
    {
        get { return spType; }
        set { spType = value; }
    }

    //フィルター名
    public string FilterName
    {
        get { return filterName; }
        set { filterName = value; }
    }

    //フィルター画像カラーコード
    public string ColorCode
    {
        get { return colorCode; }
        set { colorCode = value; }

    }

    //フィルターのアルファ値
    public int AlphaValue
    {
        get { return alphaValue; }
        set { alphaValue = value; }
    }


    #endregion

}
