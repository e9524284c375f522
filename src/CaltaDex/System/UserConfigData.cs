/*
 * Holds the player's configurable settings, grouped into nested text, system, sound, voice, CG
 * parts and opening-skip objects. The constructor creates every group, and Initialize then
 * overwrites the text, system, sound and voice groups with defaults read from the database holder
 * singleton's ini settings. Each setting key supplies a flag, a string value, or both, and numeric
 * values are parsed with int.Parse. Initialize does not touch the CG parts and opening-skip
 * groups, so they keep their constructor state.
 */
namespace CaltaDex.System
{
    using global::System.Collections;
    using global::System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// ユーザ設定データクラス
    /// </summary>
    public class UserConfigData
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UserConfigData()
        {
            // Every group is created here and the setters are private, so after construction none
            // of these group references is null.
            Text = new TextConfig();
            System = new SystemConfig();
            Sound = new SoundConfig();
            Voice = new VoiceConfig();
            CgParts = new CgPartsConfig();
            opSkip = new OpSkip();
        }

        /// <summary>
        /// 使用キャラクター数
        /// </summary>
        public static int CharacterNum = 16;

        /// <summary>
        /// テキスト設定
        /// </summary>
        public TextConfig Text { get; private set; }

        /// <summary>
        /// システム設定
        /// </summary>
        public SystemConfig System { get; private set; }

        /// <summary>
        /// サウンド設定
        /// </summary>
        public SoundConfig Sound { get; private set; }

        /// <summary>
        /// ボイス設定
        /// </summary>
        public VoiceConfig Voice { get; private set; }

        /// <summary>
        /// CgParts設定
        /// </summary>
        public CgPartsConfig CgParts { get; private set; }

        /// <summary>
        /// OP説明を飛ばす
        /// </summary>
        public OpSkip opSkip { get; private set; }

