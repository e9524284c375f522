/*
 * Keeps one sound-effect playback record per play channel. Each record combines the requested
 * sound, repeat, fade and start settings with a volume and with the database file name and volume
 * for that sound. RegisterSeValue takes the channel volume from the command manager's
 * SetSeVolumeValue registry, falling back to 100. It then lets SetSeDBValue copy the sound's
 * database entry before adding or replacing the channel's record. In SetVolumeSeValue, channel 0
 * stands for every stored record, and SeValue is the serializable record kept in the list.
 */
using System.Collections.Generic;
using CaltaDex;

public class SetSeValue
{
    [UnityEngine.SerializeField]
    private List<SeValue> seValueList;
    
#region public

    public SetSeValue()
    {
        // The field has no initializer, so on construction the list always starts empty.
        if (seValueList == null)
        {
            seValueList = new List<SeValue>();
        }
    }
    
    public List<SeValue> SeValueList
    {
        get
        {
            return seValueList;
        }
        set
        {
            seValueList = value;
        }
    }

    /// <summary>
    /// SE値を保持
    /// </summary>
    public void RegisterSeValue(int playChannel, string soundName, int repeatFlag = 1, int fadeTime = 0, int startTime = 0)
    {
        // Channels act as keys: Find returns the first record for the channel or null, and
        // registration never adds a second record for a channel.
        SeValue se = seValueList.Find(x => x.PlayChannel == playChannel);

        if (se == null)
        {
            // The constructor sets VolumeValue to 0, and both branches below overwrite it.
            SeValue newSeValue = new SeValue(playChannel, soundName, repeatFlag, 0, fadeTime, startTime);

            SetCommandManager commandManager = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
            // A volume registered earlier for the channel wins: if channel 2 was registered at 60,
            // a new sound on channel 2 gets 60, while an unregistered channel 3 gets 100, so the
            // volume must be registered before the sound to apply here.
            SeVolumeValue seVolumeValue = commandManager.SetSeVolumeValue.GetSeVolumeValue(playChannel);
            if (seVolumeValue != null)
            {
                newSeValue.VolumeValue = seVolumeValue.VolumeValue;
            }
            else
            {
                newSeValue.VolumeValue = 100;
            }

            // SetSeDBValue fills the database file name and volume on this same object and returns
            // it.
            SeValue seReferVal = SetSeDBValue(newSeValue, soundName);

            seValueList.Add(seReferVal);
        }
        else
        {
            // A new record replaces the old one rather than editing it, so objects obtained
            // earlier from GetSeValue keep the previous settings.
            se = new SeValue(playChannel, soundName, repeatFlag, 0, fadeTime, startTime);

            SetCommandManager commandManager = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
            SeVolumeValue seVolumeValue = commandManager.SetSeVolumeValue.GetSeVolumeValue(playChannel);
            if (seVolumeValue != null)
            {
                se.VolumeValue = seVolumeValue.VolumeValue;
            }
            else
            {
                se.VolumeValue = 100;
            }

            se = SetSeDBValue(se, soundName);

            // Find above succeeded, so the loop always stops at a real match and the start value 0
            // of indexRec is never used.
            int indexRec = 0;
            for (int i = 0; i < seValueList.Count; i++)
            {
                if (seValueList[i].PlayChannel == playChannel)
                {
                    indexRec = i;
                    break;
                }
            }

            // Replacing in place keeps the channel's position in the list.
            seValueList[indexRec] = se;
        }
    }

    /// <summary>
    /// SE値を取得
    /// </summary>
    /// <param name="playhChannel"></param>
    /// <returns></returns>
    public SeValue GetSeValue(int playhChannel)
    {
        // Returns null when the channel has no record; both branches below return the Find result
        // as it is.
        SeValue seValue = seValueList.Find(x => x.PlayChannel == playhChannel);

        if (seValue == null)
        {
            return null;
        }
        else
        {
            return seValue;
        }
    }

    /// <summary>
    /// SE値を削除
    /// </summary>
    /// <param name="playChannel"></param>
    public void RemoveSeValue(int playChannel)
    {
        // Removes every record for the channel; a channel with no record leaves the list
        // unchanged.
        seValueList.RemoveAll(x => x.PlayChannel == playChannel);
    }

    /// <summary>
    /// SE値をクリア
    /// </summary>
    public void ClearSeValue()
    {
        // Empties the list in place, so anyone holding the SeValueList reference sees it emptied
        // too.
        seValueList.Clear();
    }

