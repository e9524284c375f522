/*
 * Groups string-keyed lookup tables for character body and face images, CG entries, backgrounds
 * and voice paths, each holding one of the plain record classes nested below. The constructor
 * creates each dictionary and the CgListSet empty, and entries are then added through the exposed
 * dictionaries; the private setters keep outside code from swapping the dictionary instances
 * themselves. The record classes only copy constructor arguments into public fields, except
 * CgListSet, which wraps its own dictionary and tracks whether anything was ever stored.
 */
using System.Collections.Generic;

namespace CaltaDex.System
{
    public class RootPathManager
    {
        /// <summary>
        /// 立ち絵の参照先情報設定
        /// </summary>
        public Dictionary<string, SetStandRootPath> StandRootPath { get; private set; }
        /// <summary>
        /// 表情の参照先情報設定
        /// </summary>
        public Dictionary<string, SetFaceRootPath> FaceRootPath { get; private set; }
        /// <summary>
        /// 立ち絵画像設定
        /// </summary>
        public Dictionary<string, BodySet> BodySetRootPath { get; private set; }
        /// <summary>
        /// 表情画像設定
        /// </summary>
        public Dictionary<string, FaceSet> FaceSetRootPath { get; private set; }
        /// <summary>
        /// CG情報設定
        /// </summary>
        public CgListSet CGListSet { get; private set; }
        /// <summary>
        /// 音声情報の参照先情報設定
        /// </summary>
        public Dictionary<string, SetVoiceRootPath> VoiceRootPath { get; private set; }
        /// <summary>
        /// 背景情報の参照先情報設定
        /// </summary>
        public Dictionary<string, SetBgRootPath> BgRootPath { get; private set; }

        /// <summary>
        /// No data is loaded here; every table starts empty and stays so until entries are added to
        /// it.
        /// </summary>
        public RootPathManager()
        {
            StandRootPath = new Dictionary<string, SetStandRootPath>();
            FaceRootPath = new Dictionary<string, SetFaceRootPath>();
            BodySetRootPath = new Dictionary<string, BodySet>();
            FaceSetRootPath = new Dictionary<string, FaceSet>();
            CGListSet = new CgListSet();
            CgSetTable = new Dictionary<string, CgSet>();
            BgSet = new Dictionary<string, BackGroundSet>();
            VoiceRootPath = new Dictionary<string, SetVoiceRootPath>();
            BgRootPath = new Dictionary<string, SetBgRootPath>();

        }

        /// <summary>
        /// 立ち絵参照情報構造体
        /// </summary>
        /// <param name="_charaName">キャラクター名</param>
        /// <param name="_charaBody">立ち絵あらわす値</param>
        /// <param name="_charaRootPath">立ち絵のファイル名</param>
        public class SetStandRootPath
        {
            public string charaName;
            public string charaBody;
            public string charaRootPath;

            /// <summary>
            /// The character name and pose value are stored with the path, so a record taken out of
            /// StandRootPath still identifies what it belongs to.
            /// </summary>
            public SetStandRootPath(string _charaName, string _charaBody, string _charaRootPath)
            {
                charaName = _charaName;
                charaBody = _charaBody;
                charaRootPath = _charaRootPath;
            }
        }

        /// <summary>
        /// 表情参照情報構造体
        /// </summary>
        /// <param name="_charaName">キャラクター名</param>
        /// <param name="_charaBody">表情を表す値</param>
        /// <param name="_charaRootPath">表情のファイル名</param>
        public class SetFaceRootPath
        {
            public string charaName;
            public string charaBody;
            public string charaRootPath;
            /// <summary>
            /// Has the same three-string shape as SetStandRootPath but is a separate type, so the
            /// body and face tables cannot hold each other's records.
            /// </summary>
            public SetFaceRootPath(string _charaName, string _charaBody, string _charaRootPath)
            {
                charaName = _charaName;
                charaBody = _charaBody;
                charaRootPath = _charaRootPath;
            }
        }

        /// <summary>
        /// 立ち絵画像設定
        /// </summary>
        /// <param name="_charaName">キャラクター名</param>
        /// <param name="_bodyName">立ち汗設定に使用する名前</param>
        /// <param name="_bodyFileName">立ち絵画像のファイル名</param>
        /// <param name="_bodyViewValue">立ち絵の表示位置、大きさ</param>
        /// <param name="_bodyFaceValue">表情画像の表示位置、大きさ</param>
        public class BodySet
        {
            public string bodyCharaName;
            public string bodyName;
            public string bodyFileName;
            /// <summary>
            /// Display position and size are each held as one int here, and this class neither
            /// splits nor checks them.
            /// </summary>
            public int bodyViewValue;
            public int bodyFaceValue;
            public BodySet(string _bodyCharaName, string _bodyName, string _bodyFileName, int _bodyViewValue, int _bodyFaceValue)
            {
                bodyCharaName = _bodyCharaName;
                bodyName = _bodyName;
                bodyFileName = _bodyFileName;
                bodyViewValue = _bodyViewValue;
                bodyFaceValue = _bodyFaceValue;
            }
        }
        /// <summary>
        /// 表情画像設定
        /// </summary>
        /// <param name="_faceValue">表情画像を呼び出すときに必要な値</param>
        /// <param name="_faceName">表情設定時に使用する名前</param>
        /// <param name="_faceFileName">表情設定のファイル名</param>
        /// <param name="_faceViewValue">表情の表示位置、及び大きさ</param>
        public class FaceSet
        {
            /// <summary>
            /// faceValue is an int inside the record, while FaceSetRootPath keys its records by
            /// string.
            /// </summary>
            public int faceValue;
            public string faceName;
            public string faceFileName;
            public int faceViewValue;
            public FaceSet(int _faceValue, string _faceName, string _faceFileName, int _faceViewValue)
            {
                faceValue = _faceValue;
                faceName = _faceName;
                faceFileName = _faceFileName;
                faceViewValue = _faceViewValue;
            }
        }

