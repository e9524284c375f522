/*
 * Wraps one TextCurrentValue describing the message currently shown; the constructor creates it,
 * and each registration rewrites its contents. Both registration overloads clear it first. So
 * registering a message resets the stored day to empty, and registering a day resets the message
 * number, file, text and name and marks it as holding no data. The SetTextCurrent overloads only
 * forward to them.
 */
using UnityEngine;

public class SetTextCurrentValue
{
    private TextCurrentValue textCurrentValue;

    /// <summary>
    /// テキストの現在ページ
    /// </summary>
    private int currentLine;

    /// <summary>
    /// テキストの読込ページ
    /// </summary>
    private int readingLine;

    public SetTextCurrentValue()
    {
        if (textCurrentValue == null)
        {
            textCurrentValue = new TextCurrentValue();
        }
    }
    /// <summary>
    /// テキストの現在ページ
    /// </summary>
    public int CurrentLine
    {
        get
        {
            return currentLine;
        }
        set
        {
            currentLine = value;
        }
    }

    public void RegisterTextCurrentValue(
        int _messageNo,
        string _nowReadFileName,
        string _sendMessage,
        string _charaName,
        string _charaFace,
        string _charaBody
    )
    {
        //登録前に今まであった値をクリア
        textCurrentValue.Clear();

        //値登録
        textCurrentValue.Set(_messageNo, _nowReadFileName, _sendMessage, _charaName, _charaFace, _charaBody);
    }

    /// <summary>
    /// 曜日登録
    /// </summary>
    /// <param name="_day"></param>
    public void RegisterTextCurrentValue(
        string _day
    )
    {
        //登録前に今まであった値をクリア
        textCurrentValue.Clear();

        //値登録
        textCurrentValue.SetDay(_day);
    }

    /// <summary>
    /// テキスト参照項目格納
    /// </summary>
    /// <param name="currentLine"></param>
    /// <param name="_nowReadFileName"></param>
    /// <param name="_sendMessage"></param>
    /// <param name="_charaName"></param>
    /// <param name="_charaFace"></param>
    /// <param name="_charaBody"></param>
    public void SetTextCurrent(
        int currentLine,
        string _nowReadFileName,
        string _sendMessage,
        string _charaName,
        string _charaFace,
        string _charaBody
        )
    {
        // The currentLine parameter hides the field of the same name; its value becomes MessageNo,
        // and the CurrentLine property is left unchanged.
        RegisterTextCurrentValue(
            currentLine,
            _nowReadFileName,
            _sendMessage,
            _charaName,
            _charaFace,
            _charaBody
            );
    }


    /// <summary>
    /// 曜日テキスト格納
    /// </summary>
    /// <param name="_day"></param>
    public void SetTextCurrent(
        string _day
    )
    {
        RegisterTextCurrentValue(_day);
    }


    public TextCurrentValue GetTextCurrentValue()
    {
        // Returns the stored object itself, so later registrations change what callers already
        // hold.
        return textCurrentValue;
    }
}
