/*
 * Loads the game's database records through a LoadDatabase component and turns them into
 * name-keyed lookup tables for BGM, title BGM, sound tests, replay events, gallery visuals, system
 * SE and ambient SE. Init must run first: it fills LoadDataBase with SetDBDatas, calls each Setup
 * method to build the tables, then calls DataClear. The Get methods read those tables and return
 * null for unknown keys, sometimes after logging an error. The Set methods change reading flags
 * and viewing counts either on the table entries or on LoadDataBase's own lists. A few getters
 * skip the tables and build a fresh dictionary or query LoadDataBase on every call.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace CaltaDex
{
    public class DataBaseHolder : SingletonMonoBehaviour<DataBaseHolder>
    {
        /// <summary>
        /// Public, so Unity can serialize a reference set in the Inspector. Init adds a new
        /// LoadDatabase component to this GameObject only when the field is still null.
        /// </summary>
        public LoadDatabase LoadDataBase = null;

        /// <summary>システムSEプロパティ</summary>
        public Dictionary<string, System_SE> SystemSeTable { get; set; }

        /// <summary>環境SEプロパティ</summary>
        public Dictionary<string, Ambientse> AmbientSeTable { get; set; }

        /// <summary>タイトルBGMプロパティ</summary>
        private Dictionary<bool, UiBgmSource> UiBgmTable;

        /// <summary>Visualデータ情報プロパティ</summary>
        private Dictionary<string, UiVisualList> UiVisualTable;

        /// <summary>Eventデータ情報プロパティ</summary>
        private Dictionary<string, UiEventList> UiEventTable;

        /// <summary>Musicデータ情報プロパティ</summary>
        private Dictionary<string, UiMusicList> UiMusicTable;

        /// <summary>Easeデータ情報プロパティ</summary>
        private Dictionary<string, Easing> EasingTable { get; set; }

        /// <summary>UIサウンドテストプロパティ</summary>
        private List<UiSoundTest> UiSoundTestList = new List<UiSoundTest>();

        /// <summary>
        /// Does nothing unless StatusManager.isFirstStart is true. The data must be loaded by
        /// SetDBDatas before any Setup method reads it, and DataClear runs only after every table
        /// has been built. SetupEasing is not part of this sequence, so EasingTable stays null
        /// until it is called separately.
        /// </summary>
        public void Init()
        {
            // 起動が１回目でなければ実行しない
            if (!StatusManager.isFirstStart)
            {
                return;
            }

            // 読み込みクラスのインスタンス生成
            if (LoadDataBase == null)
            {
                LoadDataBase = base.gameObject.AddComponent<LoadDatabase>();
            }

            LoadDataBase.SetDBDatas();

            // ゲームに必要なものをセットアップ メソッドを呼んでいく
            SetupBgmMode();
            SetupTitleBgm();
            SetupSoundTest();
            SetupReplayMode();
            SetupVisualMode();
            SetupSystemSe();
            SetupAmbientSe();

            LoadDataBase.GetVisualCount();
            LoadDataBase.GetEventCount();

            // Keeps this GameObject, with its tables and LoadDatabase component, alive when a new
            // scene is loaded.
            DontDestroyOnLoad(base.gameObject);

            LoadDataBase.DataClear();
        }

        /// <summary>
        /// Builds one entry per voice sample in a group. Entries with voicesamplenumber 0 or a
        /// different voicegroupvalue are dropped, and the first one left gives the start number and
        /// the count. For example, with start 12, count 3 and identity "X", the ids are X0012,
        /// X0013 and X0014. First() throws InvalidOperationException if the group has no avg char
        /// or no matching entry.
        /// </summary>
        public UiVoiceTest[] GetVoiceTest(int voiceGroupValue)
        {
            Avgchar[] allAvgChar = LoadDataBase.GetAvgChar(voiceGroupValue);

            List<UiDataSourse> uigis = new List<UiDataSourse>();
            uigis.AddRange(LoadDataBase.UigisDic.Values);
            uigis.RemoveAll(x => x.voicesamplenumber == 0);
            uigis.RemoveAll(x => x.voicegroupvalue != voiceGroupValue);

            string rootPath = LoadDataBase.GetRootPath(allAvgChar.First().voice_path).root_path;
            int startIndex = uigis.First().voicesamplenumber;
            int last = uigis.First().voicesamplevalue;
            string idnt = allAvgChar.First().identity_value; ;

            List<UiVoiceTest> uiVoiceTests = new List<UiVoiceTest>();
            for (int i = 0; i < last; i++)
            {
                // D4 pads the number to at least four digits, so 7 becomes 0007, while 12345 keeps
                // all five digits.
                uiVoiceTests.Add(new UiVoiceTest(voiceGroupValue, rootPath, idnt + string.Format("{0:D4}", (startIndex + i))));
            }

            UiVoiceTest[] voiceTests = uiVoiceTests.ToArray();
            return voiceTests;
        }

        public UiDataSourse GetUigis(string taskname)
        {
            return LoadDataBase.GetUigis(taskname);
        }
        public IniSetting GetIniSetting(string taskname)
        {
            return LoadDataBase.GetIniSetting(taskname);
        }
        public Dialog_msg GetDialogMsg(string taskname)
        {
            return LoadDataBase.GetDialogMsg(taskname);
        }
        public FontSetting GetFontSetting(string taskname)
        {
            return LoadDataBase.GetFontSetting(taskname);
        }

        /// <summary>
        /// Only reloads data into LoadDataBase. None of the lookup tables are rebuilt.
        /// </summary>
        public void DebugSetup()
        {
            LoadDataBase.SetDBDatas();
        }

        /// <summary>
        /// Unlike the other Setup methods, this one has no early return, so every call replaces
        /// UiMusicTable. ToDictionary throws ArgumentException if two entries share a bgmName.
        /// </summary>
        public void SetupBgmMode()
        {
            List<UiMusicList> uiMusicList = new List<UiMusicList>();
            uiMusicList.AddRange(LoadDataBase.GetUiMusic());
            if (UiMusicTable == null)
            {
                UiMusicTable = new Dictionary<string, UiMusicList>();
            }
            UiMusicTable = uiMusicList.ToDictionary(uiMusic => uiMusic.bgmName);
        }

        /// <summary>
        /// Keyed by the bool bgmistiltecall, so the table holds at most two entries. Two sources
        /// with the same flag make ToDictionary throw.
        /// </summary>
        public void SetupTitleBgm()
        {
            if (null != UiBgmTable)
            {
                return;
            }
            UiBgmTable = new Dictionary<bool, UiBgmSource>();

            List<UiBgmSource> uiBgms = new List<UiBgmSource>();
            uiBgms.AddRange(LoadDataBase.GetUiBgm());
            UiBgmTable = uiBgms.ToDictionary(uibgm => uibgm.bgmistiltecall);


        }

        /// <summary>
        /// A list that is already filled is left as it is, so calling this again adds no
        /// duplicates.
        /// </summary>
        public void SetupSoundTest()
        {
            if (UiSoundTestList.Count != 0)
            {
                return;
            }

            UiSoundTestList.AddRange(LoadDataBase.GetSoundTest());
        }

        /// <summary>
        /// Builds the table once. A second call finds it non-null and keeps the old contents.
        /// </summary>
        public void SetupReplayMode()
        {
            List<UiEventList> uiEventList = new List<UiEventList>();
            uiEventList.AddRange(LoadDataBase.GetUiEvent());
            if (null != UiEventTable)
            {
                return;
            }
            UiEventTable = new Dictionary<string, UiEventList>();
            UiEventTable = uiEventList.ToDictionary(uiEvent => uiEvent.eventLabelName);
        }

        /// <summary>
        /// Same once-only pattern as SetupReplayMode, keyed by visualImageName. Duplicate names
        /// make ToDictionary throw.
        /// </summary>
        public void SetupVisualMode()
        {
            List<UiVisualList> uiVisualList = new List<UiVisualList>();
            uiVisualList.AddRange(LoadDataBase.GetUiVisual());
            if (null != UiVisualTable)
            {
                return;
            }
            UiVisualTable = new Dictionary<string, UiVisualList>();
            UiVisualTable = uiVisualList.ToDictionary(uiVisual => uiVisual.visualImageName);
        }

        /// <summary>
        /// Unlike the other tables, duplicate file_name values do not throw here. The first entry
        /// with a given name is kept and later ones are skipped.
        /// </summary>
        public void SetupSystemSe()
        {
            List<System_SE> systemSeList = new List<System_SE>();
            systemSeList.AddRange(LoadDataBase.GetSystemSe());
            if (SystemSeTable != null)
            {
                return;
            }
            SystemSeTable = new Dictionary<string, System_SE>();


            foreach (var systemSe in systemSeList)
            {
                if (!SystemSeTable.ContainsKey(systemSe.file_name))
                {
                    SystemSeTable.Add(systemSe.file_name, systemSe);
                }
            }
        }

        public void SetupAmbientSe()
        {
            List<Ambientse> ambientseList = new List<Ambientse>();
            ambientseList.AddRange(LoadDataBase.GetAmbientSe());
            if (null != AmbientSeTable)
            {
                return;
            }
            AmbientSeTable = new Dictionary<string, Ambientse>();
            // Duplicate file_name values in ambient SE data make ToDictionary throw, unlike the
            // system SE table.
            AmbientSeTable = ambientseList.ToDictionary(ambSe => ambSe.file_name);
        }

        public void SetupVoice()
        {
        }

        /// <summary>
        /// GetEasing reads EasingTable, which stays null until this method has run.
        /// </summary>
        public void SetupEasing()
        {
            List<Easing> easingList = new List<Easing>();
            easingList.AddRange(LoadDataBase.GetEasing());
            if (null != EasingTable)
            {
                return;
            }
            EasingTable = new Dictionary<string, Easing>();
            EasingTable = easingList.ToDictionary(easing => easing.easingName);
        }

        /// <summary>
        /// Returns the source whose bgmistiltecall is true, or null if no such source was loaded.
        /// </summary>
        public UiBgmSource GetTitleBgm()
        {
            if (!UiBgmTable.ContainsKey(true))
            {
                return null;
            }
            return UiBgmTable[true];
        }

        /// <summary>
        /// Keeps entries that match both sampleValue (default 1) and type. It returns null only
        /// when no sound tests were loaded at all. When some were loaded but none match, it returns
        /// an empty array.
        /// </summary>
        public UiSoundTest[] GetSoundTest(SoundTableType type, int sampleValue = 1)
        {
            List<UiSoundTest> soundTestList = new List<UiSoundTest>();

            if (UiSoundTestList.Count == 0)
            {
                return null;
            }

            for (int i = 0; i < UiSoundTestList.Count; i++)
            {

                if (UiSoundTestList[i].sampleValue != sampleValue)
                {
                    continue;
                }
                if (UiSoundTestList[i].type != type)
                {
                    continue;
                }

                soundTestList.Add(UiSoundTestList[i]);
            }
            UiSoundTest[] uisTest = soundTestList.ToArray();
            return uisTest;
        }

        /// <summary>
        /// Reads uigisinitialvalue straight from GetUigis's result, so a null result throws
        /// NullReferenceException here.
        /// </summary>
        public int GetInitialValue(string taskName)
        {
            UiDataSourse uigisData = GetUigis(taskName);

            int initialvalie = uigisData.uigisinitialvalue;

            return initialvalie;
        }

        public UiVisualList GetVisualMode(string imageName)
        {
            if (!UiVisualTable.ContainsKey(imageName))
            {
                return null;
            }
            return UiVisualTable[imageName];
        }

        /// <summary>
        /// 既読のフラグを立てるメソッド
        /// </summary>
        /// <param name="imageName"></param>
        /// <param name="flag"></param>
        public void SetVisualRedingFlag(string imageName, bool flag)
        {
            if (!UiVisualTable.ContainsKey(imageName))
            {
                return;
            }
            int findIndex = LoadDataBase.LoadVisualList.ToList().FindIndex(x => x.visualImageName == imageName);
            LoadDataBase.LoadVisualList[findIndex].galleryReadingFlag = flag;
        }

        /// <summary>
        /// Finds the first count entry with both this countCharaValue and countViewValue, then
        /// writes viewingCount to that entry through its index in LoadVisualCount. For example,
        /// charaValue 2 and viewNumber 5 update the first entry stored for chara 2, view 5.
        /// </summary>
        public void SetVisuslingCount(int charaValue, int viewNumber, int viewingCount)
        {
            List<UiVisualCount> uigisData = LoadDataBase.LoadVisualCount.FindAll(x => x.countCharaValue == charaValue);
            if (uigisData == null)
            {
                return;
            }
            UiVisualCount uiVisualCount = uigisData.Find(x => x.countViewValue == viewNumber);
            if (uiVisualCount == null)
            {
                return;
            }
            int findIndex = LoadDataBase.LoadVisualCount.FindIndex(x => x.countCharaValue == uiVisualCount.countCharaValue && x.countViewValue == uiVisualCount.countViewValue);
            LoadDataBase.LoadVisualCount[findIndex].countViewingValue = viewingCount;
        }

        public UiEventList GetReplayMode(string labelName)
        {
            if (!UiEventTable.ContainsKey(labelName))
            {
                return null;
            }
            return UiEventTable[labelName];

        }

        /// <summary>
        /// 既読のフラグを立てるメソッド
        /// </summary>
        /// <param name="keyName"></param>
        /// <param name="flag"></param>
        public void SetReplayRedingFlag(string keyName, bool flag)
        {
            if (!UiEventTable.ContainsKey(keyName))
            {
                return;
            }
            int findIndex = LoadDataBase.LoadEventList.FindIndex(x => x.eventLabelName == keyName);
            LoadDataBase.LoadEventList[findIndex].galleryReadingFlag = true;
        }

        public UiMusicList GetBgmMode(string columnName)
        {
            if (!UiMusicTable.ContainsKey(columnName))
            {
                Debug.LogError("Bgm名と一致するものが見つかりませんでした。");
                return null;
            }
            return UiMusicTable[columnName];
        }

        /// <summary>
        /// Changes the UiMusicList object held in UiMusicTable itself, which is what GetBgmReading
        /// later reads.
        /// </summary>
        public void SetBgmRedingFlag(string keyName, bool flag)
        {
            if (!UiMusicTable.ContainsKey(keyName))
            {
                return;
            }
            UiMusicTable[keyName].galleryReadingFlag = flag;
        }

        /// <summary>
        /// Collects music entries whose galleryReadingFlag is true, in the dictionary's enumeration
        /// order.
        /// </summary>
        public UiMusicList[] GetBgmReading()
        {
            List<UiMusicList> music = new List<UiMusicList>();
            foreach (string key in UiMusicTable.Keys)
            {
                if (!UiMusicTable[key].galleryReadingFlag)
                {
                    continue;
                }
                music.Add(UiMusicTable[key]);
            }
            UiMusicList[] music_s = music.ToArray();
            return music_s;
        }

        public UiMusicList[] GetUiMusicArray()
        {
            UiMusicList[] uiMusic = UiMusicTable.Values.ToArray();
            return uiMusic;
        }

        /// <summary>
        /// Logs the gallery count object before returning it.
        /// </summary>
        public UiGalleryCount GetGalleryCount()
        {
            UiGalleryCount uiGalleryCount = LoadDataBase.GetGalleryCount();
            Debug.Log(uiGalleryCount);
            return uiGalleryCount;
        }

        /// <summary>
        /// SoundEffectを取得するメソッド
        /// </summary>
        /// <param name="soundEffectName"></param>
        /// <returns></returns>
        public SoundEffect GetSoundEffect(string soundEffectName)
        {
            List<SoundEffect> soundEffects = new List<SoundEffect>();
            soundEffects.AddRange(LoadDataBase.GetSoundEffect());
            Dictionary<string, SoundEffect> soundEffect = new Dictionary<string, SoundEffect>();
            soundEffect = soundEffects.ToDictionary(se => se.name);
            if (!soundEffect.ContainsKey(soundEffectName))
            {
                Debug.LogError("SoundEffect名と一致するものが見つかりませんでした。");
                return null;
            }
            return soundEffect[soundEffectName];
        }

        /// <summary>
        ///   SoundEffectを取得するメソッド
        /// </summary>
        /// <param name="soundEffectName"></param>
        /// <returns></returns>
        public SoundEffect GetSoundEffectDB(string soundEffectName)
        {
            List<SoundEffect> soundEffects = new List<SoundEffect>();
            soundEffects.AddRange(LoadDataBase.GetSoundEffect());
            Dictionary<string, SoundEffect> soundEffect = new Dictionary<string, SoundEffect>();
            soundEffect = soundEffects.ToDictionary(se => se.file_name);
            if (!soundEffect.ContainsKey(soundEffectName))
            {
                Debug.LogError("SoundEffect名と一致するものが見つかりませんでした。");
                return null;
            }
            return soundEffect[soundEffectName];
        }

        /// <summary>
        /// Reads the table built by SetupSystemSe, so it needs Init to have run first.
        /// </summary>
        public System_SE GetSysSe(string systemSeName)
        {
            if (!SystemSeTable.ContainsKey(systemSeName))
            {
                Debug.LogError("systemSe名と一致するものが見つかりませんでした。");
                return null;
            }
            return SystemSeTable[systemSeName];

        }
        /// <summary>
        /// Looks up LoadDataBase.systemseDic directly instead of SystemSeTable. It returns null
        /// without logging when the name is missing.
        /// </summary>
        public System_SE GetSysSEDB(string systemSeName)
        {
            System_SE desSe = null;
            if (LoadDataBase.systemseDic.ContainsKey(systemSeName))
            {
                return LoadDataBase.systemseDic[systemSeName];
            }

            return desSe;
        }

        /// <summary>
        /// Reads the table built by SetupAmbientSe and logs an error for unknown names.
        /// </summary>
        public Ambientse GetAmbSe(string ambientSeName)
        {
            if (!AmbientSeTable.ContainsKey(ambientSeName))
            {
                Debug.LogError("ambientSe名と一致するものが見つかりませんでした。");
                return null;
            }
            return AmbientSeTable[ambientSeName];

        }

        public void GetVoice()
        {

        }

        /// <summary>
        /// Returns null without logging when the name is unknown.
        /// </summary>
        public Easing GetEasing(string easingName)
        {
            if (!EasingTable.ContainsKey(easingName))
            {
                return null;
            }
            return EasingTable[easingName];

        }
    }
}