    public SeValue SetSeDBValue(SeValue seValue, string soundName)
    {
        // Looks the sound up by name in the database holder singleton; the entry's fields are read
        // with no null check, so the name must exist in the database.
        SoundEffect soundEffect = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetSoundEffect(soundName);
        // Mutates the passed object and returns that same object.
        seValue.RegFileName = soundEffect.file_name;
        seValue.RegVolumeValue = soundEffect.volume_value;

        return seValue;
    }

    /// <summary>
    /// 指定したチャンネルのボリューム値をセット
    /// </summary>
    /// <param name="playChannel"></param>
    /// <param name="voiceVolume"></param>
    public void SetVolumeSeValue(int playChannel, int voiceVolume)
    {
        SetCommandManager commandManager = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;
        // Channel 0 sets the volume of every stored record and returns; no channel-0 record is
        // searched for.
        if(playChannel == 0)
        {
            for(int i = 0; i < seValueList.Count;i++)
            {
                seValueList[i].VolumeValue = voiceVolume;
            }
            return;
        }

        // A channel with no record is ignored, and no record is created for it.
        SeValue seValue = seValueList.Find(x => x.PlayChannel == playChannel);
        if (seValue == null)
        {
            return;
        }
        else
        {
            // Find above succeeded, so this loop always stops at the first matching record.
            int indexRec = 0;
            for (int i = 0; i < seValueList.Count; i++)
            {
                if (seValueList[i].PlayChannel == playChannel)
                {
                    indexRec = i;
                    break;
                }
            }

            seValueList[indexRec].VolumeValue = voiceVolume;
        }
    }
#endregion
}
/// <summary>
/// Serializable playback record; the constructor does not set RegFileName or RegVolumeValue, so
/// they stay null and 0 until SetSeDBValue fills them.
/// </summary>
[System.Serializable]
public class SeValue
{
    /// <summary>
    /// 再生チャンネル
    /// </summary>
    [UnityEngine.SerializeField]
    private int playChannel;
    /// <summary>
    /// サウンド名
    /// </summary>
    [UnityEngine.SerializeField]
    private string soundName;
    /// <summary>
    /// 繰り返しフラグ
    /// </summary>
    [UnityEngine.SerializeField]
    private int repeatFlag;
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
    /// BGM再生位置
    /// </summary>
    [UnityEngine.SerializeField]
    private int startTime;
    /// <summary>
    /// DB_ファイル名キャッシュ
    /// </summary>
    [UnityEngine.SerializeField]
    private string regFileName;
    /// <summary>
    /// DB_音量キャッシュ
    /// </summary>
    [UnityEngine.SerializeField]
    private int regVolumeValue;

    /// <summary>
    /// SE値クラス
    /// </summary>
    /// <param name="playChannel"></param>
    /// <param name="soundName"></param>
    /// <param name="repeatFlag"></param>
    /// <param name="volumeValue"></param>
    /// <param name="fadeTime"></param>
    /// <param name="startTime"></param>
    public SeValue(
        int playChannel,
        string soundName,
        int repeatFlag,
        int volumeValue,
        int fadeTime,
        int startTime
    )
    {
        this.playChannel = playChannel;
        this.soundName = soundName;
        this.repeatFlag = repeatFlag;
        this.volumeValue = volumeValue;
        this.fadeTime = fadeTime;
        this.startTime = startTime;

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
    /// サウンド名
    /// </summary>
    public string SoundName
    {
        get
        {
            return soundName;
        }
        set
        {
            soundName = value;
        }
    }
    /// <summary>
    /// リピートフラグ
    /// </summary>
    public int RepeatFlag
    {
        get
        {
            return repeatFlag;
        }
        set
        {
            repeatFlag = value;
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
    /// <summary>
    /// BGM再生位置
    /// </summary>
    public int StartTime
    {
        get
        {
            return startTime;
        }
        set
        {
            startTime = value;
        }
    }
    /// <summary>
    /// DB_ファイル名キャッシュ
    /// </summary>
    public string RegFileName
    {
        get
        {
            return regFileName;
        }
        set
        {
            regFileName = value;
        }
    }

    /// <summary>
    /// DB_ボリューム値キャッシュ
    /// </summary>
    public int RegVolumeValue
    {
        get
        {
            return regVolumeValue;
        }
        set
        {
            regVolumeValue = value;
        }
    }
    #endregion
}
