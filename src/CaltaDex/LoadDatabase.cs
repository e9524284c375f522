/*
 * Reads every table of the arkadvdata folder into typed row arrays, indexes them into dictionaries
 * keyed by name-like columns, and derives UI, gallery, sound-test and character-graphic views from
 * them. SetDBDatas drives the load: each GetXxxDB reader calls CreateDBFolder for one table, casts
 * every column of the inherited dataTable rows, and returns an array that usually also lands in a
 * Load field. GetUigis joins uigis rows with system_se, anime_preset, voice, avgchar and rootpath,
 * so it runs only after those loads. The gallery builders share one uiGalleryCount, and
 * GetGraphicDataSource pairs charadata with body rows by index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using CaltaDex.System;
using CaltaDex.AdvSystem;
using CaltaDex.UI;
using DG.Tweening;
using TMPro; 

namespace CaltaDex {
    public class LoadDatabase : LoadDBBase {

        /// <summary>
        /// Folder name handed to every table reader and, at the end of SetDBDatas, to DeleteFile;
        /// all reads in SetDBDatas happen before that call.
        /// </summary>
        private string foldername = "arkadvdata";

        /// <summary>
        /// System sound rows keyed by their name column. SetDBDatas rebuilds it before GetUigis,
        /// which indexes it directly with each non-empty snd_click, so a click name absent here
        /// throws KeyNotFoundException during the load.
        /// </summary>
        public Dictionary<string, System_SE> systemseDic = new Dictionary<string, System_SE>();

        /// <summary>
        /// Rebuilt on every RelationVoiceData call from LoadVoice, keeping only the first voice row
        /// for each group_value; whatever is read from it reflects the most recent rebuild.
        /// </summary>
        public Dictionary<int, Voice> VoiceDic = new Dictionary<int, Voice>();

        private SoundDatas intexture;


        //===================================================================
        //データベースシートテーブル(arkadvdataの中にあるあらゆるデータのテーブル)
            
        /// <summary> arkadvdata/ambientse </summary>
        public Ambientse[] LoadAmbientSE;

        /// <summary> arkadvdata/anime_preset </summary>
        private Anime_preset[] LoadAnime_preset;

        /// <summary> arkadvdata/avgchar </summary>
        public Avgchar[] LoadAvgchar;

        /// <summary> arkadvdata/background </summary>
        public BackGround[] LoadBackGround;

        /// <summary> arkadvdata/body </summary>
        private Body[] LoadBody;

        /// <summary> arkadvdata/body_parts </summary>
        public Body_parts[] LoadBody_parts;

        /// <summary> arkadvdata/bgmmode </summary>
        public BgmMode[] LoadBgmMode;

        /// <summary> arkadvdata/cgmode </summary>
        public CgMode[] LoadCgMode;

        /// <summary> arkadvdata/cgparts </summary>
        public CgParts[] LoadCgParts;

        /// <summary> arkadvdata/cgpartspos </summary>
        public CgPartsPos[] LoadCgPartsPos;

        /// <summary> arkadvdata/charadata </summary>
        public CharaData[] LoadCharaData;

        /// <summary> arkadvdata/effect_option </summary>
        private Effect_Option[] LoadEffect_Option;

        /// <summary> arkadvdata/effector </summary>
        private Effector[] LoadEffector;

        /// <summary> arkadvdata/face </summary>
        private Face[] LoadFace;

        /// <summary> arkadvdata/face_parts </summary>
        public Face_parts[] LoadFace_parts;

        /// <summary> arkadvdata/motion_effect </summary>
        private Motion_Effect[] LoadMotion_Effect;

        /// <summary> arkadvdata/rootpath </summary>
        public Rootpath[] LoadRootpath;

        /// <summary> arkadvdata/rpmode </summary>
        public RpMode[] LoadRpMode;

        /// <summary> arkadvdata/soundeffect </summary>
        private SoundEffect[] LoadSoundEffect;

        /// <summary> arkadvdata/system_se </summary>
        private System_SE[] LoadSystemSE;

        /// <summary> arkadvdata/uigis </summary>
        private Uigis[] LoadUigis;

        /// <summary> arkadvdata/voice </summary>
        private Voice[] LoadVoice;

        /// <summary> arkadvdata/easing </summary>
        private Easing[] LoadEasing;

        /// <summary>
        /// Gallery visual entries, one per cgmode row as built by GetUiVisual; GetVisualCount
        /// replaces the array with a copy sorted by chara value, view value and view difference.
        /// </summary>
        public UiVisualList[] LoadVisualList;

        /// <summary>
        /// Per-view and per-character counts written by GetVisualCount; a view value of -1 marks a
        /// per-character total row whose third value is the number of views counted for that
        /// character.
        /// </summary>
        public List<UiVisualCount> LoadVisualCount;
        
        /// <summary>
        /// Gallery entries written by GetVisualCount: one per unlocked visual, plus one entry with
        /// difference -1 for each view that had none unlocked.
        /// </summary>
        public List<GalleryVisualList> LoadGalleryVisualList;

        /// <summary>
        /// Starts empty in SetDBDatas and is only filled by GetEventCount; GetViewEvent looks
        /// events up in it by thumbnail image, so GetEventCount must run first.
        /// </summary>
        public List<UiEventList> LoadEventList;
        
        /// <summary>
        /// Shared gallery counter, created in SetDBDatas before GetUiVisual writes the visual count
        /// into it; GetUiEvent and GetUiMusic also call SetParam on it, so calling either before
        /// SetDBDatas throws NullReferenceException.
        /// </summary>
        private UiGalleryCount uiGalleryCount;

        /// <summary>
        /// Replaced with a new instance on each SetDBDatas call, so references taken earlier keep
        /// the old instance.
        /// </summary>
        public UiCharaSet UiCharaSet { get; private set; }

        //===================================================================
        //辞書テーブル
        
        public Dictionary<string, BackGround> backGroundTable = new Dictionary<string, BackGround>();

        /// <summary>
        /// Keyed by cgmode image_name; ToDictionary throws ArgumentException if two rows share an
        /// image name, which stops SetDBDatas.
        /// </summary>
        public Dictionary<string, CgMode> cgModeTable = new Dictionary<string, CgMode>();

        /// <summary>
        /// Keyed by rpmode label_name; a repeated label makes SetDBDatas throw.
        /// </summary>
        public Dictionary<string, RpMode> rpModeTable = new Dictionary<string, RpMode>();

        /// <summary>
        /// Keyed by bgmmode file_name; two rows for the same file make SetDBDatas throw.
        /// </summary>
        public Dictionary<string, BgmMode> bgmModeTable = new Dictionary<string, BgmMode>();

        /// <summary>
        /// Keyed by the define column of dialog_msg. The rows are not kept in any field, so
        /// GetDialogMsg is the only way to reach them after loading.
        /// </summary>
        private Dictionary<string, Dialog_msg> dialogmsgDic = new Dictionary<string, Dialog_msg>();

        /// <summary>
        /// UI sources produced by GetUigis, keyed by their task name; GetUigis(string) reads from
        /// it.
        /// </summary>
        public Dictionary<string, UiDataSourse> UigisDic = new Dictionary<string, UiDataSourse>();

        /// <summary>
        /// Keyed by inisetting taskname and exposed as the live instance through GetIniSettingDic.
        /// </summary>
        private Dictionary<string, IniSetting> iniSettingDic = new Dictionary<string, IniSetting>();

        /// <summary>
        /// Keyed by fontsetting taskname; after loading, the fontsetting rows exist only in this
        /// dictionary.
        /// </summary>
        private Dictionary<string, FontSetting> fontSettingDic = new Dictionary<string, FontSetting>();

        /// <summary>
        /// Keyed by name followed directly by parts_file with no separator, so name chr with file
        /// arm01 gives chrarm01; any two rows that concatenate to the same string make ToDictionary
        /// throw during SetDBDatas.
        /// </summary>
        private Dictionary<string, Body_parts> bodyPartsDic = new Dictionary<string, Body_parts>();

        /// <summary>
        /// Built the same way from face_parts, name plus parts_file, which is the single string
        /// GetFaceParts expects.
        /// </summary>
        private Dictionary<string, Face_parts> facePartsDic = new Dictionary<string, Face_parts>();

        /// <summary>
        /// Keyed by effector name; GetEffector looks names up here.
        /// </summary>
        private Dictionary<string, Effector> effectorDic = new Dictionary<string, Effector>();

        /// <summary>
        /// cgparts rows keyed by image_name; a duplicate image name stops the load.
        /// </summary>
        private Dictionary<string, CgParts> cgPartsDic = new Dictionary<string, CgParts>();

        /// <summary>
        /// cgpartspos rows keyed by their numeric id.
        /// </summary>
        private Dictionary<int, CgPartsPos> cgPartsPosDic = new Dictionary<int, CgPartsPos>();
        //===================================================================


        public enum Soundtype {

            BGM = 0,
            SE = 1,
            VOICE = 2

        }

        /// <summary>
        /// Returns the dictionary instance itself rather than a copy, so edits by a caller show up
        /// in GetIniSetting; a later SetDBDatas swaps in a new instance that earlier callers do not
        /// see.
        /// </summary>
        public Dictionary<string, IniSetting> GetIniSettingDic() { return iniSettingDic; }

        /// <summary>
        /// Positions in the three-element array returned by RelationVoiceData, used by GetUigis and
        /// GetUiVoiceTest to pick out each value.
        /// </summary>
        private enum Enum_RelationVoiceData {

            group_value = 0,
            sample_number = 1,
            sample_value = 2

        }

        private string[] setsnd_clicktext = new string[0];

        void Start() {

            Array.Clear(setsnd_clicktext, 0, setsnd_clicktext.Length);

        }

        //各テーブルをMonoBehaviourに反映させる
        public void SetDBDatas() {

            // Tables are read one at a time. Most readers also store their result in the matching
            // Load field themselves, so these assignments leave the same array in place.
            LoadAmbientSE = GetAmbientseDB(foldername, "ambientse");

            LoadAnime_preset = GetAnime_presetDB(foldername, "anime_preset");

            LoadAvgchar = GetAvgcharDB(foldername, "avgchar");

            LoadBackGround = GetBackGroundDB(foldername, "background");

            LoadBody = GetBodyDB(foldername, "body");

            LoadBody_parts = GetBody_partsDB(foldername, "body_parts");

            LoadBgmMode = GetBgmModeDB(foldername, "bgmmode");

            LoadCgMode = GetCgModeDB(foldername, "cgmode");

            LoadCgParts = GetCgPartsDB(foldername, "cgparts");

            LoadCgPartsPos = GetCgPartsPosDB(foldername, "cgpartspos");

            LoadCharaData = GetCharaDataDB(foldername, "charadata");

            // dialog_msg, inisetting and fontsetting rows stay in locals and survive only as the
            // dictionaries built further down.
            Dialog_msg[] gandialogmsgDB = GetDialog_msgDB(foldername, "dialog_msg");

            LoadEffector = GetEffectorDB(foldername, "effector");

            LoadFace = GetFaceDB(foldername, "face");

            LoadFace_parts = GetFace_partsDB(foldername, "face_parts");

            LoadMotion_Effect = GetMotion_EffectDB(foldername, "motion_effect");

            LoadRootpath = GetRootpathDB(foldername, "rootpath");

            LoadRpMode = GetRpModeDB(foldername, "rpmode");

            LoadSoundEffect = GetSoundEffectDB(foldername, "soundeffect");

            IniSetting[] ganiSEtting = GetIniSetting(foldername, "inisetting");

            FontSetting[] gandefSettingDB = GetFontSettingDB(foldername, "fontsetting");

            LoadSystemSE = GetSystem_SEDB(foldername, "system_se");
            // systemseDic has to be filled here, ahead of GetUigis, because GetUigis reads click
            // sound file names from it; a repeated system_se name throws ArgumentException.
            List<System_SE> dataSystem_SE = new List<System_SE>();
            dataSystem_SE.AddRange(LoadSystemSE);

            systemseDic = dataSystem_SE.ToDictionary(data => data.name);

            LoadUigis = GetUigisDB(foldername, "uigis");

            LoadVoice = GetVoiceDB(foldername, "voice");

            // The counter must exist and be set up before GetUiVisual, which records the visual
            // count in it.
            uiGalleryCount = new UiGalleryCount();

            uiGalleryCount.Setup();

            UiCharaSet = new UiCharaSet();

            // Built from LoadCgMode, read above; each entry starts with its gallery flag false.
            LoadVisualList = GetUiVisual();

            // These lists stay empty until GetVisualCount and GetEventCount run, so callers
            // needing counts or events call those afterwards.
            LoadVisualCount = new List<UiVisualCount>();

            LoadGalleryVisualList = new List<GalleryVisualList>();
            
            LoadEventList = new List<UiEventList>();

            UigisDic = new Dictionary<string, UiDataSourse>();
            List<UiDataSourse> inUi2 = new List<UiDataSourse>();
            // GetUigis reads LoadUigis, LoadAnime_preset, LoadVoice, LoadAvgchar, LoadRootpath,
            // LoadSystemSE and systemseDic, all set above, so this step cannot move earlier; its
            // results are keyed by task name and a repeat throws ArgumentException.
            inUi2.AddRange(GetUigis());
            UigisDic = inUi2.ToDictionary(ui => ui.uigistaskname);

            iniSettingDic = new Dictionary<string, IniSetting>();
            List<IniSetting> inIniSand = new List<IniSetting>();
            inIniSand.AddRange(ganiSEtting);
            // Keyed by taskname, the key GetIniSetting looks up.
            iniSettingDic = inIniSand.ToDictionary(uiini => uiini.taskname);

            dialogmsgDic = new Dictionary<string, Dialog_msg>();
            List<Dialog_msg> inDm = new List<Dialog_msg>();
            inDm.AddRange(gandialogmsgDB);
            // Keyed by define, the column GetDialogMsg matches against its taskname argument.
            dialogmsgDic = inDm.ToDictionary(p => p.define);

            fontSettingDic = new Dictionary<string, FontSetting>();
            List<FontSetting> inFS = new List<FontSetting>();
            inFS.AddRange(gandefSettingDB);
            fontSettingDic = inFS.ToDictionary(font => font.taskname);

            effectorDic = new Dictionary<string, Effector>();
            // Effect names must be unique or the load stops with ArgumentException.
            effectorDic = LoadEffector.ToDictionary(effector => effector.name);

            bodyPartsDic = new Dictionary<string, Body_parts>();
            // Key is name plus parts_file, matching the single string GetBodyParts takes.
            bodyPartsDic = LoadBody_parts.ToDictionary(bodyParts => bodyParts.name + bodyParts.parts_file);

            facePartsDic = new Dictionary<string, Face_parts>();
            facePartsDic = LoadFace_parts.ToDictionary(faceParts => faceParts.name + faceParts.parts_file);

            backGroundTable = new Dictionary<string, BackGround>();
            // Keyed by background file_name.
            backGroundTable = LoadBackGround.ToDictionary(x => x.file_name);

            cgModeTable = new Dictionary<string, CgMode>();
            cgModeTable = LoadCgMode.ToDictionary(x => x.image_name);

            rpModeTable = new Dictionary<string, RpMode>();
            rpModeTable = LoadRpMode.ToDictionary(x => x.label_name);

            bgmModeTable = new Dictionary<string, BgmMode>();
            bgmModeTable = LoadBgmMode.ToDictionary(x => x.file_name);

            cgPartsDic = new Dictionary<string, CgParts>();
            cgPartsDic = LoadCgParts.ToDictionary(x => x.image_name);

            cgPartsPosDic = new Dictionary<int, CgPartsPos>();
            cgPartsPosDic = LoadCgPartsPos.ToDictionary(x => x.id);

            // Runs after every table has been read and indexed; nothing later in this method reads
            // the folder.
            DeleteFile(foldername);

        }

        /// <summary>
        /// Drops only the system_se and voice arrays. Afterwards GetSystemSe returns null, and
        /// GetSoundTest, GetUigis and RelationVoiceData fail on the null array until SetDBDatas
        /// reloads them.
        /// </summary>
        public void DataClear() {

            LoadSystemSE = null;

            LoadVoice = null;

        }

        /// <summary>
        /// Returns null when taskname has no entry; a null taskname makes ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        public IniSetting GetIniSetting(string taskname) {

            IniSetting inis = null;
                
            if (iniSettingDic.ContainsKey(taskname)) {

                inis = iniSettingDic[taskname];

                return inis;

            }

            return inis;

        }

        /// <summary>
        /// Looks up the UiDataSourse built by GetUigis during SetDBDatas; unknown names give null.
        /// </summary>
        public UiDataSourse GetUigis(string taskname) {

            UiDataSourse outUigis = null;

            if (UigisDic.ContainsKey(taskname)) {

                outUigis = UigisDic[taskname];

                return outUigis;
            
            }

            return outUigis;

        }

        /// <summary>
        /// Unlike GetUigis(string), this rebuilds a taskname dictionary from LoadUigis on every
        /// call, so each lookup costs a pass over all rows and duplicate task names throw here; an
        /// unknown name returns null.
        /// </summary>
        public Uigis GetUigisData(string taskName) {

            Uigis uigisData = null;

            Dictionary<string, Uigis> dic = new Dictionary<string, Uigis>();

            dic = LoadUigis.ToDictionary(x => x.taskname);

            if (dic.ContainsKey(taskName)) {

                uigisData = dic[taskName];

            }

            return uigisData;

        }

        /// <summary>
        /// The argument is matched against the define column of dialog_msg; null is returned when
        /// no row has it.
        /// </summary>
        public Dialog_msg GetDialogMsg(string taskname) {

            Dialog_msg outDialogmsg = null;

            if (dialogmsgDic.ContainsKey(taskname)) {

                outDialogmsg = dialogmsgDic[taskname];

            }

            return outDialogmsg;

        }

        /// <summary>
        /// Null when taskname has no fontsetting row.
        /// </summary>
        public FontSetting GetFontSetting(string taskname) {

            FontSetting outFontSetting = null;

            if (fontSettingDic.ContainsKey(taskname)) {

                outFontSetting = fontSettingDic[taskname];

                return outFontSetting;

            }

            return outFontSetting;

        }

        /// <summary>
        /// The argument must be the character name immediately followed by the parts file, as in
        /// the bodyPartsDic key; null if absent.
        /// </summary>
        public Body_parts GetBodyParts(string charaName_partsFile) {

            Body_parts outBodyParts = null;

            if (bodyPartsDic.ContainsKey(charaName_partsFile)) {

                outBodyParts = bodyPartsDic[charaName_partsFile];

                return outBodyParts;

            }

            return outBodyParts;

        }

        /// <summary>
        /// Same concatenated key as GetBodyParts, looked up in the face_parts index.
        /// </summary>
        public Face_parts GetFaceParts(string charaName_partsFile) {

            Face_parts outFaceParts = null;

            if (facePartsDic.ContainsKey(charaName_partsFile)) {

                outFaceParts = facePartsDic[charaName_partsFile];

                return outFaceParts;

            }

            return outFaceParts;

        }

        /// <summary>
        /// Null for an unknown effect name.
        /// </summary>
        public Effector GetEffector(string effectName) {

            Effector outEffector = null;

            if (effectorDic.ContainsKey(effectName)) {

                outEffector = effectorDic[effectName];

                return outEffector;

            }

            return outEffector;

        }

        /// <summary>
        /// Builds a name-keyed dictionary from LoadAvgchar on each call; duplicate names throw
        /// ArgumentException, unknown names return null.
        /// </summary>
        public Avgchar GetAvgchar(string name) {

            Avgchar outAvgchar = null;

            Dictionary<string, Avgchar> dic = new Dictionary<string, Avgchar>();

            dic = LoadAvgchar.ToDictionary(param => param.name);

            if (dic.ContainsKey(name)) {

                outAvgchar = dic[name];

            }

            return outAvgchar;

        }

        /// <summary> Ambientseのデータテーブルを返し、Ambientse内にデータを格納 </summary>
        public Ambientse[] GetAmbientseDB(string foldername, string tablename) {

            // Rows come from the inherited dataTable once CreateDBFolder has been called for this
            // table; each cast expects the column to hold exactly that type.
            CreateDBFolder(foldername, tablename);

            int id = 0;

            string name = string.Empty;

            string file_name = string.Empty;

            int volume_value = 0;

            int sample_value = 0;

            List<Ambientse> inAmbientse = new List<Ambientse>();

            Ambientse ambientse = null;

            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                name = (string)row["name"];

                file_name = (string)row["file_name"];

                volume_value = (int)row["volume_value"];

                sample_value = (int)row["sample_value"];

                ambientse = new Ambientse(id, name, file_name, volume_value, sample_value);

                inAmbientse.Add(ambientse);
            }
            // ToArray copies, so clearing the list afterwards leaves the stored array intact; the
            // same array is stored in LoadAmbientSE and returned.
            LoadAmbientSE = inAmbientse.ToArray();

            inAmbientse.Clear();

            return LoadAmbientSE;
                
        }

        /// <summary> Anime_presetのデータテーブルを返し、Anime_preset内にデータを格納 </summary>
        public Anime_preset[] GetAnime_presetDB(string foldername, string tablename) {

            // Coordinates are read as double while scale, time, rotate, loop and delay are read as
            // int, so the sheet's columns must hold those types.
            CreateDBFolder(foldername, tablename);

            int id = 0;

            string definedname = string.Empty;

            double initial_x = 0;

            double initial_y = 0;

            double disp_x = 0;

            double disp_y = 0;

            int scale_x = 0;

            int scale_y = 0;

            int anime_time = 0;

            int rotate = 0;

            int loop = 0;

            int delay = 0;

            string easingfunction = string.Empty;

            List<Anime_preset> inAnime_preset = new List<Anime_preset>();

            Anime_preset anime_preset = null;

            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                definedname = (string)row["definedname"];

                initial_x = (double)row["initial_x"];

                initial_y = (double)row["initial_y"];

                disp_x = (double)row["disp_x"];

                disp_y = (double)row["disp_y"];

                scale_x = (int)row["scale_x"];

                scale_y = (int)row["scale_y"];

                anime_time = (int)row["anime_time"];

                rotate = (int)row["rotate"];

                loop = (int)row["loop"];

                delay = (int)row["delay"];

                easingfunction = (string)row["easingfunction"];

                anime_preset = new Anime_preset(id, definedname, initial_x, initial_y, disp_x, disp_y, scale_x, scale_y, anime_time, rotate, loop, delay, easingfunction);

                inAnime_preset.Add(anime_preset);
            }

            // GetUigis later finds presets by definedname in this array, so it must be set before
            // GetUigis runs.
            LoadAnime_preset = inAnime_preset.ToArray();

            inAnime_preset.Clear();

            return LoadAnime_preset;
                
        }

        /// <summary> Avgcharのデータテーブルを返し、Avgchar内にデータを格納 </summary>
        public Avgchar[] GetAvgcharDB(string foldername, string tablename) {

            // group_value is what RelationRootpath, GetAvgChar and GetUiVoiceTest group by, and
            // the stand, face and voice path columns are rootpath ids later passed to GetRootPath.
            CreateDBFolder(foldername, tablename);

            int id = 0;

            string name = string.Empty;

            int group_value = 0;

            string show_name = string.Empty;

            int stand_path = 0;

            int face_path = 0;

            int voice_path = 0;

            string identity_value = string.Empty;

            //カラー表記
            string text_color = string.Empty;

            string backlog_image = string.Empty;

            List<Avgchar> inAvgchar = new List<Avgchar>();

            Avgchar avgchar = null;

            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                name = (string)row["name"];

                group_value = (int)row["group_value"];

                show_name = (string)row["show_name"];

                stand_path = (int)row["stand_path"];

                face_path = (int)row["face_path"];

                voice_path = (int)row["voice_path"];

                identity_value = (string)row["identity_value"];

                text_color = (string)row["text_color"];

                backlog_image = (string)row["backlog_image"];

                avgchar = new Avgchar(id, name, group_value, show_name, stand_path, face_path, voice_path, identity_value, text_color, backlog_image);

                inAvgchar.Add(avgchar);

            }

            
            LoadAvgchar = inAvgchar.ToArray();

            inAvgchar.Clear();

            return LoadAvgchar;
                
        }
            
        /// <summary> Backgroundのデータテーブルを返し、BackGround内にデータを格納 </summary>
        public BackGround[] GetBackGroundDB(string foldername, string tablename) {

            // file_name becomes the key of backGroundTable, so it has to be unique across rows.
            CreateDBFolder(foldername, tablename);

            int id = 0;

            string name = string.Empty;

            string file_name = string.Empty;

            int file_path = 0;

            int x_position = 0;

            int y_position = 0;

            string color_filter = string.Empty;

            string envsound_name = string.Empty;

            List<BackGround> inBackGround = new List<BackGround>();

            BackGround backGround = null;

            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                name = (string)row["name"];

                file_name = (string)row["file_name"];
                
                file_path = (int)row["file_path"];

                x_position = (int)row["x_position"];

                y_position = (int)row["y_position"];

                color_filter = (string)row["color_filter"];

                envsound_name = (string)row["envsound_name"];

                backGround = new BackGround(id, name, file_name, file_path, x_position, y_position, color_filter, envsound_name);

                inBackGround.Add(backGround);

            }

            LoadBackGround = inBackGround.ToArray();

            inBackGround.Clear();

            return LoadBackGround;

        }
       
        /// <summary> Bodyのデータテーブルを返し、Body内にデータを格納 </summary>
        public Body[] GetBodyDB(string foldername, string tablename) {

            // Body rows are later paired with charadata rows by position in GetGraphicDataSource,
            // so row order in this table matters.
            CreateDBFolder(foldername, tablename);

            int id = 0;

            string stand_name = string.Empty;

            int identity_value = 0;

            int parts1 = 0;

            int parts2 = 0;

            int parts3 = 0;

            int parts4 = 0;

            int parts5 = 0;

            int parts6 = 0;

            int parts7 = 0;

            int parts8 = 0;

            int parts9 = 0;

            int parts10 = 0;

            int parts11 = 0;

            int parts12 = 0;

            int parts13 = 0;

            int parts14 = 0;

            int parts15 = 0;

            List<Body> inBody = new List<Body>();

            Body body = null;

            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                stand_name = (string)row["stand_name"];

                identity_value = (int)row["identity_value"];

                parts1 = (int)row["parts1"];

                parts2 = (int)row["parts2"];

                parts3 = (int)row["parts3"];

                parts4 = (int)row["parts4"];

                parts5 = (int)row["parts5"];

                parts6 = (int)row["parts6"];

                parts7 = (int)row["parts7"];

                parts8 = (int)row["parts8"];

                parts9 = (int)row["parts9"];

                parts10 = (int)row["parts10"];

                parts11 = (int)row["parts11"];

                parts12 = (int)row["parts12"];

                parts13 = (int)row["parts13"];

                parts14 = (int)row["parts14"];

                parts15 = (int)row["parts15"];

                body = new Body(id, stand_name, identity_value, parts1, parts2, parts3, parts4, parts5, parts6, parts7, parts8, parts9, parts10, parts11, parts12, parts13, parts14, parts15);

                inBody.Add(body);

            }
            LoadBody = inBody.ToArray();

            inBody.Clear();

            return LoadBody;

        }

        /// <summary> Body_partsのデータテーブルを返し、Body_parts内にデータを格納 </summary>
        public Body_parts[] GetBody_partsDB(string foldername, string tablename) {

            // identity_value and parts_id are what RelationBodyParts2 filters on; name plus
            // parts_file forms the bodyPartsDic key.
            CreateDBFolder(foldername, tablename);

            int id = 0;

            string name = string.Empty;

            int identity_value = 0;

            int parts_id = 0;

            string parts_file = string.Empty;

            int xpos = 0;

            int ypos = 0;

            int facexpos = 0;

            int faceypos = 0;

            string region = string.Empty;

            List<Body_parts> inBody_parts = new List<Body_parts>();

            Body_parts body_parts = null;

            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                name = (string)row["name"];

                identity_value = (int)row["identity_value"];

                parts_id = (int)row["parts_id"];

                parts_file = (string)row["parts_file"];

                xpos = (int)row["xpos"];

                ypos = (int)row["ypos"];

                facexpos = (int)row["facexpos"];

                faceypos = (int)row["faceypos"];

                region = (string)row["region"];

                body_parts = new Body_parts(id, name, identity_value, parts_id, parts_file, xpos, ypos, facexpos, faceypos, region);

                inBody_parts.Add(body_parts);

            }
            LoadBody_parts = inBody_parts.ToArray();

            inBody_parts.Clear();

            return LoadBody_parts;

        }

        /// <summary> bgmmodeのデータテーブルを返し、BgmMode内にデータを格納 </summary>
        public BgmMode[] GetBgmModeDB(string foldername, string tablename) {

            // halfway_loop is stored as an int in the sheet and converted with ConversionBool
            // before construction.
            CreateDBFolder(foldername, tablename);

            int id = 0;

            string name = string.Empty;

            string file_name = string.Empty;

            bool halfway_loop = false;

            int halfway_loopInt = 0;

            int loop_position = 0;

            int giftsang_index = 0;

            string bgm_title = string.Empty;

            int volume_value = 0;

            int title_call = 0;

            List<BgmMode> inBgmMode = new List<BgmMode>();

            BgmMode bgmMode = null;

            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                name = (string)row["name"];

                file_name = (string)row["file_name"];

                halfway_loopInt = (int)row["halfway_loop"];

                halfway_loop = ConversionBool(halfway_loopInt);

                loop_position = (int)row["loop_position"];

                giftsang_index = (int)row["botton_index"];

                bgm_title = (string)row["bgm_title"];

                volume_value = (int)row["volume_value"];

                title_call = (int)row["title_call"];

                bgmMode = new BgmMode(id, name, file_name, halfway_loop, loop_position, giftsang_index, bgm_title, volume_value, title_call);

                inBgmMode.Add(bgmMode);

            }
            LoadBgmMode = inBgmMode.ToArray();

            inBgmMode.Clear();

            return LoadBgmMode;

        }
        
        /// <summary> cgmodeのデータテーブルを返し、CgMode内にデータを格納 </summary>
        public CgMode[] GetCgModeDB(string foldername, string tablename) {

            // Returns a fresh array without setting LoadCgMode; SetDBDatas assigns it.
            CreateDBFolder(foldername, tablename);

            int id = 0;

            int chara_value = 0;

            string image_name = string.Empty;

            string thumbnail_image = string.Empty;

            int view_value = 0;
            int view_difference = 0;

            string mode_image = string.Empty;//使わないかも

            List<CgMode> inCgMode = new List<CgMode>();

            CgMode cgMode = null;

            
            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                chara_value = (int)row["chara_value"];

                image_name = (string)row["image_name"];

                thumbnail_image = (string)row["thumbnail_image"];

                view_value = (int)row["view_value"];

                view_difference = (int)row["view_difference"];

                mode_image = (string)row["mode_image"];

                cgMode = new CgMode(id, chara_value, image_name, thumbnail_image, view_value, view_difference, mode_image);

                inCgMode.Add(cgMode);

            }

            CgMode[] outCgModes = inCgMode.ToArray();

            inCgMode.Clear();

            return outCgModes;

        }

        public CgParts[] GetCgPartsDB(string foldername, string tablename) {

            // The locals are declared without values, but each is assigned from the row before the
            // constructor uses it; the parts_id1 to parts_id15 columns map to the fifteen part
            // arguments in order.
            CreateDBFolder(foldername, tablename);

            int id, charaid, viewValue, partsId1, partsId2, partsId3, partsId4, partsId5, partsId6;

            int partsId7, partsId8, partsId9, partsId10, partsId11, partsId12, partsId13, partsId14, partsId15;

            string image_name;

            List<CgParts> inCgParts = new List<CgParts>();

            CgParts cgParts = null;

            foreach(DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                charaid = (int)row["charaid"];

                viewValue = (int)row["viewvalue"];

                image_name = (string)row["image_name"];

                partsId1 = (int)row["parts_id1"];

                partsId2 = (int)row["parts_id2"];

                partsId3 = (int)row["parts_id3"];

                partsId4 = (int)row["parts_id4"];

                partsId5 = (int)row["parts_id5"];

                partsId6 = (int)row["parts_id6"];

                partsId7 = (int)row["parts_id7"];

                partsId8 = (int)row["parts_id8"];

                partsId9 = (int)row["parts_id9"];

                partsId10 = (int)row["parts_id10"];

                partsId11 = (int)row["parts_id11"];

                partsId12 = (int)row["parts_id12"];

                partsId13 = (int)row["parts_id13"];

                partsId14 = (int)row["parts_id14"];

                partsId15 = (int)row["parts_id15"];

                cgParts = new CgParts(id, charaid, viewValue, image_name,

                    partsId1, partsId2, partsId3, partsId4, partsId5, partsId6, partsId7, partsId8, partsId9, partsId10,

                    partsId11, partsId12, partsId13, partsId14, partsId15);

                inCgParts.Add(cgParts);

            }

            return inCgParts.ToArray();

        }

        public CgPartsPos[] GetCgPartsPosDB(string foldername, string tablename) {

            // Each row gives one image's head position as three ints; id becomes the cgPartsPosDic
            // key.
            CreateDBFolder(foldername, tablename);

            int id;
            string image_name;
            int parts_head_x, parts_head_y, parts_head_z;

            List<CgPartsPos> inCgPartsPos = new List<CgPartsPos>();

            CgPartsPos cgPartsPos = null;

            foreach(DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                image_name = (string)row["image_name"];

                parts_head_x = (int)row["parts_head_x"];

                parts_head_y = (int)row["parts_head_y"];

                parts_head_z = (int)row["parts_head_z"];

                cgPartsPos = new CgPartsPos(id, image_name, parts_head_x,parts_head_y, parts_head_z);

                inCgPartsPos.Add(cgPartsPos);

            }

            return inCgPartsPos.ToArray();

        }

        /// <summary> charadataのデータテーブルを返し、CharaData内にデータを格納 </summary>
        public CharaData[] GetCharaDataDB(string foldername, string tablename) {

            // Row order must match the body table, because GetGraphicDataSource pairs the two by
            // index.
            CreateDBFolder(foldername, tablename);
            
            int id = 0;

            string name = string.Empty;

            string stand_name = string.Empty;

            int chara_value = 0;

            string backlog_image = string.Empty;

            int x_position = 0;

            int y_position = 0;

            int z_axis = 0;

            bool bgFilter = false;

            int college_filterInt = 0;

            string effect_name = string.Empty;

            List<CharaData> inCharaData = new List<CharaData>();

            CharaData charaData = null;

            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                name = (string)row["name"];

                stand_name = (string)row["stand_name"];
                
                chara_value = (int)row["chara_value"];

                backlog_image = (string)row["backlog_image"];

                x_position = (int)row["x_position"];

                y_position = (int)row["y_position"];

                z_axis = (int)row["z_axis"];

                // bg_filter is an int column turned into a bool by ConversionBool.
                college_filterInt = (int)row["bg_filter"];

                bgFilter = ConversionBool(college_filterInt);

                effect_name = (string)row["effect_name"];

                charaData = new CharaData(id,name,stand_name,chara_value,backlog_image,x_position,y_position,z_axis,bgFilter,effect_name);

                inCharaData.Add(charaData);

            }
            LoadCharaData = inCharaData.ToArray();

            inCharaData.Clear();

            return LoadCharaData;

        }

        /// <summary> dialog_msgのデータテーブルを返し、Dialog_msg内にデータを格納 </summary>
        public Dialog_msg[] GetDialog_msgDB(string foldername, string tablename) {

            // The returned array is not kept in a field; SetDBDatas turns it into dialogmsgDic
            // keyed by define.
            CreateDBFolder(foldername, tablename);
            
            int id = 0;

            string dialogType = string.Empty;

            string define = string.Empty;

            string buttonType = string.Empty;

            string message = string.Empty;

            string language = string.Empty;

            List<Dialog_msg> inDialog_msg = new List<Dialog_msg>();

            Dialog_msg dialogMsg = null;

            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                dialogType = (string)row["dialog_type"];

                define = (string)row["define"];

                buttonType = (string)row["button_type"];

                message = (string)row["message"];

                language = (string)row["language"];

                dialogMsg = new Dialog_msg(id, dialogType, define, buttonType, message, language);

                inDialog_msg.Add(dialogMsg);

            }

            Dialog_msg[] outDialogmsg = inDialog_msg.ToArray();

            inDialog_msg.Clear();

            return outDialogmsg;

        }

        /// <summary> effect_optionのデータテーブルを返し、Effect_Option内にデータを格納 </summary>
        public Effect_Option[] GetEffect_OptionDB(string foldername, string tablename) {

            // Positions here are doubles, unlike the int positions of the background, charadata
            // and motion_effect tables.
            CreateDBFolder(foldername, tablename);

            int id = 0;

            string effect_name = string.Empty;

            double x_position = 0;

            double y_position = 0;

            List<Effect_Option> inEffect_Option = new List<Effect_Option>();

            Effect_Option effect_Option = null;

            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                effect_name = (string)row["effect_name"];
                
                x_position = (double)row["x_position"];

                y_position = (double)row["y_position"];

                effect_Option = new Effect_Option(id, effect_name, x_position, y_position);

                inEffect_Option.Add(effect_Option);

            }
            LoadEffect_Option = inEffect_Option.ToArray();

            inEffect_Option.Clear();

            return LoadEffect_Option;

        }

        /// <summary> Effectorのデータテーブルを返し、inEffector内にデータを格納 </summary>
        public Effector[] GetEffectorDB(string foldername, string tablename) {

            // Only id, name and file_name are read; name becomes the effectorDic key.
            CreateDBFolder(foldername, tablename);

            int id = 0;

            string name = string.Empty;

            string file_name = string.Empty;

            List<Effector> inEffector = new List<Effector>();

            Effector effector = null;

            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                name = (string)row["name"];
                
                file_name = (string)row["file_name"];

                effector = new Effector(id, name, file_name);

                inEffector.Add(effector);

            }
            LoadEffector = inEffector.ToArray();

            inEffector.Clear();

            return LoadEffector;

        }
        
        /// <summary> Faceのデータテーブルを返し、Face内にデータを格納 </summary>
        public Face[] GetFaceDB(string foldername, string tablename) {

            // body_id is what RelationFaceData matches against a graphic source's identity_value;
            // parts1 to parts15 are part ids resolved through face_parts.
            CreateDBFolder(foldername, tablename);

            int id = 0;

            string name = string.Empty;

            string face_name = string.Empty;

            int body_id = 0;

            int parts1 = 0;

            int parts2 = 0;

            int parts3 = 0;

            int parts4 = 0;

            int parts5 = 0;

            int parts6 = 0;

            int parts7 = 0;

            int parts8 = 0;

            int parts9 = 0;

            int parts10 = 0;

            int parts11 = 0;

            int parts12 = 0;

            int parts13 = 0;

            int parts14 = 0;

            int parts15 = 0;

            List<Face> inFace = new List<Face>();

            Face face = null;

            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                name = (string)row["name"];

                face_name = (string)row["face_name"];

                body_id = (int)row["body_id"];

                parts1 = (int)row["parts1"];

                parts2 = (int)row["parts2"];

                parts3 = (int)row["parts3"];

                parts4 = (int)row["parts4"];

                parts5 = (int)row["parts5"];

                parts6 = (int)row["parts6"];

                parts7 = (int)row["parts7"];

                parts8 = (int)row["parts8"];

                parts9 = (int)row["parts9"];

                parts10 = (int)row["parts10"];

                parts11 = (int)row["parts11"];

                parts12 = (int)row["parts12"];

                parts13 = (int)row["parts13"];

                parts14 = (int)row["parts14"];

                parts15 = (int)row["parts15"];

                face = new Face(id, name, face_name, body_id, parts1, parts2, parts3, parts4, parts5, parts6, parts7, parts8, parts9, parts10, parts11, parts12, parts13, parts14, parts15);

                inFace.Add(face);

            }
            LoadFace = inFace.ToArray();

            inFace.Clear();

            return LoadFace;

        }

        /// <summary> Face_partsのデータテーブルを返し、Face_parts内にデータを格納 </summary>
        public Face_parts[] GetFace_partsDB(string foldername, string tablename) {

            // RelationFaceParts2 filters these rows on body_id and parts_id.
            CreateDBFolder(foldername, tablename);

            int id = 0;

            string name = string.Empty;

            int body_id = 0;

            int parts_id = 0;

            string parts_file = string.Empty;

            int xpos = 0;

            int ypos = 0;

            int facexpos = 0;

            int faceypos = 0;

            string region = string.Empty;

            List<Face_parts> inFace_parts = new List<Face_parts>();

            Face_parts face_parts = null;

            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                name = (string)row["name"];

                body_id = (int)row["body_id"];

                parts_id = (int)row["parts_id"];

                parts_file = (string)row["parts_file"];

                xpos = (int)row["xpos"];

                ypos = (int)row["ypos"];

                facexpos = (int)row["facexpos"];

                faceypos = (int)row["faceypos"];

                region = (string)row["region"];

                face_parts = new Face_parts(id, name, body_id, parts_id, parts_file, xpos, ypos, facexpos, faceypos, region);

                inFace_parts.Add(face_parts);

            }
            LoadFace_parts = inFace_parts.ToArray();

            inFace_parts.Clear();

            return LoadFace_parts;

        }
        
        /// <summary> motion_effecのデータテーブルを返し、Motion_Effect内にデータを格納 </summary>
        public Motion_Effect[] GetMotion_EffectDB(string foldername, string tablename) {

            // loop is an int column converted to bool with ConversionBool.
            CreateDBFolder(foldername, tablename);

            int id = 0;

            string name = string.Empty;

            string file_name = string.Empty;

            int x_position = 0;

            int y_position = 0;

            int loopInt = 0;
            bool loop =false;

            List<Motion_Effect> inMotion_Effect = new List<Motion_Effect>();

            Motion_Effect motion_Effect = null;
            
            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                name = (string)row["name"];

                file_name = (string)row["file_name"];

                x_position = (int)row["x_position"];

                y_position = (int)row["y_position"];

                loopInt = (int)row["loop"];

                loop = ConversionBool(loopInt);

                motion_Effect = new Motion_Effect(id, name, file_name, x_position, y_position, loop);

                inMotion_Effect.Add(motion_Effect);

            }
            LoadMotion_Effect = inMotion_Effect.ToArray();

            inMotion_Effect.Clear();

            return LoadMotion_Effect;

        }

        /// <summary> rootpathのデータテーブルを返し、Rootpath内にデータを格納 </summary>
        public Rootpath[] GetRootpathDB(string foldername, string tablename) {

            // Each row maps a numeric id to a path string; GetRootPath searches this array by id.
            CreateDBFolder(foldername, tablename);

            int id = 0;

            string rootValue = string.Empty;

            string rootPath = string.Empty;

            List<Rootpath> inRootpath = new List<Rootpath>();

            Rootpath rootpath = null;

            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                rootValue = (string)row["root_value"];

                rootPath = (string)row["root_path"];

                rootpath = new Rootpath(id, rootValue, rootPath);

                inRootpath.Add(rootpath);

            }
            LoadRootpath = inRootpath.ToArray();

            inRootpath.Clear();

            return LoadRootpath;

        }

        /// <summary> SoundRpmodeのデータテーブルを返し、RpMode 内にデータを格納 </summary>
        public RpMode[] GetRpModeDB(string foldername, string tablename) {

            // Rows with chara_value -1 are kept here but left out of the event gallery by
            // GetUiEvent.
            CreateDBFolder(foldername, tablename);

            int id = 0;

            int chara_value = 0;

            string label_name = string.Empty;

            string script_name = string.Empty;

            //未設置
            string title_name = string.Empty;

            //未設置
            string scene_text = string.Empty;

            string thumbnail_image = string.Empty;

            int view_value = 0;

            List<RpMode> inrpMode = new List<RpMode>();

            RpMode rpMode = null;

            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                chara_value = (int)row["chara_value"];

                label_name = (string)row["label_name"];

                script_name = (string)row["script_name"];

                //未設置
                title_name = (string)row["title_name"];

                //未設置
                scene_text = (string)row["scene_text"];

                thumbnail_image = (string)row["thumbnail_image"];

                view_value = (int)row["view_value"];

                rpMode = new RpMode(id, chara_value, label_name, script_name, title_name, script_name, thumbnail_image, view_value);

                inrpMode.Add(rpMode);

            }
            LoadRpMode = inrpMode.ToArray();

            inrpMode.Clear();

            return LoadRpMode;
                
        }

        /// <summary> SoundEffectのデータテーブルを返し、SoundEffect内にデータを格納 </summary>
        public SoundEffect[] GetSoundEffectDB(string foldername, string tablename) {

            // These rows feed GetSoundTest and GetSoundEffect.
            CreateDBFolder(foldername, tablename);

            int id = 0;

            string name = string.Empty;

            string file_name = string.Empty;

            int volume_value = 0;

            int sample_value = 0;

            List<SoundEffect> inSoundEffect = new List<SoundEffect>();

            SoundEffect soundEffect = null;

            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                name = (string)row["name"];
                
                file_name = (string)row["file_name"];

                volume_value = (int)row["volume_value"];

                sample_value = (int)row["sample_value"];

                soundEffect = new SoundEffect(id, name, file_name, volume_value, sample_value);

                inSoundEffect.Add(soundEffect);

            }
            LoadSoundEffect = inSoundEffect.ToArray();

            inSoundEffect.Clear();

            return LoadSoundEffect;

        }
            
        /// <summary> System_SEのデータテーブルを返し、System_SE内にデータを格納 </summary>
        public System_SE[] GetSystem_SEDB(string foldername, string tablename) {

            // Both name and file_name matter: systemseDic and System_sestring key by name, while
            // System_seint keys by file_name.
            CreateDBFolder(foldername, tablename);
            
            int id = 0;

            string name = string.Empty;

            string file_name = string.Empty;

            int volume_value = 0;

            int sample_value = 0;

            List<System_SE> inSystem_SE = new List<System_SE>();

            System_SE system_SE = null;

            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                name = (string)row["name"];

                file_name = (string)row["file_name"];

                volume_value = (int)row["volume_value"];

                sample_value = (int)row["sample_value"];

                system_SE = new System_SE(id, name, file_name, volume_value, sample_value);

                inSystem_SE.Add(system_SE);

            }
            LoadSystemSE = inSystem_SE.ToArray();

            inSystem_SE.Clear();

            return LoadSystemSE;

        }

        /// <summary> uigisのデータテーブルを返し、Uigis内にデータを格納 </summary>
        public Uigis[] GetUigisDB(string foldername, string tablename) {

            // visible, enabled, animation_wait and animation_loop are int columns converted by
            // ConversionBool; for GetUigis to succeed, animation must name an anime_preset
            // definedname and group_id must be -1 or a voice group.
            CreateDBFolder(foldername, tablename);

            int id = 0;

            string page = string.Empty;

            string modulename = string.Empty;

            string taskname = string.Empty;

            bool visible = false;

            int visibleInt = 0;

            bool enabled = false;

            int enabledInt = 0;


            double initial_x = 0;

            double initial_y = 0;

            double initial_z = 0;

            double disp_x = 0;

            double disp_y = 0;

            string animation = string.Empty;

            int animation_time = 0;
            
            bool animation_wait = false;

            int animation_waitInt = 0;

            bool animation_loop = false;

            int animation_loopInt = 0;


            int group_id = 0;
            
            string snd_click = string.Empty;

            string snd_cursor = string.Empty;


            int areawidth = 0;

            int areaheight = 0;

            int initial_value = 0;

            int max_value = 0;

            int min_value = 0;

            int help_time = 0;

            string help_text = string.Empty;

            string hpaddress = string.Empty;

            List<Uigis> inUigis = new List<Uigis>();

            Uigis uigis = null;

            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                page = (string)row["page"];

                modulename = (string)row["modulename"];

                taskname = (string)row["taskname"];

                visibleInt = (int)row["visible"];

                visible = ConversionBool(visibleInt);

                enabledInt = (int)row["enabled"];

                enabled = ConversionBool(enabledInt);


                initial_x = (double)row["initial_x"];

                initial_y = (double)row["initial_y"];

                initial_z = (double)row["initial_z"];

                disp_x = (double)row["disp_x"];

                disp_y = (double)row["disp_y"];

                animation = (string)row["animation"];

                animation_time = (int)row["animation_time"];

                animation_waitInt = (int)row["animation_wait"];

                animation_wait = ConversionBool(animation_waitInt);

                animation_loopInt = (int)row["animation_loop"];

                animation_loop = ConversionBool(animation_loopInt);


                group_id = (int)row["group_id"];

                snd_click = (string)row["snd_click"];

                snd_cursor = (string)row["snd_cursor"];

                areawidth = (int)row["areawidth"];

                areaheight = (int)row["areaheight"];

                initial_value = (int)row["initial_value"];

                max_value = (int)row["max_value"];

                min_value = (int)row["min_value"];

                help_time = (int)row["help_time"];

                help_text = (string)row["help_text"];

                hpaddress = (string)row["hpaddress"];

                uigis = new Uigis(id, page, modulename, taskname, visible, enabled, initial_x, initial_y, initial_z, disp_x, disp_y,
                animation, animation_time, animation_wait, animation_loop, group_id, snd_click, snd_cursor, areawidth, areaheight,
                initial_value,max_value,min_value,help_time,help_text,hpaddress);

                inUigis.Add(uigis);

            }

            // Not stored in LoadUigis here; SetDBDatas does that.
            Uigis[] outUigis = inUigis.ToArray();

            inUigis.Clear();

            return outUigis;

        }

        /// <summary> IniSettingのデータテーブルを返し、IniS内にデータを格納 </summary>
        public IniSetting[] GetIniSetting(string foldername, string tablename) {

            // Only flag values 0 and 1 are mapped, to false and true; any other value is logged
            // with the task name.
            CreateDBFolder(foldername, tablename);

            int id = 0;
            string taskGroup = string.Empty;

            string taskname = string.Empty;

            int inisetflag = 0;

            string inisetvalue = string.Empty;

            List<IniSetting> inIniSetting = new List<IniSetting>();

            IniSetting iniSetting = null;

            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                taskGroup = (string)row["task_group"];

                taskname = (string)row["taskname"];

                inisetflag = (int)row["inisetflag"];

                inisetvalue = (string)row["inisetvalue"];

                if(inisetflag == 0) {

                    iniSetting = new IniSetting(id, taskGroup, taskname, false, inisetvalue);

                } else if(inisetflag == 1) {

                    iniSetting = new IniSetting(id, taskGroup, taskname, true, inisetvalue);

                } else {

                    Debug.LogError("IniSetflagの値が不正ですtaskname：" + taskname);

                }

                inIniSetting.Add(iniSetting);

            }

            IniSetting[] outIniSetting = inIniSetting.ToArray();
            
            return outIniSetting;

        }

        /// <summary> VoiceのデータテーブルをVoice内にデータを格納 </summary>
        public Voice[] GetVoiceDB(string foldername, string tablename) {

            // RelationVoiceData keeps the first row per group_value, and VoicesearchSearchNo keys
            // these rows by name, so voice names must be unique.
            CreateDBFolder(foldername, tablename);

            int id = 0;

            string name = string.Empty;

            int group_value = 0;

            int sample_number = 0;

            int sample_value = 0;

            List<Voice> inVoice = new List<Voice>();

            Voice voice = null;

            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                name = (string)row["name"];

                group_value = (int)row["group_value"];

                sample_number = (int)row["sample_number"];

                sample_value = (int)row["sample_value"];

                voice = new Voice(id,
                    name,
                    group_value,
                    sample_number,
                    sample_value);

                inVoice.Add(voice);

            }

            LoadVoice = inVoice.ToArray();

            return LoadVoice;

        }


        /// <summary> easingのデータテーブルを返し、Easing 内にデータを格納 </summary>
        public Easing[] GetEasingDB(string foldername, string tablename) {

            // The easingname column supplies the name argument.
            CreateDBFolder(foldername, tablename);

            int id = 0;

            string name = string.Empty;

            string easingFunction = string.Empty;

            int easingTime = 0;

            List<Easing> inEasing = new List<Easing>();

            foreach (DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                name = (string)row["easingname"];

                easingFunction = (string)row["easingfunction"];

                easingTime = (int)row["easingtime"];

                Easing easing = new Easing(id, name, easingFunction, easingTime);

                inEasing.Add(easing);

            }

            Easing[] outEasing = inEasing.ToArray();

            return outEasing;

        }

        /// <summary> FontSettingのデータテーブルを返し、FontSetting 内にデータを格納 </summary>
        public FontSetting[] GetFontSettingDB(string foldername, string tablename) {

            // space_char and space_par are doubles; taskname becomes the fontSettingDic key.
            CreateDBFolder(foldername, tablename);

            int id = 0;

            string taskname = string.Empty;

            string fontaset = string.Empty;

            string materialpreset = string.Empty;

            string fontcolor = string.Empty;

            string fontcolor_off = string.Empty;

            string fontcolor_over = string.Empty;

            string fontcolor_on = string.Empty;

            int fontsize = 0;

            double space_char = 0;

            double space_par = 0;

            string alignment_side = string.Empty;

            string alignment_length = string.Empty;


            List<FontSetting> inFontSetting = new List<FontSetting>();

            FontSetting fontSetting = null;

            foreach(DataRow row in dataTable.Rows) {

                id = (int)row["id"];

                taskname = (string)row["taskname"];

                fontaset = (string)row["fontaset"];

                materialpreset = (string)row["materialpreset"];

                fontcolor = (string)row["fontcolor"];

                fontcolor_off = (string)row["fontcolor_off"];

                fontcolor_over = (string)row["fontcolor_over"];

                fontcolor_on = (string)row["fontcolor_on"];

                fontsize = (int)row["fontsize"];

                space_char = (double)row["space_char"];

                space_par = (double)row["space_par"];

                alignment_side = (string)row["alignment_side"];

                alignment_length = (string)row["alignment_length"];


                fontSetting = new FontSetting(id, taskname, fontaset, materialpreset,
                fontcolor, fontcolor_off, fontcolor_over, fontcolor_on,
                fontsize, space_char, space_par, alignment_side, alignment_length);

                inFontSetting.Add(fontSetting);

            }

            FontSetting[] outFontSetting = inFontSetting.ToArray();

            return outFontSetting;

        }
            
        /// <summary>
        /// Builds one UiDataSourse per uigis row in row order by joining it with the other tables:
        /// sound file names and numbers from system_se, the animation preset named by the row,
        /// voice numbers for its group_id and a voice root path. Every lookup is a fresh search or
        /// rebuilt dictionary, so cost grows with rows times table sizes.
        /// </summary>
        public UiDataSourse[] GetUigis() {

            List<UiDataSourse> or = new List<UiDataSourse>();

            UiDataSourse ouigis = null;

            for (int i = 0; i < LoadUigis.Length; i++) {

                int group_value = 0;

                int sample_number = 0;

                int sample_value = 0;

                string root_path = string.Empty;

                if (LoadUigis[i].group_id == -1) {

                    group_value = 0;
                    sample_number = 0;
                    sample_value = 0;
                    root_path = string.Empty;

                } else if (VoicesearchSearchNo(LoadUigis[i].group_id) == -1) {

                    group_value = 0;
                    sample_number = 0;
                    sample_value = 0;
                    root_path = string.Empty;

                } else {
                    
                    group_value = LoadVoice[VoicesearchSearchNo(LoadUigis[i].group_id)].group_value;

                    sample_number = LoadVoice[VoicesearchSearchNo(LoadUigis[i].group_id)].sample_number;

                    sample_value = LoadVoice[VoicesearchSearchNo(LoadUigis[i].group_id)].sample_value;

                    root_path = LoadRootpath[VoicesearchSearchNo(LoadUigis[i].group_id)].root_path;

                }


                // clickString2 is the click sound's file name; it stays empty when snd_click is
                // empty, and a non-empty name missing from systemseDic throws
                // KeyNotFoundException.
                string clickString = LoadUigis[i].snd_click;

                string clickString2 = string.Empty;

                if (clickString != string.Empty) {

                    clickString2 = systemseDic[clickString].file_name;

                }

                // All four System_seint values search by the click file name: 0 and 2 give its
                // volume_value, 1 and 3 its sample_value, or 0 when this row's snd_cursor is
                // empty. AnimationSearch returns -1 for an unknown animation and indexing
                // LoadAnime_preset with it throws, so every row's animation must match a
                // definedname.
                ouigis = new UiDataSourse(
                    LoadUigis[i].taskname,
                    LoadUigis[i].modulename,
                    LoadUigis[i].visible,
                    LoadUigis[i].enabled,
                    LoadUigis[i].initial_x,
                    LoadUigis[i].initial_y,
                    LoadUigis[i].initial_z,
                    LoadUigis[i].disp_x,
                    LoadUigis[i].disp_y,
                    LoadUigis[i].animation_time,
                    LoadUigis[i].animation_wait,
                    LoadUigis[i].animation_loop,
                    LoadUigis[i].snd_click,
                    System_sestring(LoadUigis[i].snd_click,0,i),
                    System_seint(clickString2,0,i),
                    System_seint(clickString2,1,i),
                    LoadUigis[i].snd_cursor,
                    System_sestring(LoadUigis[i].snd_cursor,1,i),
                    System_seint(clickString2,2,i),
                    System_seint(clickString2,3,i),
                    LoadUigis[i].areawidth,
                    LoadUigis[i].areaheight,
                    LoadUigis[i].initial_value,
                    LoadUigis[i].max_value,
                    LoadUigis[i].min_value,
                    LoadUigis[i].help_time,
                    LoadUigis[i].help_text,
                    LoadUigis[i].hpaddress,
                    LoadAnime_preset[AnimationSearch(LoadUigis[i].animation)].definedname,
                    LoadAnime_preset[AnimationSearch(LoadUigis[i].animation)].initial_x,
                    LoadAnime_preset[AnimationSearch(LoadUigis[i].animation)].initial_y,
                    LoadAnime_preset[AnimationSearch(LoadUigis[i].animation)].disp_x,
                    LoadAnime_preset[AnimationSearch(LoadUigis[i].animation)].disp_y,
                    LoadAnime_preset[AnimationSearch(LoadUigis[i].animation)].scale_x,
                    LoadAnime_preset[AnimationSearch(LoadUigis[i].animation)].scale_y,
                    LoadAnime_preset[AnimationSearch(LoadUigis[i].animation)].anime_time,
                    LoadAnime_preset[AnimationSearch(LoadUigis[i].animation)].rotate,
                    LoadAnime_preset[AnimationSearch(LoadUigis[i].animation)].loop,
                    LoadAnime_preset[AnimationSearch(LoadUigis[i].animation)].delay,
                    LoadAnime_preset[AnimationSearch(LoadUigis[i].animation)].easingfunction,
                    RelationVoiceData(LoadUigis[i].group_id)[(int)Enum_RelationVoiceData.group_value],
                    RelationVoiceData(LoadUigis[i].group_id)[(int)Enum_RelationVoiceData.sample_number],
                    RelationVoiceData(LoadUigis[i].group_id)[(int)Enum_RelationVoiceData.sample_value],
                    RelationRootpath(i,LoadUigis[i].group_id));

                or.Add(ouigis);

            }

            UiDataSourse[] outUigis = or.ToArray();

            return outUigis;

        }

        /// <summary> 
        /// 指定条件に合致したかを返す
        /// </summary>
        /// <param name="searchtxt"> 条件を指定する文字 </param>
        private int VoicesearchSearchNo(int searchtxt) {

            // Returns -1 when no character with a same-named voice has that group value; otherwise
            // the position of the matched name among named voices. Example: characters A and B
            // whose voices have groups 3 and 5 give [3,5] and [A,B]; searching 5 finds position 1,
            // LoadAvgchar[1] is B, and B sits at 1 in the name list, so 1 is returned.
            int foundIndex = 0;

            List<int> voiceGroupValue = new List<int>();

            // Keying voices by name throws ArgumentException when two voice rows share a name.
            Dictionary<string, Voice> inVoiceDic = LoadVoice.ToDictionary(param => param.name);

            //全てのLoadVoice.groupvalue（索引対象）が格納されている
            foreach (Avgchar tem in LoadAvgchar) {

                    if (inVoiceDic.ContainsKey(tem.name)) {

                        int groupValue = inVoiceDic[tem.name].group_value;

                        voiceGroupValue.Add(groupValue);

                    }

                }

            //該当する要素が無かった場合は-1が返る
            int voiceGroupValue2 = voiceGroupValue.IndexOf(searchtxt);

            List<string> voiceGroupValueName = new List<string>();

                foreach (Avgchar tem in LoadAvgchar) {

                    if (inVoiceDic.ContainsKey(tem.name)) {

                        voiceGroupValueName.Add(inVoiceDic[tem.name].name);

                    }

                }

            if (voiceGroupValue2 == -1) {

                foundIndex = -1;

            } else {

                foundIndex = voiceGroupValueName.IndexOf(LoadAvgchar[voiceGroupValue2].name);

            }
            return foundIndex;

        }

        /// <summary> 
        /// アニメーションプリセットのdefinednameを指定する
        /// </summary>
        /// <param name="searchtxt"> 条件を指定する文字 </param>
        private int AnimationSearch(string searchtxt) {

            // IndexOf uses ordinal string equality and returns the first matching preset, or -1
            // when none matches; callers index LoadAnime_preset with the result directly.
            List<string> animationPreset = new List<string>();

                for (int i = 0; i < LoadAnime_preset.Length; i++) {

                    animationPreset.Add(LoadAnime_preset[i].definedname);

                }

            int found_index = 0;

            return found_index = animationPreset.IndexOf(searchtxt);

        }

        /// <summary> 
        /// UiDataSourceのほうにsystemSEから持ってくる文字列
        /// </summary>
        /// <returns> 文字列 </returns>
        /// <param name="searchtext"> 検索したい文字列 </param>
        private string System_sestring(string searchtext,int stringNo,int counts) {

            // stringNo only chooses which error text is logged, 0 for click sounds and 1 for
            // cursor sounds; both return the file_name of the system_se row whose name equals
            // searchtext. An empty searchtext returns an empty string without lookup, and an
            // unknown name logs and also returns empty.
            string out_String = string.Empty;

            Dictionary<string, System_SE> inSystem_SE = new Dictionary<string, System_SE>();

            List<System_SE> inSystem_SE2 = new List<System_SE>();


                inSystem_SE2.AddRange( LoadSystemSE);

                // The name dictionary is rebuilt on each call; duplicate system_se names throw
                // ArgumentException here.
                inSystem_SE = inSystem_SE2.ToDictionary(data => data.name);

                if (searchtext != string.Empty) {

                    switch (stringNo) {

                        case 0:
                            if (inSystem_SE.ContainsKey(searchtext)) {

                                System_SE systemSe = inSystem_SE[searchtext];

                                out_String = systemSe.file_name;

                            } else {
                                Debug.LogError(searchtext + "はsnd_clickのキーに登録されていません");

                            }
                            break;
                        case 1:
                            if (inSystem_SE.ContainsKey(searchtext)) {

                                System_SE systemSe = inSystem_SE[searchtext];

                                out_String = systemSe.file_name;

                            } else {

                                Debug.LogError(searchtext + "はsnd_cursorのキーに登録されていません");

                            }
                            break;
                        default:
                            Debug.LogError("例外のナンバーです。");
                            break;

                    }

                }




            return out_String;
        }

        /// <summary> 
        /// UiDataSourseのほうにsystemSEから持ってくる数値
        /// </summary>
        /// <returns>int</returns>
        private int System_seint(string searchtext, int stringNo, int counts) {

            // Keyed by file_name, unlike System_sestring; the ContainsKey guard below keeps the
            // first row for a repeated file name instead of throwing.
            int outInt = 0;

            string cursorName = string.Empty;

            Dictionary<string, System_SE> inSystem_SE = new Dictionary<string, System_SE>();

            List<System_SE> inSystem_SE2 = new List<System_SE>();

            inSystem_SE2.AddRange(LoadSystemSE);

            foreach (System_SE data in inSystem_SE2) {

                if (!inSystem_SE.ContainsKey(data.file_name)) {

                    inSystem_SE.Add(data.file_name, data);

                }
                                 
            }

            // Empty searchtext yields 0. Otherwise 0 and 2 return volume_value, 1 and 3 return
            // sample_value unless the uigis row at index counts has an empty snd_cursor, which
            // gives 0; a file name absent from system_se throws KeyNotFoundException.
            if (searchtext != string.Empty) {

                switch (stringNo) {

                    case 0:
                        outInt = inSystem_SE[searchtext].volume_value;
                        break;
                    case 1:
                        cursorName = LoadUigis[counts].snd_cursor;
                        if (cursorName == string.Empty) {
                            outInt = 0;
                        } else {
                            outInt = inSystem_SE[searchtext].sample_value;
                        }
                        break;
                    case 2:
                        outInt = inSystem_SE[searchtext].volume_value;
                        break;
                    case 3:
                        cursorName = LoadUigis[counts].snd_cursor;
                        if (cursorName == string.Empty) {
                            outInt = 0;
                        } else {
                            outInt = inSystem_SE[searchtext].sample_value;
                        }
                        break;
                    default:
                        Debug.LogError("例外のナンバーです。");
                        break;

                }

            }

            return outInt;

        }

        /// <summary> 
        /// UiDataSourseのほうにVoiceから値を持ってくる
        /// </summary>
        /// <returns>int</returns>
        private int[] RelationVoiceData(int groupID) {

            // Slots start at zero so group -1 returns [0,0,0] without touching LoadVoice.
            List<int> outint = new List<int>();

            outint.Add(0);
            outint.Add(0);
            outint.Add(0);

            if (groupID == -1) {

                return outint.ToArray();

            }

            VoiceDic = new Dictionary<int, Voice>();

            List<Voice> inVoice2 = new List<Voice>();

            inVoice2.AddRange(LoadVoice);

            // GroupBy keeps the first voice row of each group_value in LoadVoice order. Example:
            // rows (group 2, sample_number 12, sample_value 80) then (group 2, 5, 60) give
            // [2,12,80] for groupID 2; a groupID with no voice row throws KeyNotFoundException
            // below.
            VoiceDic = inVoice2.GroupBy(data => data.group_value)

                        .ToDictionary(
                        listdata => listdata.Key,

                        q => q.First());

            outint[(int)Enum_RelationVoiceData.group_value] = VoiceDic[groupID].group_value;

            outint[(int)Enum_RelationVoiceData.sample_number] = VoiceDic[groupID].sample_number;

            outint[(int)Enum_RelationVoiceData.sample_value] = VoiceDic[groupID].sample_value;


            return outint.ToArray();

        }

        /// <summary> 
        /// UiDataSourseのほうにRootpathからパスを持ってくる
        /// </summary>
        /// <returns>string</returns>
        private string RelationRootpath(int index,int groupID) {

            //UI用のボックスがvisible = falseならパスを引っ張らない
            if(!LoadUigis[index].visible) {
                return string.Empty;
            }

            string outString = string.Empty;

            // -1 means the UI row has no voice group, so there is no path to fetch.
            if (groupID == -1) {

                return outString;

            }

            Dictionary<int, Avgchar> OutgroupID = new Dictionary<int, Avgchar>();

            List<Avgchar> VoiceDic2 = new List<Avgchar>();

            VoiceDic2.AddRange(LoadAvgchar);

            // The first avgchar row per group_value supplies voice_path; a group with no character
            // leaves rootPathId at -1.
            OutgroupID = VoiceDic2.GroupBy(data => data.group_value)

                .ToDictionary(
                listdata => listdata.Key,

                q => q.First());

            int rootPathId = -1;

            if (OutgroupID.ContainsKey(groupID)) {
                rootPathId = OutgroupID[groupID].voice_path;
            }

            // voice_path is a rootpath id, and 0 or below means no path.
            if (rootPathId > 0) {

                // GetRootPath returns null when no rootpath row has that id, and reading root_path
                // then throws NullReferenceException, so each positive voice_path must exist in
                // rootpath. Example: group 2 whose first character has voice_path 3 yields the
                // root_path of rootpath id 3.
                Rootpath rootTemp = null;
                rootTemp = GetRootPath(rootPathId);
                outString = rootTemp.root_path;

            } else {
                return string.Empty;
            }

            return outString;
        }

        /// <summary> 
        /// BGMモードDBのデータを返す
        /// </summary>
        /// <returns>UiBgmSource</returns>
        public UiBgmSource[] GetUiBgm() {

            // Builds the BGM source list around title_call: -1 rows are skipped outright, 0 rows
            // are skipped but count as present, and any other value is added with ConversionBool
            // of it as the flag.
            List<UiBgmSource> inBgmList = new List<UiBgmSource>();

            UiBgmSource uiBgm = null;

            bool titleCall = false;

            bool titleCall2 = false;

            for (int i = 0; i < LoadBgmMode.Length; i++) {

                if (LoadBgmMode[i].title_call == -1) {

                        continue;

                }

                titleCall2 = true;

                if (LoadBgmMode[i].title_call == 0) {

                    continue;

                }

                bool titleCallBool = ConversionBool(LoadBgmMode[i].title_call);


                uiBgm = new UiBgmSource(LoadBgmMode[i].button_index,
                        LoadBgmMode[i].file_name,
                        LoadBgmMode[i].halfway_loop,
                        LoadBgmMode[i].loop_position,
                        LoadBgmMode[i].volume_value,
                        titleCallBool);

                inBgmList.Add(uiBgm);

                titleCall = true;

            }

            // With no row other than -1, including an empty table, a single empty source with
            // index 0 and no file name is returned.
            if (!titleCall2) {

                uiBgm = new UiBgmSource(0, string.Empty, false, 0, 0, false);

                inBgmList.Add(uiBgm);

            }

            // If rows exist but all are 0, row 0 is promoted: its title_call is set to 1 in
            // LoadBgmMode itself, so later calls add it in the main loop. Example: title_call
            // values [0, 0, -1] give one source built from row 0; [0, 1] give only row 1.
            if (!titleCall && titleCall2) {

                Debug.Log("title_callが全て0だったので id 1 に値を代入します");

                LoadBgmMode[0].title_call = 1;

                bool titleCallBool = ConversionBool(LoadBgmMode[0].title_call);

                uiBgm = new UiBgmSource(LoadBgmMode[0].button_index,
                    LoadBgmMode[0].file_name,
                    LoadBgmMode[0].halfway_loop,
                    LoadBgmMode[0].loop_position,
                    LoadBgmMode[0].volume_value,
                    titleCallBool);

                inBgmList.Add(uiBgm);

            }

            UiBgmSource[] outUiBgm = inBgmList.ToArray();

            return outUiBgm;

        }

        /// <summary> 
        /// SoundTestのデータを返す
        /// </summary>
        /// <returns>UiSoundTest</returns>
        public UiSoundTest[] GetSoundTest() {

            // Order is sound effects, then system sounds, then ambient sounds, each tagged with
            // its SoundTableType; a null array, such as system_se after DataClear, throws at its
            // Length.
            List<UiSoundTest> inSound = new List<UiSoundTest>();

            SoundEffect[] loadSoundEffect = LoadSoundEffect;

            System_SE[] loadSystemSE = LoadSystemSE;

            Ambientse[] loadAmbientSE = LoadAmbientSE;

            for (int i = 0; i < loadSoundEffect.Length; i++) {

                inSound.Add(new UiSoundTest(SoundTableType.SE,
                    loadSoundEffect[i].file_name,
                    loadSoundEffect[i].volume_value,
                    loadSoundEffect[i].sample_value));

            }

            for (int i = 0; i < loadSystemSE.Length; i++) {

                    inSound.Add(new UiSoundTest(SoundTableType.SystemSE,
                    loadSystemSE[i].file_name,
                    loadSystemSE[i].volume_value,
                    loadSystemSE[i].sample_value));

            }

            for (int i = 0; i < loadAmbientSE.Length; i++) {

                    inSound.Add(new UiSoundTest(SoundTableType.AmbientSE,
                    loadAmbientSE[i].file_name,
                    loadAmbientSE[i].volume_value,
                    loadAmbientSE[i].sample_value));

            }

            UiSoundTest[] outUiSoundTest = inSound.ToArray();

            return outUiSoundTest;

        }

        /// <summary>
        /// Works on a copy, so LoadAvgchar is untouched; returns an empty array when no row has
        /// groupValue.
        /// </summary>
        public Avgchar[] GetAvgChar(int groupValue) {

            List<Avgchar> inAvgChar = new List<Avgchar>();

            inAvgChar.AddRange(LoadAvgchar);

            inAvgChar.RemoveAll(x => x.group_value != groupValue);

            Avgchar[] outAvgChar = inAvgChar.ToArray();

            return outAvgChar;

        }
        public UiVoiceTest[] GetUiVoiceTest(int _groupValue) {

            List<UiVoiceTest> inUiVoice = new List<UiVoiceTest>();

            // First avgchar row per group_value; _groupValue must be one of them or the indexer
            // below throws KeyNotFoundException.
            Dictionary<int, Avgchar> groupID = new Dictionary<int, Avgchar>();

            List<Avgchar> inADV = new List<Avgchar>();

            inADV.AddRange(LoadAvgchar);

            groupID = inADV.GroupBy(data => data.group_value)

                        .ToDictionary(
                        listdata => listdata.Key,

                        q => q.First());

            // RelationVoiceData must also find a voice row for _groupValue, or it throws
            // KeyNotFoundException.
            int[] voiceData = RelationVoiceData(_groupValue);

            string txt = groupID[_groupValue].identity_value;

            for (int i = voiceData[(int)Enum_RelationVoiceData.sample_number], j = 1; j < voiceData[(int)Enum_RelationVoiceData.sample_number] + 1; j++) {

                string numberText = voiceData[(int)Enum_RelationVoiceData.sample_number].ToString();

                string padding = string.Empty;

                if (voiceData[(int)Enum_RelationVoiceData.sample_number] > 9) {

                    padding = "00";

                } else if (voiceData[(int)Enum_RelationVoiceData.sample_number] < 10) {

                    padding = "000";

                }

                string voiceFileName = txt + padding + numberText;

            }

            UiVoiceTest[] outUiVoice = inUiVoice.ToArray();

            return outUiVoice;
        }

        public UiVisualList[] GetUiVisual() {

            // One entry per cgmode row in table order, each with the gallery flag false; the row
            // count is recorded as the Visual count in uiGalleryCount.
            List<UiVisualList> inList = new List<UiVisualList>();

            UiVisualList UiVisualList = null;

            int visualCount = 0;
            for (int i = 0; i < LoadCgMode.Length; i++) {

                UiVisualList = new UiVisualList(LoadCgMode[i].chara_value,
                                                LoadCgMode[i].image_name,
                                                LoadCgMode[i].thumbnail_image,
                                                LoadCgMode[i].view_value,
                                                LoadCgMode[i].view_difference,
                                                false);

                visualCount++;
                inList.Add(UiVisualList);
            }

            uiGalleryCount.SetParam(GalleryMode.Visual, visualCount, 1);
            UiVisualList[] outUiVisual = inList.ToArray();

            return outUiVisual;
        }

        /// <summary>
        /// Sorts LoadVisualList by chara value, view value and difference, then walks it once,
        /// closing a view when the view value changes and a character when the chara value changes.
        /// Each closed view adds UiVisualCount(chara, view, rows, unlocked rows); each closed
        /// character adds UiVisualCount(chara, -1, views, 0). Both output lists are cleared first,
        /// so repeated calls do not accumulate.
        /// </summary>
        public void GetVisualCount() {

            List<UiVisualList> inUiVisual = new List<UiVisualList>();

            inUiVisual = LoadVisualList.ToList();

            LoadGalleryVisualList.Clear();

            LoadVisualCount.Clear();

            var d = inUiVisual.OrderBy(r => r.visualCharaValue)
                .ThenBy(r => r.visualViewValue)
                .ThenBy(r=>r.visualViewDefference);


            inUiVisual = d.ToList();

            LoadVisualList= inUiVisual.ToArray();

            int maxCharaValue = d.Max(r => r.visualCharaValue) + 1;

            // Indexing row 0, and Max above, need at least one cgmode row; an empty list throws
            // here.
            int charaValue = LoadVisualList[0].visualCharaValue;

            int viewValue = LoadVisualList[0].visualViewValue;

            int visualCount = 0;

            int galleryCount = 0;

            int visualTTcount = 0;

            string visualThumbnailImageTemp = string.Empty;

            string visualImageNameTemp = string.Empty;

            int visualDefferenceTemp = 0;

            UiVisualCount uiVCount = null;

            GalleryVisualList galleryVList = null;

            bool visualJudge = true;

            for (int i = 0; i < LoadVisualList.Length; i++) {

                // The first iteration seeds the current character, view, names and difference from
                // the first sorted row.
                if (visualJudge) {

                    visualJudge = false;

                    charaValue = LoadVisualList[i].visualCharaValue;

                    viewValue = LoadVisualList[i].visualViewValue;

                    visualThumbnailImageTemp = LoadVisualList[i].visualThumbnailImage;

                    visualImageNameTemp = LoadVisualList[i].visualImageName;

                    visualDefferenceTemp = LoadVisualList[i].visualViewDefference;

                }

                // Character change: the previous character's last view is closed, then its total,
                // and the state resets to this row; because viewValue is reset too, the view check
                // below does not fire for this row. Example, sorted
                // (1,1,unlocked),(1,1,locked),(1,2,locked),(2,1,unlocked): the fourth row writes
                // (1,2,1,0), a difference -1 gallery entry for view 2, and (1,-1,2,0).
                if (LoadVisualList[i].visualCharaValue != charaValue) {

                    uiVCount = new UiVisualCount(charaValue, viewValue, visualCount, galleryCount);

                    LoadVisualCount.Add(uiVCount);

                    // visualTTcount counts closed views of the current character and becomes the
                    // third value of its -1 total row.
                    visualTTcount++;

                    // The last view of the character gets one placeholder gallery entry with
                    // difference -1 when none of its images were unlocked, as at a view change.
                    if(galleryCount == 0) {

                        visualDefferenceTemp = -1;

                    galleryVList = new GalleryVisualList(charaValue,visualThumbnailImageTemp,
                        visualImageNameTemp, viewValue, visualDefferenceTemp);

                    LoadGalleryVisualList.Add(galleryVList);

                    }


                    uiVCount = new UiVisualCount(charaValue, -1, visualTTcount, 0);

                    LoadVisualCount.Add(uiVCount);

                    charaValue = LoadVisualList[i].visualCharaValue;

                    viewValue = LoadVisualList[i].visualViewValue;

                    visualThumbnailImageTemp = LoadVisualList[i].visualThumbnailImage;

                    visualImageNameTemp = LoadVisualList[i].visualImageName;

                    visualDefferenceTemp = LoadVisualList[i].visualViewDefference;

                    visualCount = 0;

                    galleryCount = 0;

                    visualTTcount = 0;
                }

                // View change within a character. In the example above, the third row closes view
                // 1 as (1,1,2,1); galleryCount is 1, so no difference -1 entry is added.
                if (LoadVisualList[i].visualViewValue != viewValue) {

                    uiVCount = new UiVisualCount(charaValue, viewValue, visualCount, galleryCount);

                    LoadVisualCount.Add(uiVCount);

                    // A view with no unlocked visual gets one gallery entry built from the names
                    // saved at the view's first row, with difference -1.
                    if (galleryCount == 0) {

                        galleryVList = new GalleryVisualList(charaValue,
                            visualImageNameTemp, visualThumbnailImageTemp, viewValue,-1);

                        LoadGalleryVisualList.Add(galleryVList);
                    }


                    visualTTcount++;

                    viewValue = LoadVisualList[i].visualViewValue;

                    visualCount = 0;

                    galleryCount = 0;

                    visualThumbnailImageTemp = LoadVisualList[i].visualThumbnailImage;

                    visualImageNameTemp = LoadVisualList[i].visualImageName;


                }

                // Each unlocked visual gets its own gallery entry and raises galleryCount for the
                // current view.
                if (LoadVisualList[i].galleryReadingFlag) {

                    galleryCount++;

                    galleryVList = new GalleryVisualList(LoadVisualList[i].visualCharaValue,
                        LoadVisualList[i].visualImageName,
                        LoadVisualList[i].visualThumbnailImage,
                        LoadVisualList[i].visualViewValue,
                        LoadVisualList[i].visualViewDefference
                    );

                    LoadGalleryVisualList.Add(galleryVList);

                }

                visualCount++;

            }

            // The loop never closes the final view and character, so they are closed here; in the
            // example this adds (2,1,1,1) and (2,-1,1,0), with no difference -1 entry because the
            // last view had an unlocked row.
            uiVCount = new UiVisualCount(charaValue, viewValue, visualCount, galleryCount);

            LoadVisualCount.Add(uiVCount);

            visualTTcount++;

            uiVCount = new UiVisualCount(charaValue, -1, visualTTcount, 0);

            LoadVisualCount.Add(uiVCount);

            if (galleryCount == 0) {

                galleryVList = new GalleryVisualList(charaValue,
                            visualThumbnailImageTemp, visualImageNameTemp, viewValue,-1);

                LoadGalleryVisualList.Add(galleryVList);

            }

        }


        public UiEventList[] GetUiEvent() {

            // Rows with chara_value -1 are left out of both the list and the Event count written
            // to uiGalleryCount; kept rows start with the flag false.
            List<UiEventList> inList = new List<UiEventList>();
            UiEventList uiEventList = null;
            int eventCount = 0;
            for (int i = 0; i < LoadRpMode.Length; i++) {

                int CharaValue = LoadRpMode[i].chara_value;

                if (CharaValue == -1) {

                        continue;

                }

                uiEventList = new UiEventList(CharaValue,
                                                LoadRpMode[i].label_name,
                                                LoadRpMode[i].script_name,
                                                LoadRpMode[i].title_name,
                                                LoadRpMode[i].scene_text,
                                                LoadRpMode[i].thumbnail_image,
                                                LoadRpMode[i].view_value,
                                                false);

                    eventCount++;
                    inList.Add(uiEventList);
            }

            uiGalleryCount.SetParam(GalleryMode.Event, eventCount, 10);

            UiEventList[] outUiEvent = inList.ToArray();

            return outUiEvent;
        }

        public void GetEventCount() {

            List<UiEventList> inUiEvent = new List<UiEventList>();

            // Calls GetUiEvent again, so the Event count in uiGalleryCount is rewritten each time;
            // OrderBy is stable, so events with equal chara and view values keep rpmode order.
            inUiEvent = GetUiEvent().ToList();

            var d = inUiEvent.OrderBy(r => r.eventCharaValue)
                .ThenBy(r => r.eventViewValue);

            inUiEvent = d.ToList();

            LoadEventList = inUiEvent;

        }

        public void GetViewEvent(string thumbnailImage) {

            // Looks the event up by thumbnail image in LoadEventList, which is empty until
            // GetEventCount runs; a missing thumbnail throws KeyNotFoundException and two events
            // sharing one thumbnail throw ArgumentException.
            Dictionary<string,UiEventList> outEventList = new Dictionary<string, UiEventList>();

            List<UiEventList> inEvent = LoadEventList;

            outEventList = inEvent.ToDictionary(data => data.eventThumbnailImage);

            string label = outEventList[thumbnailImage].eventLabelName;

            // The scenario file is the script name with .snr appended, for example script ep01
            // becomes ep01.snr.
            string scriptName = outEventList[thumbnailImage].eventScriptName + ".snr";

            // Replay flags and replay mode are set before the scenario is loaded, and all sound is
            // stopped before the load and the switch to the adventure scene with a black fade.
            StatusManager.isReplay = true;

            StatusManager.isShowMessageWindow = true;

            ReplayModeWrapper rmw = GameManager.Instance.WrapperManager.ReplayModeWrapper;

            rmw.SetReplayMode(true);

            AdvSystemCore advSC = GameManager.Instance.AdvSystemCore;

            SingletonMonoBehaviour<AudioManager>.Instance.AllStopSound(true);

            advSC.LoadScenarioFile(scriptName, label,string.Empty,-1,false);

            SingletonMonoBehaviour<SceneManager>.Instance.SetScene(new AdventureSceneController(),SceneManager.FadeType.Black);

        }

        public UiMusicList[] GetUiMusic() {

            // Unlike GetUiBgm, every bgmmode row is listed regardless of title_call, and the row
            // count becomes the BGM count in uiGalleryCount.
            List<UiMusicList> list = new List<UiMusicList>();

            UiMusicList UiBgmList = null;

            int musicCount = 0;

            for (int i = 0; i < LoadBgmMode.Length; i++) {

                UiBgmList = new UiMusicList(LoadBgmMode[i].name,
                                                LoadBgmMode[i].file_name,
                                                LoadBgmMode[i].halfway_loop,
                                                LoadBgmMode[i].loop_position,
                                                LoadBgmMode[i].button_index,
                                                LoadBgmMode[i].bgm_title,
                                                LoadBgmMode[i].volume_value,
                                                false);

                musicCount++;

                list.Add(UiBgmList);

            }


            uiGalleryCount.SetParam(GalleryMode.BGM, musicCount, 10);

            UiMusicList[] outUiMusic = list.ToArray();

            return outUiMusic;

        }

        /// <summary> 
        /// ギャラリーのカウントを返す
        /// </summary>
        /// <returns>UiGalleryCount</returns>
        public UiGalleryCount GetGalleryCount() {

            // Returns the shared instance, so the caller sees counts written later by GetUiVisual,
            // GetUiEvent and GetUiMusic.
            return uiGalleryCount;

        }

        public SoundEffect[] GetSoundEffect() {

            // Null until SetDBDatas has loaded soundeffect.
            if (LoadSoundEffect != null) {

                return LoadSoundEffect;

            }

            return null;

        }

        public System_SE[] GetSystemSe() {

            // Null before loading and after DataClear.
            if (LoadSystemSE != null) {

                return LoadSystemSE;

            }

            return null;

        }

        public Ambientse[] GetAmbientSe() {

            if (LoadAmbientSE != null) {

                return LoadAmbientSE;

            }

            return null;

        }

        public Easing[] GetEasing() {

            if (LoadEasing != null) {

                return LoadEasing;

            }

            return null;

        }

        public GraphicDataSource[] GetGraphicDataSource() {

            // One source per distinct stand_name: the first charadata row wins and later rows with
            // the same stand_name are skipped.
            Dictionary<string, GraphicDataSource> outDictionaryGDataSource = new Dictionary<string, GraphicDataSource>();

            // The equal-length case is only logged. Below, charadata row i is paired with body row
            // i, so body must have at least as many rows, in matching order, or the index throws.
            if (LoadCharaData.Length == LoadBody.Length) {

                Debug.Log("長さは等しいです");

            }

            for(int i = 0;i < LoadCharaData.Length; i++) {


                if (outDictionaryGDataSource.ContainsKey(LoadCharaData[i].stand_name)) {

                    continue;

                } else {

                    outDictionaryGDataSource.Add(LoadCharaData[i].stand_name, new GraphicDataSource(
                    LoadCharaData[i].id, 
                    LoadCharaData[i].name,
                    LoadCharaData[i].stand_name, 
                    LoadCharaData[i].chara_value,
                    LoadCharaData[i].backlog_image,
                    LoadCharaData[i].x_position,
                    LoadCharaData[i].y_position,
                    LoadCharaData[i].z_axis,
                    LoadCharaData[i].bgfilter,
                    LoadCharaData[i].effect_name,
                    LoadBody[i].id,
                    LoadBody[i].stand_name,
                    LoadBody[i].identity_value,
                    LoadBody[i].parts1,
                    LoadBody[i].parts2,
                    LoadBody[i].parts3,
                    LoadBody[i].parts4,
                    LoadBody[i].parts5,
                    LoadBody[i].parts6,
                    LoadBody[i].parts7,
                    LoadBody[i].parts8,
                    LoadBody[i].parts9,
                    LoadBody[i].parts10,
                    LoadBody[i].parts11,
                    LoadBody[i].parts12,
                    LoadBody[i].parts13,
                    LoadBody[i].parts14,
                    LoadBody[i].parts15));

                }
            }

            // The three passes run after all sources exist; each mutates the sources in place,
            // adding face data and part file names.
            foreach (var kvp in outDictionaryGDataSource) {

                RelationFaceData(kvp.Value);

            }

            foreach (var kvp in outDictionaryGDataSource) {

                RelationAdvChar(kvp.Value);

            }

            foreach (var kvp in outDictionaryGDataSource) {

                RelationBodyParts(kvp.Value);

            }

            GraphicDataSource[] outGDataSource = outDictionaryGDataSource.Values.ToArray();

            return outGDataSource;

        }

        /// <summary>
        /// Selects face rows whose body_id equals the source's identity_value, appends a
        /// FaceDataSource for each to faceDataList, then resolves every entry's part file names;
        /// calling it twice on one source appends the faces twice.
        /// </summary>
        public void RelationFaceData(GraphicDataSource graphicData) {

            int bodyId = graphicData.identity_value;

            Face[] inFace = LoadFace;

            List<Face> inList = inFace.ToList();

            //bodyIdに対応していない顔のパーツは削除
            inList.RemoveAll(x => x.body_id != bodyId);

            for (int i = 0; i < inList.Count; i++) {

                graphicData.faceDataList.Add(new FaceDataSource(
                    inList[i].id, inList[i].name, inList[i].face_name, inList[i].body_id, inList[i].parts1, inList[i].parts2, inList[i].parts3,
                    inList[i].parts4, inList[i].parts5, inList[i].parts6, inList[i].parts7, inList[i].parts8, inList[i].parts9, inList[i].parts10,
                    inList[i].parts11, inList[i].parts12, inList[i].parts13, inList[i].parts14, inList[i].parts15));

            }

            for (int i = 0; i < graphicData.faceDataList.Count; i++) {

                RelationFaceParts(graphicData.faceDataList[i]);

            }

        }

        /// <summary>
        /// Finds the avgchar row with the source's name; none means an early return, and more than
        /// one is logged with the first row used.
        /// </summary>
        public void RelationAdvChar(GraphicDataSource graphicData) {

            string name = graphicData.name;

            Avgchar[] inAvgchar = LoadAvgchar;

            List<Avgchar> inList = inAvgchar.ToList();

            inList.RemoveAll(x => x.name != name);


            if (inList.Count == 0) {

                return;

            }

            if (inList.Count > 1) {

                Debug.LogError("Countが１以上あります！！form RelationAdvChar");

            }

            //それぞれのパスのIDを引っ張る
            int idAnimeStand = inList[0].stand_path;

            int idAnimeFace = inList[0].face_path;

            int idVoicePath = inList[0].voice_path;

            Rootpath rootAnimeStand = GetRootPath(idAnimeStand);

            Rootpath rootAnimeFace = GetRootPath(idAnimeFace);

            Rootpath rootVoicePath = GetRootPath(idVoicePath);

        }

        /// <summary>
        /// Maps each of the fifteen part ids to a file name through RelationBodyParts2 and stores
        /// them in body_parts1 to body_parts15 in order; an id with no matching row becomes an
        /// empty string.
        /// </summary>
        public void RelationBodyParts(GraphicDataSource graphicData) {

            int[] partID = { graphicData.parts1,graphicData.parts2,graphicData.parts3,graphicData.parts4,graphicData.parts5
             ,graphicData.parts6,graphicData.parts7,graphicData.parts8,graphicData.parts9,graphicData.parts10,graphicData.parts11
            ,graphicData.parts12,graphicData.parts13,graphicData.parts14,graphicData.parts15
            };

            int identityValue = graphicData.identity_value;

            List<string> bodyPartsName = new List<string>();

            for (int i = 0; i < partID.Length; i++) {

                bodyPartsName.Add(RelationBodyParts2(identityValue, partID[i]));

            }

            graphicData.body_parts1 = bodyPartsName[0];
            graphicData.body_parts2 = bodyPartsName[1];
            graphicData.body_parts3 = bodyPartsName[2];
            graphicData.body_parts4 = bodyPartsName[3];
            graphicData.body_parts5 = bodyPartsName[4];
            graphicData.body_parts6 = bodyPartsName[5];
            graphicData.body_parts7 = bodyPartsName[6];
            graphicData.body_parts8 = bodyPartsName[7];
            graphicData.body_parts9 = bodyPartsName[8];
            graphicData.body_parts10 = bodyPartsName[9];
            graphicData.body_parts11 = bodyPartsName[10];
            graphicData.body_parts12 = bodyPartsName[11];
            graphicData.body_parts13 = bodyPartsName[12];
            graphicData.body_parts14 = bodyPartsName[13];
            graphicData.body_parts15 = bodyPartsName[14];

        }

        /// <summary>
        /// Keeps body_parts rows with the given identity_value and returns the parts_file of the
        /// first whose parts_id equals partNum, logging it. Example: identity 4, part 2 returns the
        /// file of the first row with identity_value 4 and parts_id 2. Each call copies and filters
        /// the whole table, fifteen times per source.
        /// </summary>
        public string RelationBodyParts2(int identityValue,int partNum) {

            Body_parts[] inBodyParts = LoadBody_parts;

            List<Body_parts> inList = inBodyParts.ToList();

            //identityValueに対応していない体のパーツは削除
            inList.RemoveAll(x => x.identity_value != identityValue);


            for (int i = 0; i < inList.Count; i++) {

                if(inList[i].parts_id != partNum) {
                    continue;
                }

                Debug.Log(inList[i].parts_file);
                return inList[i].parts_file;

            }

            return string.Empty;
        }

        /// <summary>
        /// Same as RelationBodyParts, but keyed by face_body_id and writing face_parts_str_1 to
        /// face_parts_str_15.
        /// </summary>
        public void RelationFaceParts(FaceDataSource faceData) {

            int[] partID = { faceData.face_parts1,faceData.face_parts2,faceData.face_parts3,faceData.face_parts4,faceData.face_parts5
             ,faceData.face_parts6,faceData.face_parts7,faceData.face_parts8,faceData.face_parts9,faceData.face_parts10,faceData.face_parts11
            ,faceData.face_parts12,faceData.face_parts13,faceData.face_parts14,faceData.face_parts15
            };

            int identityValue = faceData.face_body_id;

            List<string> faceParts = new List<string>();

            for (int i = 0; i < partID.Length; i++) {

                faceParts.Add(RelationFaceParts2(identityValue, partID[i]));

            }

            faceData.face_parts_str_1 = faceParts[0];
            faceData.face_parts_str_2 = faceParts[1];
            faceData.face_parts_str_3 = faceParts[2];
            faceData.face_parts_str_4 = faceParts[3];
            faceData.face_parts_str_5 = faceParts[4];
            faceData.face_parts_str_6 = faceParts[5];
            faceData.face_parts_str_7 = faceParts[6];
            faceData.face_parts_str_8 = faceParts[7];
            faceData.face_parts_str_9 = faceParts[8];
            faceData.face_parts_str_10 = faceParts[9];
            faceData.face_parts_str_11 = faceParts[10];
            faceData.face_parts_str_12 = faceParts[11];
            faceData.face_parts_str_13 = faceParts[12];
            faceData.face_parts_str_14 = faceParts[13];
            faceData.face_parts_str_15 = faceParts[14];

        }

        /// <summary>
        /// Matches on body_id rather than identity_value; otherwise the same first-match scan, with
        /// an empty string when nothing matches.
        /// </summary>
        public string RelationFaceParts2(int bodyId, int partNum) {

            Face_parts[] inFaceParts = LoadFace_parts;

            List<Face_parts> inList = inFaceParts.ToList();

            //bodyIdに対応していない顔のパーツは削除
            inList.RemoveAll(x => x.body_id != bodyId);


            for (int i = 0; i < inList.Count; i++) {

                if (inList[i].parts_id != partNum) {
                    continue;
                }

                Debug.Log(inList[i].parts_file);
                return inList[i].parts_file;

            }

            return string.Empty;
        }

        /// <summary>
        /// Linear scan returning the first rootpath row with this id, or null when none matches;
        /// negative ids are searched like any other.
        /// </summary>
        public Rootpath GetRootPath(int id) {

            //Idが0の場合は、パスなし
            if (id == 0) {

                return null;

            }

            for (int i = 0; i < LoadRootpath.Length; i++) {

                if (LoadRootpath[i].id != id) {
                    continue;
                }

                return LoadRootpath[i];
            }
            return null;
        }

    }

}