        /// <summary>
        /// DBの初期設定値を各設定項目に読み込む
        /// </summary>
        public void Initialize()
        {
            // Needs a DataBaseHolder in the scene: without one the singleton logs an error and
            // returns null, and reading LoadDataBase from it then throws.
            LoadDatabase loadDatabase = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase;

            //テキスト設定
            Text.isOpacity = loadDatabase.GetIniSetting("msg_windowopacity").inisetflag;
            // The opacity flag and percentage come from the same key, msg_windowopacity; int.Parse
            // throws FormatException if the stored value is empty or not a whole number.
            Text.OpacityValue = int.Parse(loadDatabase.GetIniSetting("msg_windowopacity").inisetvalue);
            // isFontColor takes the flag of msg_readingfontcolor, while the colour itself is that
            // key's value kept as a raw string, not parsed.
            Text.isFontColor = loadDatabase.GetIniSetting("msg_readingfontcolor").inisetflag;
            Text.FontColorValue = loadDatabase.GetIniSetting("msg_readingfontcolor").inisetvalue;
            // Message and auto speeds take only the parsed values; the flags of these keys are
            // ignored.
            Text.MsgSpeedValue = int.Parse(loadDatabase.GetIniSetting("msg_speed").inisetvalue);
            Text.AutoSpeedValue = int.Parse(loadDatabase.GetIniSetting("msg_autospeed").inisetvalue);
            // The choice-continuation and unread-skip options take only each key's flag.
            Text.isAutoContinue = loadDatabase.GetIniSetting("msg_autoselect").inisetflag;
            Text.isSkipContinue = loadDatabase.GetIniSetting("msg_skipselect").inisetflag;
            Text.isUnreadSkip = loadDatabase.GetIniSetting("msg_unreaad").inisetflag;

            //システム設定
            System.isFullScreen = loadDatabase.GetIniSetting("sys_screensize").inisetflag;
            // The boolean system options read only each key's flag; their values are ignored.
            System.isShowDialog = loadDatabase.GetIniSetting("sys_dialgbox").inisetflag;
            System.isShowReportMsg = loadDatabase.GetIniSetting("sys_reportmsg").inisetflag;
            System.isSaveEndReturn = loadDatabase.GetIniSetting("sys_saveend").inisetflag;
            System.EscRightAction = int.Parse(loadDatabase.GetIniSetting("sys_rightclick").inisetvalue);
            System.isCursorTracking = loadDatabase.GetIniSetting("sys_tracking").inisetflag;
            System.isCursorHide = loadDatabase.GetIniSetting("sys_cursorhide").inisetflag;
            // Resolution is the one system option read from a value, parsed from
            // display_resolution.
            System.Resolution = int.Parse(loadDatabase.GetIniSetting("display_resolution").inisetvalue);

            //サウンド設定
            Sound.isMasterVol = loadDatabase.GetIniSetting("vol_master").inisetflag;
            // Each volume channel pairs an enable flag and a numeric level read from one key, e.g.
            // vol_bgm supplies both isBgm and BgmValue.
            Sound.MasterVolValue = int.Parse(loadDatabase.GetIniSetting("vol_master").inisetvalue);
            Sound.isBgm = loadDatabase.GetIniSetting("vol_bgm").inisetflag;
            Sound.BgmValue = int.Parse(loadDatabase.GetIniSetting("vol_bgm").inisetvalue);
            Sound.isAmbient = loadDatabase.GetIniSetting("vol_ambient").inisetflag;
            Sound.AmbientValue = int.Parse(loadDatabase.GetIniSetting("vol_ambient").inisetvalue);
            Sound.isSoundEffect = loadDatabase.GetIniSetting("vol_soundeffect").inisetflag;
            Sound.SoundEffectValue = int.Parse(loadDatabase.GetIniSetting("vol_soundeffect").inisetvalue);
            Sound.isSystemSe = loadDatabase.GetIniSetting("vol_syseffect").inisetflag;
            Sound.SystemSeValue = int.Parse(loadDatabase.GetIniSetting("vol_syseffect").inisetvalue);
            Sound.isVoiceVol = loadDatabase.GetIniSetting("vol_voice").inisetflag;
            Sound.VoiceVolValue = int.Parse(loadDatabase.GetIniSetting("vol_voice").inisetvalue);
            // Click-stop reads only a flag, so SoundConfig has no numeric value property for it.
            Sound.isClickStop = loadDatabase.GetIniSetting("vol_clickstop").inisetflag;

            //ボイス設定
            Voice.VoiceChara = new VoiceConfig.VoiceCharaData[CharacterNum];
            // Each call replaces any earlier array with a new one of CharacterNum entries; with
            // the default of 16 the keys run from voc_chara1 to voc_chara16.
            for (int i = 0; i < Voice.VoiceChara.Length; i++)
            {
                // Keys are one-based while the array is zero-based: index 0 reads voc_chara1.
                string charaKey = "voc_chara" + (i + 1);
                // Each slot gets an object before the empty check, so no entry is left null even
                // when it is skipped.
                Voice.VoiceChara[i] = new VoiceConfig.VoiceCharaData();

                //設定値の無いキャラは初期値のまま
                if (loadDatabase.GetIniSetting(charaKey).inisetvalue == string.Empty)
                {
                    // An empty value leaves the slot at its defaults: volume 0 and both flags
                    // false.
                    continue;
                }

                Voice.VoiceChara[i].VoiceVolumeValue = int.Parse(loadDatabase.GetIniSetting(charaKey).inisetvalue);
                // The same flag feeds both isVoiceTest and isVoiceOn.
                Voice.VoiceChara[i].isVoiceTest = loadDatabase.GetIniSetting(charaKey).inisetflag;
                Voice.VoiceChara[i].isVoiceOn = loadDatabase.GetIniSetting(charaKey).inisetflag;
            }
        }

        #region 各設定項目

        #region テキスト設定

