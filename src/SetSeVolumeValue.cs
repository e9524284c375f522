/*
 * Keeps one volume and fade-time entry per sound-effect play channel, which SetSeValue reads when
 * it registers a sound. Registering channel 0 updates every existing entry instead of storing one.
 * Any other channel is added, or replaced by a new SeVolumeValue at the same list position.
 * GetSeVolumeValue returns null for a channel with no entry.
 */
using System.Collections.Generic;

/// <summary>
/// SE値保持クラス
/// </summary>
public class SetSeVolumeValue
{
    [UnityEngine.SerializeField]
    private List<SeVolumeValue> seVolumeValueList;

#region public
    public SetSeVolumeValue()
    {
        if (seVolumeValueList == null)
        {
            seVolumeValueList = new List<SeVolumeValue>();
        }
    }

    /// <summary>
    /// SE値リスト
    /// </summary>
    public List<SeVolumeValue> SeVolumeValueList
    {
        get
        {
            return seVolumeValueList;
        }
        set
        {
            seVolumeValueList = value;
        }
    }

    /// <summary>
    /// SE値データ登録
    /// </summary>
    /// <param name="playChannel"></param>
    /// <param name="volumeValue"></param>
    /// <param name="fadeTime"></param>
    public void RegisterSeVolumeValue(int playChannel, int volumeValue, int fadeTime)
    {
        // Channel 0 changes the volume and fade of every entry and is never stored, so
        // GetSeVolumeValue(0) stays null; with an empty list this does nothing.
        if(playChannel == 0)
        {
            for(int i = 0;i < seVolumeValueList.Count;i++)
            {
                seVolumeValueList[i].VolumeValue = volumeValue;
                seVolumeValueList[i].FadeTime = fadeTime;
            }
            return;
        }
        SeVolumeValue seVolumeData = seVolumeValueList.Find(x => x.PlayChannel == playChannel);

        if (seVolumeData == null)
        {
            SeVolumeValue seVolumeInfo = new SeVolumeValue(playChannel, volumeValue, fadeTime);
            seVolumeValueList.Add(seVolumeInfo);
        }
        else
        {
            // A new object replaces the old one, so references obtained earlier keep the old
            // values.
            seVolumeData = new SeVolumeValue(playChannel, volumeValue, fadeTime);

            // The match found above means the loop always stops at a real index, so the start
            // value 0 is never used.
            int indexRec = 0;
            for (int i = 0; i < seVolumeValueList.Count; i++)
            {
                if (seVolumeValueList[i].PlayChannel == playChannel)
                {
                    indexRec = i;
                    break;
                }
            }

            seVolumeValueList[indexRec] = seVolumeData;
        }
    }

    /// <summary>
    /// SE値データ取得
    /// </summary>
    /// <param name="playChannel"></param>
    /// <returns></returns>
    public SeVolumeValue GetSeVolumeValue(int playChannel)
    {
        SeVolumeValue seVolumeValue = seVolumeValueList.Find(x => x.PlayChannel == playChannel);

        // Null when the channel was never registered, in which case SetSeValue uses a volume of
        // 100.
        return seVolumeValue;
    }
#endregion
}
/// <summary>
/// Serializable triple of channel, volume and fade time; the properties read and write the fields
/// directly with no range checks.
/// </summary>
[System.Serializable]
public class SeVolumeValue
{
    /// <summary>
    /// 再生チャンネル
    /// </summary>
    [UnityEngine.SerializeField]
    private int playChannel;
    /// <summary>
    /// ボリューム値
    /// </summary>
    [UnityEngine.SerializeField]
    private int volumeValue;
    /// <summary>
    /// フェード時間
    /// </summary>
    [UnityEngine.SerializeField]
    private int fadeTime;

    /// <summary>
    /// SE音量クラス
    /// </summary>
    /// <param name="playChannel"></param>
    /// <param name="volumeValue"></param>
    /// <param name="fadeTime"></param>
    public SeVolumeValue(int playChannel, int volumeValue, int fadeTime)
    {
        this.playChannel = playChannel;
        this.volumeValue = volumeValue;
        this.fadeTime = fadeTime;
    }

    #region プロパティ
    /// <summary>
    /// 再生チャンネル
    /// </summary>
    public int PlayChannel
    {
        get
        {
            return playChannel;
        }
        set
        {
            playChannel = value;
        }
    }

    /// <summary>
    /// ボリューム値
    /// </summary>
    public int VolumeValue
    {
        get
        {
            return volumeValue;
        }
        set
        {
            volumeValue = value;
        }
    }

    /// <summary>
    /// フェード時間
    /// </summary>
    public int FadeTime
    {
        get
        {
            return fadeTime;
        }
        set
        {
            fadeTime = value;
        }
    }
    #endregion
}
