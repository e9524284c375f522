/*
 * Keeps one volume and fade-time entry per voice play channel in a list that starts empty.
 * Registering a channel adds a new VoiceVolumeValue, or replaces the existing one at the same
 * position. Unlike the sound-effect registry, channel 0 is stored like any other channel. Entries
 * can be removed by channel or all at once.
 */
using System.Collections.Generic;

public class SetVoiceVolumeValue
{
    [UnityEngine.SerializeField]
    private List<VoiceVolumeValue> voiceVolumeValueList;

#region Public

    public SetVoiceVolumeValue()
    {
        if(voiceVolumeValueList == null)
        {
            voiceVolumeValueList = new List<VoiceVolumeValue>();
        }
    }
    
    public List<VoiceVolumeValue> VoiceVolumeValueList
    {
        get
        {
            return voiceVolumeValueList;
        }
        set
        {
            voiceVolumeValueList = value;
        }
    }

    /// <summary>
    /// ボイス値を保持
    /// </summary>
    public void RegisterVoiceVolumeValue(int playChannel, int volumeValue, int fadeTime)
    {
        // Find returns the first entry for the channel or null, and registration never adds a
        // second entry for a channel.
        VoiceVolumeValue voiceVolumeData = voiceVolumeValueList.Find(x => x.PlayChannel == playChannel);

        if (voiceVolumeData == null)
        {
            VoiceVolumeValue voiceVolumeInfo = new VoiceVolumeValue(playChannel, volumeValue, fadeTime);
            voiceVolumeValueList.Add(voiceVolumeInfo);
        }
        else
        {
            // A new object replaces the old one rather than editing it, so references obtained
            // earlier keep the old values.
            voiceVolumeData = new VoiceVolumeValue(playChannel, volumeValue, fadeTime);

            // FindIndex locates the same entry that Find found above, so the index is valid here.
            int indexRec = voiceVolumeValueList.FindIndex(x => x.PlayChannel == playChannel);
            voiceVolumeValueList[indexRec] = voiceVolumeData;
        }
    }

    public void RemoveVoiceVolumeValue(int playChannel)
    {
        // Removes every entry for the channel; an unknown channel leaves the list unchanged.
        voiceVolumeValueList.RemoveAll(x => x.PlayChannel == playChannel);
    }

    /// <summary>
    /// ボイス値をクリア
    /// </summary>
    public void ClearVoiceVolumeValue()
    {
        voiceVolumeValueList.Clear();
    }
#endregion
}
/// <summary>
/// Serializable triple of channel, volume and fade time with pass-through properties.
/// </summary>
[System.Serializable]
public class VoiceVolumeValue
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
    /// ボイス音量クラス
    /// </summary>
    /// <param name="playChannel"></param>
    /// <param name="volumeValue"></param>
    /// <param name="fadeTime"></param>
    public VoiceVolumeValue(
        int playChannel,
        int volumeValue,
        int fadeTime
    )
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