        /// <summary>
        /// テキスト設定情報
        /// </summary>
        public class TextConfig
        {
            public TextConfig()
            {
            }

            /// <summary>
            /// 不透明度
            /// </summary>
            public bool isOpacity { get; set; }

            /// <summary>
            ///透明度値
            /// </summary>
            public int OpacityValue { get; set; }

            /// <summary>
            /// メッセージスキップ速度
            /// </summary>
            public int MsgSpeedValue { get; set; }
            
            /// <summary>
            /// オート速度
            /// </summary>
            public int AutoSpeedValue { get; set; }

            /// <summary>
            /// オート選択肢
            /// </summary>
            public bool isAutoContinue { get; set; }

            /// <summary>
            /// スキップ選択肢
            /// </summary>
            public bool isSkipContinue { get; set; }

            /// <summary>
            /// 未読スキップ
            /// </summary>
            public bool isUnreadSkip { get; set; }

            /// <summary>
            /// 文字色
            /// </summary>
            public bool isFontColor { get; set; }

            /// <summary>
            /// 文字色値
            /// </summary>
            public string FontColorValue { get; set; }
        }

        #endregion

        #region システム設定

        /// <summary>
        /// システム設定情報
        /// </summary>
        public class SystemConfig
        {
            public SystemConfig()
            {
            }

            /// <summary>
            /// フルスクリーンにする
            /// </summary>
            public bool isFullScreen { get; set; }

            /// <summary>
            /// 禁句表示メッセージ
            /// </summary>
            public bool isShowReportMsg { get; set; }

            /// <summary>
            /// ダイアログボックス
            /// </summary>
            public bool isShowDialog { get; set; }

            /// <summary>
            /// 他スレ再生
            /// </summary>
            public bool isSaveEndReturn { get; set; }

            /// <summary>
            /// esc・右クリック動作
            /// </summary>
            public int EscRightAction { get; set; }

            /// <summary>
            /// カーソルトラッキング
            /// </summary>
            public bool isCursorTracking { get; set; }

            /// <summary>
            /// カーソル非表示
            /// </summary>
            public bool isCursorHide { get; set; }

            /// <summary>
            /// Filled by Initialize from the parsed value of display_resolution; there is no
            /// matching flag.
            /// </summary>
            public int Resolution { get; set; }
        }

        #endregion

        #region サウンド設定

        /// <summary>
        /// サウンド設定情報
        /// </summary>
        public class SoundConfig
        {
            public SoundConfig()
            {
            }
            /// <summary>
            /// マスターボリューム
            /// </summary>
            public bool isMasterVol { get; set; }
            /// <summary>
            /// マスターボリューム値
            /// </summary>
            public int MasterVolValue { get; set; }

            /// <summary>
            /// サウンドエフェクト
            /// </summary>
            public bool isSoundEffect { get; set; }
            /// <summary>
            /// サウンドエフェクト値
            /// </summary>
            public int SoundEffectValue { get; set; }

            /// <summary>
            /// ボイス音量
            /// </summary>
            public bool isVoiceVol { get; set; }
            /// <summary>
            /// ボイス音量値
            /// </summary>
            public int VoiceVolValue { get; set; }

            /// <summary>
            /// BGM音量
            /// </summary>
            public bool isBgm { get; set; }

            /// <summary>
            /// BGM音量値
            /// </summary>
            public int BgmValue { get; set; }

            /// <summary>
            /// システムSE
            /// </summary>
            public bool isSystemSe { get; set; }
            
            /// <summary>
            /// システムSE値
            /// </summary>
            public int SystemSeValue { get; set; }

            /// <summary>
            /// Set from the vol_clickstop flag; it has no paired numeric value.
            /// </summary>
            public bool isClickStop { get; set; }

            /// <summary>
            /// 環境音
            /// </summary>
            public bool isAmbient { get; set; }

            /// <summary>
            /// 環境音値
            /// </summary>
            public int AmbientValue { get; set; }
        }

