/// <summary>
/// Snapshot of the line being shown: message number, source file, speaker, face, body and day.
/// isData tells whether Set has filled it since the last Clear.
/// </summary>
public class TextCurrentValue
{
    /// <summary>
    /// テキスト番号
    /// </summary>
    private int messageNo;

    /// <summary>
    /// 読込テキスト名
    /// </summary>
    private string readTextFile;

    /// <summary>
    /// テキスト送り行数
    /// </summary>
    private string sendMessage;

    /// <summary>
    /// キャラ名
    /// </summary>
    private string charaName;

    /// <summary>
    /// キャラ表情
    /// </summary>
    private string charaFace;

    /// <summary>
    /// キャラ体系
    /// </summary>
    private string charaBody;

    /// <summary>
    /// 曜日
    /// </summary>
    private string day;

    /// <summary>
    /// データ有無
    /// </summary>
    private bool isData;

    public TextCurrentValue()
    {
    }

    #region プロパティ
    /// <summary>
    /// テキスト行
    /// </summary>
    public int MessageNo
    {
        get
        {
            return messageNo;
        }
        set
        {
            messageNo = value;
        }
    }

    /// <summary>
    /// 読み込みテキスト名
    /// </summary>
    public string ReadTextFile
    {
        get
        {
            return readTextFile;
        }
        set
        {
            readTextFile = value;
        }
    }

    /// <summary>
    /// メッセージ送り行
    /// </summary>
    public string SendMessage
    {
        get
        {
            return sendMessage;
        }
        set
        {
            sendMessage = value;
        }
    }

    /// <summary>
    /// キャラ名
    /// </summary>
    public string CharaName
    {
        get
        {
            return charaName;
        }
        set
        {
            charaName = value;
        }
    }
    /// <summary>
    /// キャラ表情
    /// </summary>
    public string CharaFace
    {
        get
        {
            return charaFace;
        }
        set
        {
            charaFace = value;
        }
    }

    /// <summary>
    /// キャラ体系
    /// </summary>
    public string CharaBody
    {
        get
        {
            return charaBody;
        }
        set
        {
            charaBody = value;
        }
    }

    /// <summary>
    /// 曜日
    /// </summary>
    public string Day
    {
        get
        {
            return day;
        }
        set
        {
            day = value;
        }
    }

    /// <summary>
    /// データ参照
    /// </summary>
    /// <returns></returns>
    public bool IsData()
    {
        //データ有
        if(isData)
        {
            return true;
        }
        //データ無
        else
        {
            return false;
        }
    }

    /// <summary>
    /// データ格納
    /// </summary>
    /// <param name="_messageNo"></param>
    /// <param name="_nowReadFileName"></param>
    /// <param name="_sendMessage"></param>
    /// <param name="_charaName"></param>
    /// <param name="_charaFace"></param>
    /// <param name="_charaBody"></param>
    public void Set(
        int _messageNo,
        string _nowReadFileName,
        string _sendMessage,
        string _charaName,
        string _charaFace,
        string _charaBody
    )
    {
        // Set is the only place that marks data present.
        messageNo = _messageNo;
        readTextFile = _nowReadFileName;
        sendMessage = _sendMessage;
        charaName = _charaName;
        charaFace = _charaFace;
        charaBody = _charaBody;
        isData = true;
    }

    /// <summary>
    /// 曜日セット
    /// </summary>
    /// <param name="_day"></param>
    public void SetDay(
        string _day
    )
    {
        // SetDay leaves isData unchanged, so a record holding only a day still reports IsData
        // false after a Clear.
        day = _day;
    }

    /// <summary>
    /// クリア
    /// </summary>
    public void Clear()
    {
        // Resets the record to empty text and no data. charaFace and charaBody are not touched
        // here and keep their values until the next Set.
        messageNo = 0;
        readTextFile = string.Empty;
        sendMessage = string.Empty;
        charaName = string.Empty;
        day = string.Empty;
        isData = false;
    }
    #endregion
}
