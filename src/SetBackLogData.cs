/*
 * Keeps the message history as a list of BackLogData records, one per call to SetBackLog. Each
 * call looks up the speaker's backlog image and text color by display name, numbers the entry one
 * past the previous number, and appends it. Once the number passes 254 the oldest entry is dropped
 * first, so the list holds at most 255 entries. Readers get the live list or its last entry.
 */
using System.Collections.Generic;
using System.Linq;
using CaltaDex;

/// <summary>
/// Plain record of one backlog entry; the constructor copies every argument into its field and
/// checks none of them.
/// </summary>
public class BackLogData
{
  public BackLogData(int _messageNo, string _sendMessage, string _charaName, string _voiceFile, string _readTextFile,
    string _backLogImage, string _textColor)
  {
    messageNo = _messageNo;
    sendMessage = _sendMessage;
    charaName = _charaName;
    voiceFile = _voiceFile;
    readTextFile = _readTextFile;
    backLogImage = _backLogImage;
    textColor = _textColor;
  }

  private int messageNo;
  private string sendMessage;
  private string charaName;
  private string voiceFile;
  private string readTextFile;
  private string backLogImage;
  private string textColor;

  public int MessageNo
  {
    get { return messageNo; }
    set { messageNo = value; }
  }

  public string SendMessage
  {
    get { return sendMessage; }
    set { sendMessage = value; }
  }

  public string CharaName
  {
    get { return charaName; }
    set { charaName = value; }
  }

  public string VoiceFile
  {
    get { return voiceFile; }
    set { voiceFile = value; }
  }

  public string ReadTextFile
  {
    get { return readTextFile; }
    set { readTextFile = value; }
  }

  public string BackLogImage
  {
    get { return backLogImage; }
    set { backLogImage = value; }
  }

  public string TextColor
  {
    get { return textColor; }
    set { textColor = value; }
  }
}

public class SetBackLogData
{
  public SetBackLogData()
  {
    if (backLogData == null)
    {
      backLogData = new List<BackLogData>();
    }
  }

  private List<BackLogData> backLogData;
  private int nowNum;
  private string backLogImage;
  private string textColor;

  private void RegisterBackLogData(int _messageNo, string _sendMessage, string _charaName, string _voiceFile,
  string _readTextFile, string _backLogImage, string _textColor)
  {
    var logData = new BackLogData(_messageNo, _sendMessage, _charaName, _voiceFile, _readTextFile, _backLogImage, _textColor);
    backLogData.Add(logData);
  }

  private void DeleteBackLogData()
  {
    backLogData.RemoveAt(0);
  }

  public void SetBackLog(string _sendMessage, string _charaName, string _voiceFile, string _nowReadFileName)
  {
    // Scans the character table for the first row whose show_name equals the speaker. If the scan
    // reaches the last row without a match, image and color are reset to empty. With an empty
    // table neither branch runs, and the values from the previous call are stored again.
    var CharaDatabase = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.LoadAvgchar;

    int i = 0;
    foreach (var charaData in CharaDatabase)
    {
      if(_charaName == charaData.show_name)
      {
        backLogImage = charaData.backlog_image;
        textColor = charaData.text_color;
        break;
      }
      if(i == CharaDatabase.Length - 1)
      {
        backLogImage = string.Empty;
        textColor = string.Empty;
      }
      i++;
    }

    // The counter restarts at 0 only when the list is empty; otherwise it keeps growing even after
    // old entries are removed.
    if (!backLogData.Any())
    {
      nowNum = 0;
    }
    else
    {
      nowNum = nowNum + 1;
    }

    // Example: numbers 0 to 254 fill the list with 255 records. The call numbered 255 removes
    // index 0 before appending, so the count stays at 255, and every later call does the same.
    if(nowNum > 254)
    {
      DeleteBackLogData();
      RegisterBackLogData(nowNum, _sendMessage, _charaName, _voiceFile, _nowReadFileName, backLogImage, textColor);
    }
    else
    {
      RegisterBackLogData(nowNum, _sendMessage, _charaName, _voiceFile, _nowReadFileName, backLogImage, textColor);
    }
  }

  public List<BackLogData> GetBackLogData()
  {
    return backLogData;
  }

  public BackLogData GetNewBackLogData()
  {
    // The last element is the newest entry; on an empty list the index is -1 and List throws
    // ArgumentOutOfRangeException.
    return backLogData[backLogData.Count - 1];
  }
}