        // CGの区分集合
        public class CgListSet
        {
            /// <summary>
            /// isData turns true on the first Set call and is never cleared, so IsData tells
            /// whether Set has ever run, not whether a given name exists.
            /// </summary>
            bool isData;
            private Dictionary<string, string> CgDic = new Dictionary<string, string>();

            public void Set(string _cgName, string _cgDivision)
            {
                // A name already present keeps its first division instead of throwing as
                // Dictionary.Add would: after Set("a","x") and Set("a","y"), GetValue("a") returns
                // "x", and isData is set either way.
                if (!CgDic.ContainsKey(_cgName))
                {
                    CgDic.Add(_cgName, _cgDivision);
                }
                isData = true;
            }
            public string GetValue(string _cgName)
            {
                // Uses the indexer, so an unknown name throws KeyNotFoundException; this class
                // offers no way to test for a name first.
                return CgDic[_cgName];
            }

            public bool IsData()
            {
                return isData;
            }
        }


        /// <summary>
        /// Maps a CG key to its CgSet of full-size, thumbnail and mode file names; the division for
        /// a CG name is kept separately in CGListSet.
        /// </summary>
        public Dictionary<string, CgSet> CgSetTable { get; private set; }
        public CgSet CGSet { get; private set; }

        /// <summary>
        /// 背景テーブル
        /// </summary>
        public Dictionary<string, BackGroundSet> BgSet { get; private set; }

        /// <summary>
        /// 背景参照情報構造体
        /// </summary>
        /// <param name="_bgName">背景名</param>
        public class SetBgRootPath
        {
            public string bgName;
            public string bgRootPath;
            /// <summary>
            /// Pairs a background name with a path; BackGroundSet repeats both fields alongside its
            /// display and extra file settings.
            /// </summary>
            public SetBgRootPath(string _bgName, string _bgRootPath)
            {
                bgName = _bgName;
                bgRootPath = _bgRootPath;
            }
        }

        /// <summary>
        /// 背景情報参照
        /// </summary>
        public class BackGroundSet
        {
            public string bgName;
            public string bgFileName;
            public string bgRootPath;
            /// <summary>
            /// Position is held as separate X and Y ints, unlike the body and face records, which
            /// use a single int each.
            /// </summary>
            public int bgPositionX;
            public int bgPositionY;
            public string bgColorFilter;
            /// <summary>
            /// Each background also carries a second file name and a volume value, so one record
            /// gives both image and that file's settings together.
            /// </summary>
            public string envFileName;
            public int envVolumeValue;
            public BackGroundSet(string _bgName, string _bgFileName, string _bgRootPath, int _bgPositionX, int _bgPositionY, string _bgColorFilter, string _envFileName, int _envVolumeValue)
            {
                bgName = _bgName;
                bgFileName = _bgFileName;
                bgRootPath = _bgRootPath;
                bgPositionX = _bgPositionX;
                bgPositionY = _bgPositionY;
                bgColorFilter = _bgColorFilter;
                envFileName = _envFileName;
                envVolumeValue = _envVolumeValue;
            }
        }

        /// <summary>
        /// CG参照情報
        /// </summary>
        public class CgSet
        {
            public string cgFileName;
            public string cgThumbFileName;
            public string cgModeFileName;
            /// <summary>
            /// Holds three file names for one CG entry; its division is looked up by name in
            /// CgListSet instead of being stored here.
            /// </summary>
            public CgSet(string _cgFileName, string _cgThumbFileName, string _cgModeFileName)
            {
                cgFileName = _cgFileName;
                cgThumbFileName = _cgThumbFileName;
                cgModeFileName = _cgModeFileName;
            }
        }


        /// <summary>
        /// 音声設定
        /// </summary>
        /// <param name="_identityValue">音声の参照を呼び出すときに使用する値</param>
        /// <param name="_voiceRootPath">音声データがあるファイルパス</param>
        public class SetVoiceRootPath
        {
            public string identityValue;
            public string voiceRootPath;
            /// <summary>
            /// Keeps the lookup value with the path, so a record taken from VoiceRootPath still
            /// carries the value it was filed under when the caller used that same value as the
            /// key.
            /// </summary>
            public SetVoiceRootPath(string _identityValue, string _voiceRootPath)
            {
                identityValue = _identityValue;
                voiceRootPath = _voiceRootPath;
            }
        }
    }
}