        #endregion

        #region ボイス設定

        /// <summary>
        /// ボイス設定情報
        /// </summary>
        public class VoiceConfig
        {
            public VoiceConfig()
            {

            }

            /// <summary>
            /// Null until Initialize allocates it; index i holds the character whose key number is
            /// i + 1.
            /// </summary>
            public VoiceCharaData[] VoiceChara
            {
                get;
                set;
            }

            /// <summary>
            /// キャラクターボイスデータ
            /// </summary>
            public class VoiceCharaData
            {
                public VoiceCharaData()
                {

                }

                /// <summary>
                /// ボイスボリューム
                /// </summary>
                public int VoiceVolumeValue
                {
                    get;
                    set;
                }
                
                /// <summary>
                /// ボイスグループ値
                /// </summary>
                public int VoiceGroupValue
                {
                    // Initialize does not set this, so after Initialize it is 0.
                    get;
                    set;
                }

                /// <summary>
                /// ボイス再生フラグ
                /// </summary>
                public bool isVoiceOn
                {
                    get;
                    set;
                }

                /// <summary>
                /// ボイステストフラグ
                /// </summary>
                public bool isVoiceTest
                {
                    get;
                    set;
                }
            }
        }
        #endregion

        /// <summary>
        /// CgParts設定情報
        /// </summary>
        public class CgPartsConfig
        {
            public CgPartsConfig()
            {
            }

            /// <summary>
            /// No member of this class assigns it, so it is null after construction until a caller
            /// sets an array.
            /// </summary>
            public CgPartsData[] CgParts
            {
                get;
                set;
            }

            /// <summary>
            /// Record of one CG part's state; the constructor copies each argument into its
            /// property unchanged.
            /// </summary>
            public class CgPartsData
            {
                /// <summary>
                /// コンストラクタ
                /// </summary>
                /// <param name="_charaId">キャラId</param>
                /// <param name="_viewValue">表示値</param>
                /// <param name="_parts_id">パーツId</param>
                /// <param name="_partsNumber">パーツ番号</param>
                /// <param name="_category">パーツカテゴリ</param>
                /// <param name="_showFlag">表示中パーツ</param>
                /// <param name="_replayShowFlag">差分リプレイ再生時セット</param>
                public CgPartsData(int _charaId,
                                    int _viewValue,
                                    int _parts_id,
                                    int _partsNumber,
                                    int _category,
                                    bool _showFlag,
                                    bool _replayShowFlag)
                {
                    charaId = _charaId;
                    viewValue = _viewValue;
                    parts_id = _parts_id;
                    partsNumber = _partsNumber;
                    category = _category;
                    showFlag = _showFlag;
                    replayShowFlag = _replayShowFlag;
                }

                /// <summary>
                /// キャラId
                /// </summary>
                public int charaId { get; set; }
                /// <summary>
                /// 表示値
                /// </summary>
                public int viewValue { get; set; }
                /// <summary>
                /// パーツId
                /// </summary>
                public int parts_id { get; set; }
                /// <summary>
                /// パーツ番号
                /// </summary>
                public int partsNumber { get; set; }
                /// <summary>
                /// パーツカテゴリ
                /// </summary>
                public int category { get; set; }
                /// <summary>
                /// 表示中パーツフラグ
                /// </summary>
                public bool showFlag { get; set; }
                /// <summary>
                /// 差分リプレイ再生時セットフラグ
                /// </summary>
                public bool replayShowFlag { get; set; }
            }
        }

        /// <summary>
        /// OP内容を飛ばすか
        /// </summary>
        public class OpSkip
        {
            /// <summary>
            /// skipflag starts false, and Initialize does not set it.
            /// </summary>
            public OpSkip()
            {
            }

            /// <summary>
            /// OPスキップフラグ
            /// trueで飛ばす,false飛ばさない
            /// </summary>
            public bool skipflag { get; set; }

        }
        #endregion
    }
}
