/*
 * Loads a script into line arrays, preprocesses it and sets the read position for a MonoBehaviour
 * that runs the script. readstart and ReadScript first bring the per-file read flag list in line
 * with the saved reading data. They then call ReadFile, which takes the text either from the
 * packed index and bin in streaming assets or from a plain UTF-8 file, and passes it to
 * SplitScript. SplitScript blanks comment and empty lines, records labels and define replacements,
 * and on a load finds the line after the saved message. SetLoadScreen then rebuilds the picture,
 * face panel, message, text colour and sound from the saved current values. readstart relies on
 * Init having added the status component, while ReadScript fetches or adds it itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

using Debug = UnityEngine.Debug;
using CaltaDex.UI;

namespace CaltaDex.System
{
    public partial class ScriptParser : MonoBehaviour
    {
        /// <summary>
        /// Index into activescriptLine where reading continues. ReadFile sets it from a label, from
        /// transNum on the label text, from the saved jump point on a load, or to 0.
        /// </summary>
        [SerializeField]
        private int nowViewLine;

        public int NowViewLine { get { return nowViewLine; } set { nowViewLine = value; } }

        /// <summary>
        /// Supplies the default file name, the script folder path and the load flag. Init adds it,
        /// and ReadScript fetches or adds it when it is missing.
        /// </summary>
        private BaseScriptStatus baseSCRstatus;

        private ScriptErrorManager SCRerrormn;

        private bool isCommentOut = false;

        private bool isEndtext = false;

        private bool isTexts = false;

        private bool runingIfscript = false;

        private bool checkIfEndProcess = false;

        private bool IfStartCheck = false;

        private bool elStopSE = false;

        private bool GosubruningIfscript = false;

        private bool GosubcheckIfEndProcess = false;

        private bool GosubIfStartCheck = false;

        private bool GosubelStopSE = false;

        private bool endDialog = false;

        private bool changedefine = false;

        private bool RunGosub = false;

        private bool IfGosub = false;

        private int returnNum = -1;

        private int returnMacroNum = -1;

        /// <summary>
        /// Raw file lines split on '\n' only, so a line from a CRLF file keeps its trailing '\r'.
        /// </summary>
        public string[] scriptLine;

        public string[] labelLine;

        public string[] variableLine;

        public string[] VariableLocalLine;

        public string[] defineLine;

        public string[] VariableGlobalLine;

        public string[] intoMacro;

        public string[] intoMacroDefine;
        public string[] intoMacroDefineSet;

        private bool textParserFlag = false;

        private bool macroFastenCheck = false;

        private int doubleFastenCount;

        /// <summary>
        /// On a load, SetLoadScreen sets this to the saved message number.
        /// </summary>
        public int currentLine = 0;

        /// <summary>
        /// On a load, SetLoadScreen sets this to one less than the saved message number.
        /// </summary>
        public int nowCurrentNum = 0;

        private int ReturnCurrentLine = 0;

        private bool checkLabelMovementFlag = false;

        private string guiTxt = string.Empty;
        private string splitLinefeedn = "\n";
        private string splitLinefeedr = "\r";
        private string splitHalfSpace = " ";
        private string splitPreParenthesis = "[";
        private string splitSlash = "/";
        private string returnURL = string.Empty;
        private string returnMacroURL = string.Empty;

        /// <summary>
        /// Maps a macro name to its raw line index. The name is the text before the first '(' with
        /// "\MACRO " removed, and entries are added only while macroFastenCheck is set.
        /// </summary>
        private Dictionary<string, int> checkMacroNameDictionary = new Dictionary<string, int>();
        private string macroOrderName = String.Empty;
        private List<int> checkMacroNumLineList = new List<int>();
        private string oldReadLine = String.Empty;

        private string[] ScriptFileName;
        /// <summary>
        /// One entry per entry of ScriptFileName, in the same order: 1 once that file has saved
        /// reading data or has been read, otherwise 0.
        /// </summary>
        private List<int> ReadFileFlag = new List<int>();
        public int tetetestLalabel;
        public int elementNum;
        private string oldReadFileName = String.Empty;
        /// <summary>
        /// Number of lines in the current file that start with \endtext, counted by SplitScript.
        /// ReadFile registers that many reading-line entries for a file that has no reading data
        /// yet.
        /// </summary>
        private int nowCount;
        private bool returnFlag = false;
        /// <summary>
        /// 1 while a save is being loaded. ReadScript copies it from the status component and
        /// SetLoadScreen sets it back to 0.
        /// </summary>
        public int onLoadFlag = 0;
        /// <summary>
        /// Raw line index just after the \endtext line matching the saved message number. 0 means
        /// no such line was found.
        /// </summary>
        private int jumpSavePoint;

        public List<string> facePanelBodyList = new List<string>();
        public List<string> facePanelFaceList = new List<string>();
        public string faceCharaName = String.Empty;
        public string facePanelBodyRootPath = String.Empty;
        public string facePanelFaceRootPath = String.Empty;
        public List<string> facePanelBodyFileName = new List<string>();
        public List<string> facePanelFaceFileName = new List<string>();

        private bool onceFlag = false;

        public bool scriptDelayFlag;
        public float delayTime;
        public bool dispDelayFlag;
        public bool actPlayDelayFlag;
        public bool quakeDelayFlag;
        public bool clearDelayFlag;
        public bool debugModeFlag = false;

        private Coroutine waitDispAnimation;

        private bool menuSkipFlag;
        private bool menuAutoFlag;
        private bool autoSaveFlag;

        /// <summary>
        /// Sequence is set to entry 1 whenever a read starts.
        /// </summary>
        public string[] Sequencer = new string[] { "scr_ready", "scr_read", String.Empty, String.Empty };
        public string Sequence;
        public string nowReadFileName = String.Empty;
        public List<string> activescriptLine = new List<string>();

        public List<string> ifscriptLine = new List<string>();

        public Button messageViewController;

        public TextMeshProUGUI messageViewArea;

        public GameObject nameViewArea;

        public GameObject nowViewLineShowArea;

        public Dropdown dropdown;

        private string messageViewText = string.Empty;

        public bool startMacro = false;

        /// <summary>
        /// Label name to line index. ReadFile looks the requested label up here before falling back
        /// to transNum.
        /// </summary>
        private Dictionary<string, int> Label = new Dictionary<string, int>();

        public string restarturl = String.Empty;

        public string MessageViewText { get { return messageViewText; } set { messageViewText = value; } }

        public bool LeftClickFlag = false; // Input.GetMouseButtonDown(0)の挙動がおかしいので

        private const int Maxline = 3;

        private Dictionary<string, string> Permans;
        private Dictionary<string, string> Ingames;
        private Dictionary<string, string> GlobalLabel = new Dictionary<string, string>();
        /// <summary>
        /// Define key to replacement text. SplitScript substitutes each key into later lines.
        /// </summary>
        private Dictionary<string, string> definescriptLine = new Dictionary<string, string>();
        private Dictionary<string, int> VariableLocal = new Dictionary<string, int>();
        private Dictionary<string, string> VariableLocalreplace = new Dictionary<string, string>();
        private Dictionary<string, int> VariableGlobal = new Dictionary<string, int>();
        private Dictionary<string, string> VariableGlobalreplace = new Dictionary<string, string>();
        private Dictionary<string, int> MacroDictionary = new Dictionary<string, int>();
        private Dictionary<string, int> VariableIFLocal = new Dictionary<string, int>();
        private Dictionary<string, string> VariableIFLocalreplace = new Dictionary<string, string>();

        public Dictionary<string, Dictionary<string, string>> AssociateNameKey = new Dictionary<string, Dictionary<string, string>>();
        public Dictionary<string, string> AssociateNameNum = new Dictionary<string, string>();

        /// <summary>
        /// Each frame this calls CallbackEnd while callBackFlag is set. It also latches a left
        /// click into LeftClickFlag, which stays true until other code clears it.
        /// </summary>
        private void Update()
        {
            if (callBackFlag)
            {
                CallbackEnd();
            }

            if(Input.GetMouseButtonDown(0))
            {
                LeftClickFlag = true;
            }
        }

        /// <summary>
        /// Adds the error manager and the base status component to this GameObject, and must run
        /// before readstart.
        /// </summary>
        public void Init()
        {
            AddSCRerrorManaeger();

            AddSCRbaseManager();
        }

        private void AddSCRerrorManaeger()
        {
            SCRerrormn = this.gameObject.AddComponent<ScriptErrorManager>();
        }

        private void AddSCRbaseManager()
        {
            baseSCRstatus = this.gameObject.AddComponent<BaseScriptStatus>();
        }

        /// <summary>
        /// Entry point for the first read. When restarturl is empty it falls back to the base
        /// script file name, and the global tables are fetched only after the file has
        /// been read.
        /// </summary>
        public void readstart()
        {
            Sequence = Sequencer[1];

            nowViewLine = 0;

            string _label = string.Empty;

            if(restarturl == string.Empty)
            {
                restarturl = baseSCRstatus.FileName;
            }

            ScriptFileName = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllScriptFile();
            SetReadingLines r = UserSaveData.ReadingLines;
            // First run with no saved reading data: every file is flagged unread and fresh reading
            // data is formed for the current file count.
            if (UserSaveData.ReadingLines.ReadingCountFile == null && ReadFileFlag.Any() == false)
            {
                for (int i = 0; i < ScriptFileName.Length; i++)
                {
                    ReadFileFlag.Add(0);
                }
                r.FormReadingCountFile(ScriptFileName.Length, false);
            }
            // The saved data covers a different number of files than now exist, so all flags
            // restart at 0 and the reading data is formed again with the second argument true.
            // Because the branch above also fills ReadFileFlag, at most one branch runs per call
            // unless there are no script files.
            if (UserSaveData.ReadingLines.ReadingCountFile != null && UserSaveData.ReadingLines.ReadingCountFile.Length != ScriptFileName.Length && ReadFileFlag.Any() == false)
            {
                for (int i = 0; i < ScriptFileName.Length; i++)
                {
                    ReadFileFlag.Add(0);
                }
                r.FormReadingCountFile(ScriptFileName.Length, true);
            }

            // Saved data matches the file count, so the flags mirror it. For example, saved
            // entries [data, null, data] give flags [1, 0, 1]. The Any() guard means the list is
            // built only once for this component.
            if (UserSaveData.ReadingLines.ReadingCountFile != null && UserSaveData.ReadingLines.ReadingCountFile.Length == ScriptFileName.Length && ReadFileFlag.Any() == false)
            {
                foreach (ReadingLines read in UserSaveData.ReadingLines.ReadingCountFile)
                {
                    ReadFileFlag.Add(read != null ? 1 : 0);
                }
            }

            currentLine = 0;
            onceFlag = false;
            // The global tables are fetched after ReadFile, so code run during ReadFile still sees
            // the previous tables.
            ReadFile(restarturl, _label);
            Permans = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllPermans();
            Ingames = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames();
            MacroDictionary = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllMacro();
        }

        public void ReadScript(string URL, string label)
        {
            Sequence = Sequencer[1];

            nowViewLine = 0;

            ScriptFileName = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllScriptFile();
            SetReadingLines r = UserSaveData.ReadingLines;

            // Handles a file count that no longer matches the saved data, in the same way as
            // readstart.
            if (UserSaveData.ReadingLines.ReadingCountFile != null && UserSaveData.ReadingLines.ReadingCountFile.Length != ScriptFileName.Length && ReadFileFlag.Any() == false)
            {
                for (int i = 0; i < ScriptFileName.Length; i++)
                {
                    ReadFileFlag.Add(0);
                }
                r.FormReadingCountFile(ScriptFileName.Length, true);
            }

            if (UserSaveData.ReadingLines.ReadingCountFile == null)
            {
                if (ReadFileFlag.Any() == false)
                {
                    for (int i = 0; i < ScriptFileName.Length; i++)
                    {
                        ReadFileFlag.Add(0);
                    }
                    r.FormReadingCountFile(ScriptFileName.Length, false);
                }
            }
            else
            {
                // An empty saved array is treated like missing data.
                if (UserSaveData.ReadingLines.ReadingCountFile.Length == 0)
                {
                    for (int i = 0; i < ScriptFileName.Length; i++)
                    {
                        ReadFileFlag.Add(0);
                    }
                    r.FormReadingCountFile(ScriptFileName.Length, false);
                }
                else
                {
                    r.SetUserSaveData(UserSaveData.ReadingLines.ReadingCountFile);
                    // Unlike readstart, a non-empty save rebuilds the flag list on every call, so
                    // the flags follow the save most recently loaded.
                    ReadFileFlag = new List<int>();
                    foreach (ReadingLines read in UserSaveData.ReadingLines.ReadingCountFile)
                    {
                        if (read != null)
                        {
                            ReadFileFlag.Add(1);
                        }
                        else
                        {
                            ReadFileFlag.Add(0);
                        }
                    }
                }
            }


            // Lets ReadScript work even when Init has not run.
            if (baseSCRstatus == null)
            {
                baseSCRstatus = this.gameObject.GetComponent<BaseScriptStatus>();
                if (baseSCRstatus == null)
                {
                    baseSCRstatus = this.gameObject.AddComponent<BaseScriptStatus>();
                }
            }
            // The load flag is read before ReadFile because ReadFile and SplitScript both branch
            // on it to find the saved position.
            onLoadFlag = baseSCRstatus.OnLoadFlag;
            ReadFile(URL, label);
            // A normal jump clears the message and the backlog. A load keeps them so that
            // SetLoadScreen can restore the saved screen; both take the variable tables again.
            if(onLoadFlag == 0)
            {
                Permans = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllPermans();
                Ingames = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames();

                SetBackLogData setBackLogCommand = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.BackLogData;

                MessageViewText = string.Empty;
                if(setBackLogCommand != null)
                {
                    setBackLogCommand.GetBackLogData().Clear();
                }
            }
            else
            {
                onceFlag = false;
                Permans = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllPermans();
                Ingames = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllIngames();
            }

            // The macro table is fetched again on both the jump path and the load path.
            MacroDictionary = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllMacro();
        }

        private void GetScriptFile(string fileName)
        {
            DataEncrypt dataEncrypt = new DataEncrypt();

            // 読込むスクリプトファイル名.
            nowReadFileName = fileName;

            // インデックスを取得する.
            List<PackInfo> pi = new List<PackInfo>();
            string idxPath = Application.streamingAssetsPath + "/scripts.idx";
            if (File.Exists(idxPath))
            {
                dataEncrypt.DecryptPackInfo(idxPath, out pi);
            }

            // スクリプトファイルのファイル名に一致するファイル情報を取得する.
            PackInfo pk = pi.Find(x => x.fileName.Contains(nowReadFileName));
            // With no index file the list is empty, so no entry is found and the method returns
            // without changing scriptLine or activescriptLine.
            if (pk == null)
            {
                return;
            }

            // binファイルを復号して、文字列に変換する.
            string binPath = Application.streamingAssetsPath + "/scripts.bin";
            dataEncrypt.DecryptBinFile(binPath, pk.index, pk.size, out string scriptString);
            // The decrypted text is split on '\n' only, the same as the plain-file path.
            scriptLine = scriptString.Split(splitLinefeedn[0]);

            SplitScript();
        }

        /// <summary>
        /// The presence of the packed bin alone decides whether scripts come from the pack or from
        /// loose files.
        /// </summary>
        private bool CheckScriptBinFile()
        {
            string binPath = Application.streamingAssetsPath + "/scripts.bin";
            return File.Exists(binPath);
        }

        private void ReadFile(string _URL, string _Label)
        {
            // バイナリファイルが存在するか確認して処理を分岐させる.
            if (CheckScriptBinFile())
            {
                GetScriptFile(_URL);
            }
            else
            {
                nowReadFileName = _URL;

                // The loose-file path is the application data path, then the script folder from
                // the status component, then the requested name, joined without separators.
                FileInfo fi = new FileInfo(Application.dataPath + baseSCRstatus.PathToScriptURL + _URL);
                try
                {
                    using (StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8))
                    {
                        // ReadToEnd consumes the whole stream, so the loop body runs once for a
                        // non-empty file. An empty file leaves scriptLine as it was.
                        while (sr.Peek() > -1)
                        {
                            guiTxt = sr.ReadToEnd();
                            scriptLine = guiTxt.Split(splitLinefeedn[0]);
                            SplitScript();
                        }
                    }
                }
                catch (Exception)
                {
                    // On any read error the default text is appended to guiTxt, and scriptLine
                    // keeps its previous lines.
                    guiTxt += SetDefaultText();
                }
            }

            // Reading bookkeeping runs only when no macro file is being read.
            if (!macroFastenCheck)
            {//標準スクリプトの場合は管理辞書のカウントをセットする。
                int j = 0;
                int z = 1;
                // Files are matched by the last '/'-separated part of their names, so folder
                // differences are ignored.
                string[] NowL = nowReadFileName.Split(splitSlash[0]);
                SetReadingLines r = UserSaveData.ReadingLines;
                SetReadTextFile rt = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ReadTextFile;
                List<ReadTextFile> listRt = rt.ReadTextFileList;
                for (int i = 0; i < ScriptFileName.Length; i++)
                {
                    string[] SN = ScriptFileName[i].Split(splitSlash[0]);
                    if (SN[SN.Length - 1] == NowL[NowL.Length - 1])
                    {
                        if (ReadFileFlag[i] == 0)
                        {
                            ReadFileFlag[i] = 1;
                        }
                        // A file with no reading data gets one entry per \endtext line, all 0. For
                        // example, nowCount 5 registers indexes 0 to 4 for this file.
                        if (r.ReadingCountFile[i] == null)
                        {
                            elementNum = i;
                            for (; j < nowCount; j++)
                            {
                                r.RegisterReadingLine(elementNum, j, 0);
                            }
                        }
                        // An empty read-text list gets this file as number 1. Otherwise the list
                        // is scanned: a file already listed is left alone, and a new file is
                        // numbered one past the last entry, so a list numbered 1 and 2 gives the
                        // new file number 3.
                        if (!listRt.Any())
                        {
                            rt.RegisterReadTextFile(z, nowReadFileName);
                        }
                        else
                        {
                            int f = listRt.Count - 1;
                            for (int u = 0; u <= f; u++)
                            {
                                if (listRt[u].ReadingFile == nowReadFileName)
                                {
                                    break;
                                }
                                else if (u == f)
                                {
                                    z = listRt[f].ReadingNo + 1;
                                    rt.RegisterReadTextFile(z, nowReadFileName);
                                }
                            }
                        }
                        // Only the first script file whose name matches is handled.
                        break;
                    }
                }
            }

            if (_Label != string.Empty)
            {
                // A known label wins; any other label text goes to transNum to produce the line.
                if (Label.ContainsKey(_Label))
                {
                    int newLabelValue = Label[_Label];
                    nowViewLine = newLabelValue;
                }
                else
                {
                    nowViewLine = transNum(_Label);
                }
            }
            else
            {
                if (onLoadFlag == 1)
                {
                    nowViewLine = jumpSavePoint;
                }
                else
                {
                    nowViewLine = 0;
                }
            }
        }

        /// <summary>
        /// Rebuilds the screen after a save has been read. It hides every CG entry, restores the
        /// background thumbnail and ambient sound, resets the display and filters, then restores
        /// the face panel, message, counters, text colour, BGM and one-shot SEs.
        /// </summary>
        public void SetLoadScreen()
        {
            SetCgCurrentValue cgCommand = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.CgCurrentValue;

            List<CgCurrentValue> cgDataList = cgCommand.CgCurrentValueList;

            // Every CG entry is marked not shown before the background and face panel are
            // restored.
            for (int i = 0; i < cgDataList.Count; i++)
            {
                if (cgDataList[i].IsDispFlag == 1)
                {
                    cgDataList[i].IsDispFlag = 0;
                }
            }

            // Holds the position key used to find the background CG entry among the current
            // values.
            var wrappredBodyItem = new
            {
                CgPositionBg = "PosBg"
            };
            CgCurrentValue cgValueBg = cgDataList.Find(x => x.CgPosition == wrappredBodyItem.CgPositionBg);
            if (cgValueBg != null)
            {
                // The thumbnail comes from the CG mode table when the background is listed there,
                // otherwise it is cleared.
                if (SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.cgModeTable.ContainsKey(cgValueBg.CgName))
                {
                    CgMode cg_mode_timeData = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.cgModeTable[cgValueBg.CgName];
                    GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ThumbFile.SetThumbFileName(cg_mode_timeData.thumbnail_image);
                }
                else
                {
                    GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ThumbFile.SetThumbFileName(string.Empty);
                }
                // Any playing ambient sound stops first, so it plays again only when the auto-play
                // branch below starts it.
                if (SingletonMonoBehaviour<UI.AudioManager>.Instance.AmbSePlayFlag)
                {
                    SingletonMonoBehaviour<UI.AudioManager>.Instance.StopAmbSE();
                }
                if (GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.EnvAutoValue.EnvAutoValue != null)
                {
                    // With auto-play "ON", the background's environment sound plays when it is set
                    // and differs from the current ambient name. An empty name stops playback.
                    // When EnvAutoValue is null, no ambient sound is restarted.
                    if (GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.EnvAutoValue.EnvAutoValue.AutoPlayFlag == "ON")
                    {
                        if (SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.backGroundTable.ContainsKey(cgValueBg.CgName))
                        {
                            BackGround backGroundData = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.backGroundTable[cgValueBg.CgName];
                            if (backGroundData.envsound_name != String.Empty)
                            {

                                if (backGroundData.envsound_name != SingletonMonoBehaviour<UI.AudioManager>.Instance.SoundNameAmbSE)
                                {
                                    if (SingletonMonoBehaviour<UI.AudioManager>.Instance.AmbSePlayFlag)
                                    {
                                        SingletonMonoBehaviour<UI.AudioManager>.Instance.StopAmbSE();
                                    }
                                    SingletonMonoBehaviour<UI.AudioManager>.Instance.AmbSeSetUp_ForGame(backGroundData.envsound_name);
                                    SingletonMonoBehaviour<UI.AudioManager>.Instance.PlayAmbSE();
                                }
                            }
                            else
                            {
                                if (SingletonMonoBehaviour<UI.AudioManager>.Instance.AmbSePlayFlag)
                                {
                                    SingletonMonoBehaviour<UI.AudioManager>.Instance.StopAmbSE();
                                }
                            }
                        }
                    }
                    else
                    {
                        if (SingletonMonoBehaviour<UI.AudioManager>.Instance.AmbSePlayFlag)
                        {
                            SingletonMonoBehaviour<UI.AudioManager>.Instance.StopAmbSE();
                        }
                    }
                }
            }
            else
            {
                GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ThumbFile.SetThumbFileName(string.Empty);
            }
            // The display is reset with these arguments before SetFilterDisp reapplies the
            // filters.
            GameManager.Instance.WrapperManager.GraphicWrapper.SetDisplay("NORMAL", 0, "LINEAR");

            SetFilterDisp();

            RootPathManager fileDataBase = GameManager.Instance.RootPathManager;
            SetTextCurrentValue textCommand = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.TextCurrentValue;
            string CgName = String.Empty;
            string FaceName = String.Empty;
            string CharaName = textCommand.GetTextCurrentValue().CharaName;
            string CgName_ = String.Empty;
            string BodyName_ = String.Empty;
            bool flagCt = false;
            int cg = 1;

            int idx = 0;
            int k = 0;
            List<int> cgW = new List<int>();
            List<int> cgN = new List<int>();

            facePanelBodyFileName.Clear();
            facePanelFaceFileName.Clear();
            faceCharaName = String.Empty;

            // Both a saved body and a saved face: the body must equal some character's stand_name.
            // The body key is that character's name plus the body, and when no entry matches by
            // the last one, the names are cleared.
            if (textCommand.GetTextCurrentValue().CharaBody != String.Empty && textCommand.GetTextCurrentValue().CharaFace != String.Empty)
            {
                CharaName = textCommand.GetTextCurrentValue().CharaName;
                FaceName = textCommand.GetTextCurrentValue().CharaFace;
                CgName = textCommand.GetTextCurrentValue().CharaBody;
                CharaData[] charaDataBase = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.LoadCharaData;
                foreach (CharaData chara in charaDataBase)
                {
                    if (chara.stand_name == CgName)
                    {
                        BodyName_ = chara.name + CgName;
                        break;
                    }
                    if (k == charaDataBase.Length - 1)
                    {
                        CgName = string.Empty;
                        FaceName = string.Empty;
                    }
                    k++;
                }
                // Collects every suffix from 1 through 15 that exists as a body key, with its
                // bodyFaceValue. For example, if only keys ending in 2 and 5 exist, cgN is [2, 5]
                // and cgW holds their two values.
                for (cg = 1; cg <= 15; cg++)
                {
                    if (fileDataBase.BodySetRootPath.ContainsKey(BodyName_ + cg))
                    {
                        cgW.Add(fileDataBase.BodySetRootPath[BodyName_ + cg].bodyFaceValue);
                        cgN.Add(cg);
                    }
                }
            }

            else if (CgName == String.Empty)
            {
                List<CgCurrentValue> cgInitDataList = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.CgCurrentValue.CgCurrentValueList;
                CharaData[] charaDataBase = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.LoadCharaData;

                Avgchar[] loadAvgochar = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.LoadAvgchar;
                foreach (Avgchar avgChara in loadAvgochar)
                {
                    if (CharaName == avgChara.name)
                    {
                        CgName_ = CharaName;
                        // A matching entry with stand_path 0 gets no face panel at all.
                        if (avgChara.stand_path == 0)
                        {
                            CgName = string.Empty;
                            FaceName = string.Empty;
                            break;
                        }
                        // Looks for a current CG whose name is a stand_name of a character with
                        // the speaker's name. The last such pair wins and sets flagCt.
                        foreach (CgCurrentValue cgInit in cgInitDataList)
                        {
                            foreach (CharaData chara in charaDataBase)
                            {
                                if (CharaName == chara.name)
                                {
                                    if (cgInit.CgName == chara.stand_name)
                                    {
                                        CgName = cgInit.CgName;
                                        FaceName = cgInit.FaceName;
                                        flagCt = true;
                                    }
                                }
                            }
                        }
                    }
                    else if (k == loadAvgochar.Length - 1)
                    {
                        if (flagCt == false)
                        {
                            CgName = string.Empty;
                            FaceName = string.Empty;
                        }
                    }
                    k++;
                }
                if (flagCt)
                {
                    BodyName_ = CharaName + CgName;
                    for (cg = 1; cg <= 15; cg++)
                    {
                        if (fileDataBase.BodySetRootPath.ContainsKey(BodyName_ + cg))
                        {
                            cgW.Add(fileDataBase.BodySetRootPath[BodyName_ + cg].bodyFaceValue);
                            cgN.Add(cg);
                        }
                    }
                }
                
                // With no CG entries at all, the speaker name is cleared too, so the face panel
                // gets no lists.
                if (cgInitDataList.Any() == false)
                {
                    CgName = string.Empty;
                    FaceName = string.Empty;
                    CharaName = string.Empty;
                }
                else if (flagCt == false)
                {
                    foreach (CgCurrentValue cgInit in cgInitDataList)
                    {
                        if (CharaName == cgInit.CharaName)
                        {
                            CgName = cgInit.CgName;
                            FaceName = cgInit.FaceName;
                            CharaName = cgInit.CharaName;
                            BodyName_ = CharaName + CgName;

                            for (cg = 1; cg <= 15; cg++)
                            {
                                if (fileDataBase.BodySetRootPath.ContainsKey(BodyName_ + cg))
                                {
                                    cgW.Add(fileDataBase.BodySetRootPath[BodyName_ + cg].bodyFaceValue);
                                    cgN.Add(cg);
                                }
                            }

                            if(cgW.Count == 0)
                            {
                                CgName = string.Empty;
                                FaceName = string.Empty;
                                CharaName = string.Empty;
                            }
                        }
                        else if (idx == cgInitDataList.Count - 1 && CgName == string.Empty)
                        {
                            CgName = string.Empty;
                            FaceName = string.Empty;
                            CharaName = string.Empty;
                        }
                        idx++;
                    }
                }
            }

            // The suffix lists are passed only when body, face and speaker are all set; otherwise
            // SetFacePanel gets null lists.
            if (CgName != String.Empty && FaceName != String.Empty && CharaName != String.Empty)
            {
                SetFacePanel(CgName, FaceName, CharaName, BodyName_, cgW, cgN);
            }
            else
            {
                SetFacePanel(CgName, FaceName, CharaName, BodyName_, null, null);
            }

            // Shows the saved message text and speaker name again.
            PushMessage(textCommand.GetTextCurrentValue().SendMessage, textCommand.GetTextCurrentValue().CharaName);

            if (ScriptFileName == null)
            {
                ScriptFileName = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllScriptFile();
            }
            // elementNum becomes the index of the first script file whose name contains the
            // current file name.
            int p = 0;
            foreach (string _SN in ScriptFileName)
            {
                if (_SN.Contains(nowReadFileName))
                {
                    elementNum = p;
                    break;
                }
                p++;
            }
            
            // Restores the message counters from the save and clears the load flag, so later
            // ReadFile calls make normal jumps. For example, MessageNo 4 gives nowCurrentNum 3 and
            // currentLine 4.
            if(onLoadFlag == 1)
            {
                oldReadFileName = textCommand.GetTextCurrentValue().ReadTextFile;
                nowCurrentNum = textCommand.GetTextCurrentValue().MessageNo - 1;
                currentLine = textCommand.GetTextCurrentValue().MessageNo;
                onLoadFlag = 0;
                returnFlag = false;
            }

            MessageTextController mtcon = AdventureController.GetMessageText();
            // When the user has not set a custom text colour, the colour comes from the
            // "adv_area_textview" font setting, and fontcolor_on is preferred when it is not
            // empty.
            if(UserSaveData.UserConfig.Text.isFontColor == false && mtcon != null)
            {
                DataBaseHolder database = SingletonMonoBehaviour<DataBaseHolder>.Instance;
                FontSetting font = database.GetFontSetting("adv_area_textview");
                if (font.fontcolor_on != string.Empty)
                {
                    mtcon.SetTextColor(SystemUtility.GetInstance().GetColorData(font.fontcolor_on));
                }
                else
                {
                    mtcon.SetTextColor(SystemUtility.GetInstance().GetColorData(font.fontcolor));
                }
            }

            BgmValue BgmdataL = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SetBgmValue.BgmValue;
            List<SeValue> SedataL = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SetSeValue.SeValueList;

            if (BgmdataL != null)
            {
                GameManager.Instance.WrapperManager.SoundDataWrapper.PlayBgm(
                        BgmdataL.SoundName,
                        0,
                        BgmdataL.VolumeValue,
                        BgmdataL.StartTime,
                        BgmdataL.RegFileName,
                        BgmdataL.RegVolumeValue,
                        BgmdataL.LoopFlag,
                        BgmdataL.LoopStartTime);
            }
            
            // Only SE entries whose RepeatFlag is 0 are replayed.
            foreach (SeValue sedataInit in SedataL)
            {
                if (sedataInit.RepeatFlag == 0)
                {
                    GameManager.Instance.WrapperManager.SoundDataWrapper.PlaySe(
                            sedataInit.PlayChannel,
                            sedataInit.SoundName,
                            sedataInit.RepeatFlag,
                            sedataInit.VolumeValue,
                            0,
                            sedataInit.StartTime,
                            sedataInit.RegFileName,
                            sedataInit.RegVolumeValue);
                }
            }
            return;
        }

        private string SetDefaultText()
        {
            return "no script\n";
        }

        /// <summary>
        /// Sets the view text and the speaker name frame. The text is faded in with argument 0 only
        /// when it is fully transparent, so text that is already visible is not faded again.
        /// </summary>
        private void PushMessage(string _message, string _charaname = "", string _charaBody = "", string _charaFace = "", string _voiceFile = "")
        {
            MessageWindowController messageWindow = AdventureController.GetMessageWindow();

            MessageTextController messageText = AdventureController.GetMessageText();

            MessageViewText = _message;
            if (messageWindow != null)
            {
                messageWindow.nameFramText = _charaname;
                messageWindow.SetMessageWindowData();
            }

            if (messageText != null)
            {
                if (messageText.MessageAlpha() == 0f)
                {
                    messageText.FadeInMessage(0);
                }
            }
        }

        /// <summary>
        /// Builds activescriptLine from scriptLine. The first pass adds exactly one entry per raw
        /// line, with comment and blank lines stored as empty strings, so its indexes match raw
        /// line numbers and label positions. The per-file local variables are cleared first.
        /// </summary>
        private void SplitScript()
        {
            activescriptLine.Clear();
            ClearLocal();
            jumpSavePoint = 0;
            nowCount = 0;
            for (int i = 0; i < scriptLine.Length; i++)
            {
                string tmp = scriptLine[i];
                if (tmp == string.Empty)
                {
                    activescriptLine.Add(string.Empty);
                }
                else if (tmp.StartsWith("\n"))
                {
                    activescriptLine.Add(string.Empty);
                }
                else if (tmp.StartsWith("\r"))
                {
                    activescriptLine.Add(string.Empty);
                }
                else if (tmp.StartsWith("//"))
                {
                    activescriptLine.Add(string.Empty);
                }
                else if (tmp.StartsWith("/*"))
                {
                    isCommentOut = !tmp.Substring(2).Contains("*/");
                    activescriptLine.Add(string.Empty);
                }
                else if (tmp.Contains("*/"))
                {
                    isCommentOut = false;
                    activescriptLine.Add(string.Empty);
                }
                else if (isCommentOut == true)
                {
                    activescriptLine.Add(string.Empty);
                }
                else
                {
                    activescriptLine.Add(tmp.ToString());
                    string splitChar = "(";
                    // The text before the first '(' is taken as the command or macro name.
                    string[] splitElement = activescriptLine[activescriptLine.Count - 1].Split(splitChar[0]);
                    if (macroFastenCheck)
                    {
                        string from = "\\MACRO ";
                        splitElement[0] = splitElement[0].Replace(from, string.Empty);
                        checkMacroNameDictionary[splitElement[0]] = i;
                    }

                    if (tmp.ToString().StartsWith("\\endtext"))
                    {
                        nowCount++;
                    }
                    if (onLoadFlag == 1)
                    {
                        TextCurrentValue crv = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.TextCurrentValue.GetTextCurrentValue();
                        if (nowCount == crv.MessageNo && jumpSavePoint == 0)
                        {
                            jumpSavePoint = i + 1;
                        }
                    }

                    // Any line starting with ':', including ":@", registers a label at this index.
                    if (activescriptLine[activescriptLine.Count - 1].StartsWith(":@"))
                    {
                        createLocalLabel(activescriptLine.Count - 1);
                    }
                    else if (activescriptLine[activescriptLine.Count - 1].StartsWith(":"))
                    {
                        createLocalLabel(activescriptLine.Count - 1);
                    }

                    // Once a define line appears, changedefine stays true for the rest of the
                    // file. Every later line, and the define line itself, has each key it contains
                    // replaced. definescriptLine is not cleared here, so definitions from earlier
                    // reads still apply.
                    if (activescriptLine[activescriptLine.Count - 1].StartsWith("define"))
                    {
                        changedefine = true;
                        SetDefine(activescriptLine.Count - 1);
                    }
                    if (changedefine == true)
                    {
                        foreach (string key in definescriptLine.Keys)
                        {
                            if (activescriptLine[activescriptLine.Count - 1].Contains(key))
                            {
                                string nextKey = definescriptLine[key];
                                activescriptLine[activescriptLine.Count - 1] = activescriptLine[activescriptLine.Count - 1].Replace(key, nextKey);
                            }
                        }
                    }
                    continue;
                }
            }
            // Fallback when no \endtext count matched the saved message number. A second pass
            // finds the line whose text before '(' and '\r' occurs in the first line of the saved
            // message. The next \endtext after it then sets both MessageNo and the jump point.
            if (onLoadFlag == 1 && jumpSavePoint == 0)
            {
                bool checkFlag = false;
                nowCount = 0;
                for (int i = 0; i < scriptLine.Length; i++)
                {
                    string tmp = scriptLine[i];
                    if (tmp == string.Empty)
                    {
                        activescriptLine.Add(string.Empty);
                    }
                    else if (tmp.StartsWith("\n"))
                    {
                        activescriptLine.Add(string.Empty);
                    }
                    else if (tmp.StartsWith("\r"))
                    {
                        activescriptLine.Add(string.Empty);
                    }
                    else if (tmp.StartsWith("//"))
                    {
                        activescriptLine.Add(string.Empty);
                    }
                    else if (tmp.StartsWith("/*"))
                    {
                        isCommentOut = !tmp.Substring(2).Contains("*/");
                        activescriptLine.Add(string.Empty);
                    }
                    else if (tmp.Contains("*/"))
                    {
                        isCommentOut = false;
                        activescriptLine.Add(string.Empty);
                    }
                    else if (isCommentOut == true)
                    {
                        activescriptLine.Add(string.Empty);
                    }
                    else
                    {
                        // This pass appends to activescriptLine after the first pass's entries and
                        // does not register labels or apply defines.
                        activescriptLine.Add(tmp.ToString());
                        string splitChar = "(";
                        string[] splitElement = activescriptLine[activescriptLine.Count - 1].Split(splitChar[0]);
                        if (macroFastenCheck)
                        {
                            string from = "\\MACRO ";
                            splitElement[0] = splitElement[0].Replace(from, string.Empty);
                            checkMacroNameDictionary[splitElement[0]] = i;
                        }
                        
                        TextCurrentValue crv = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.TextCurrentValue.GetTextCurrentValue();
                        if (tmp.ToString().StartsWith("\\endtext"))
                        {

                            nowCount++;
                            if (checkFlag)
                            {
                                crv.MessageNo = nowCount;
                                jumpSavePoint = i + 1;
                                checkFlag = false;
                            }
                        }
                        string splitStr = "\n";
                        string splitStr2 = "\r";
                        string[] element2 = crv.SendMessage.Split(splitStr[0]);
                        string[] element3 = splitElement[0].Split(splitStr2[0]);

                        if(element2[0].Contains(element3[0]))
                        {
                            // Only the first match before a jump point is found arms checkFlag.
                            if(jumpSavePoint == 0)
                            {
                                checkFlag = true;
                            }
                        }
                    }
                }
            }
            // Cleared at the end so a new file starts without define substitution until its own
            // define line.
            changedefine = false;
        }

        /// <summary>
        /// Called at the start of SplitScript, so local variables apply to one file only.
        /// </summary>
        void ClearLocal()
        {
            VariableLocal.Clear();
            VariableLocalreplace.Clear();
            return;
        }

        /// <summary>
        /// Empties both IF-local tables together, keeping names and replacement texts in step.
        /// </summary>
        void ClearIFLocal()
        {
            VariableIFLocal.Clear();
            VariableIFLocalreplace.Clear();
            return;
        }
    }
}
