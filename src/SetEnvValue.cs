/*
 * Holds the sound state recorded for save and load. SetEnvValue owns at most one EnvValue, created
 * on the first RegisierEnvValue call and overwritten by later ones; ClearEnvValue drops it to
 * null, and SetVolumeEnvValue adjusts volume and fade of the held sound only while one exists.
 */
using UnityEngine;

/// <summary>
/// セーブ・ロード用の情報取得データの設定
/// 音の設定
/// </summary>
[System.Serializable]
public class SetEnvValue
{
    #region フィールド情報

    [SerializeField]
    private EnvValue envValue;  //音データのリスト情報

    #endregion

    #region//プロパティ

    public EnvValue EnvValue
    {
        get { return envValue; }
        set { envValue = value; }
    }

    #endregion

    //音データの情報登録
    public void RegisierEnvValue(string soundName, int fadeTime, int volumeValue, int startTime)
    {
        // Lazy creation means registering again replaces the four fields of the same object
        // instead of making a new one.
        if (envValue == null)
        {
            envValue = new EnvValue();
        }
        envValue.SoundName = soundName;
        envValue.FadeTime = fadeTime;
        envValue.VolumeValue = volumeValue;
        envValue.StartTime = startTime;
    }

    //音データの情報クリア
    public void ClearEnvValue()
    {
        envValue = null;
    }

    //音データのボリュームチェンジ
    public void SetVolumeEnvValue(int volumeValue, int fadeTime)
    {
        if (envValue == null)
        {
            // With no sound registered a volume change has nothing to apply to and is ignored
            // rather than creating an empty record.
            return;
        }
        // Only volume and fade change here; the sound name and start time from the last
        // registration stay as they were.
        envValue.VolumeValue = volumeValue;
        envValue.FadeTime = fadeTime;
    }
}

/// <summary>
///　音データ情報保持のクラス
/// </summary>
[System.Serializable]
public class EnvValue
{
    #region フィールド情報
    [SerializeField]
    private string soundName;
    [SerializeField]
    private int fadeTime;
    [SerializeField]
    private int volumeValue;
    [SerializeField]
    private int startTime;
    [SerializeField]
    private string regFileName;
    [SerializeField]
    private int regVolumeValue;

    #endregion

    #region//プロパティ

    //保持した音データの名前
    public string SoundName
    {
        get { return soundName; }
        set { soundName = value; }
    }

    //フェードにかかる時間
    public int FadeTime
    {
        get { return fadeTime; }
        set { fadeTime = value; }
    }

    //保持したボリューム値
    public int VolumeValue
    {
        get { return volumeValue; }
        set { volumeValue = value; }
    }

    //音楽の再生開始時間
    public int StartTime
    {
        get { return startTime; }
        set { startTime = value; }
    }

    //クリック検知用が貼られているイメージファイル名
    public string RegFileName
    {
        get { return regFileName; }
        set { regFileName = value; }
    }

    //クリック検知用が貼られているイメージの登録ボリューム（表示非表示には使わない）
    public int RegVolumeValue
    {
        get { return regVolumeValue; }
        set { regVolumeValue = value; }
    }

    #endregion
}
