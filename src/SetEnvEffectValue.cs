/*
 * Keeps one saved environment effect record for save and load: ResisterEnvEffectValue fills a
 * lazily created EnvEffectValue with an effect type and image file name, and ClearEnvEffectValue
 * drops it to null so no effect is recorded.
 */
using UnityEngine;

/// <summary>
/// セーブ・ロード用の情報取得データの設定
/// 環境効果情報の設定
/// </summary>
[System.Serializable]
public class SetEnvEffectValue
{
    [SerializeField]
    private EnvEffectValue envEffectValue;  //環境効果データのリスト情報

    #region//プロパティ

    public EnvEffectValue EnvEffectValue
    {
        get { return envEffectValue; }
        set { envEffectValue = value; }
    }

    #endregion

    //情報登録
    public void ResisterEnvEffectValue(string effectType, string regFileName)
    {
        // Reuses an existing record, so a second registration overwrites both fields rather than
        // keeping two effects.
        if (envEffectValue == null)
        {
            envEffectValue = new EnvEffectValue();
        }
        envEffectValue.EffectType = effectType;
        envEffectValue.RegFileName = regFileName;
    }

    //情報クリア
    public void ClearEnvEffectValue()
    {
        // After this the EnvEffectValue property returns null until the next registration.
        envEffectValue = null;
    }
}

/// <summary>
/// 環境効果情報保持のクラス
/// </summary>
[System.Serializable]
public class EnvEffectValue
{
    #region フィールド情報
    private string effectType;
    private string regFileName;

    #endregion

    #region//プロパティ

    //保持したエフェクトのタイプ
    public string EffectType
    {
        get { return effectType; }
        set { effectType = value; }
    }

    //クリック検知用が貼られているイメージファイル名
    public string RegFileName
    {
        get { return regFileName; }
        set { regFileName = value; }
    }

    #endregion

}
