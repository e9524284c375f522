/*
 * Drives one save/load slot of a save menu. Initialize finds the child widgets, styles them from
 * database entries and wires their events, and SetSaveDataParam reads and decrypts the slot's file
 * to fill in the text, thumbnail and timestamp, or clears them if the read fails. Every status
 * change goes through SetFilePanelStatus, which stores the status and calls UpdateFilePanel.
 * UpdateFilePanel shows the fore panel only when the slot's file exists and enables, hides or dims
 * the delete, move and lock buttons. While the status is Change, Update pulses the alpha of a fade
 * overlay with DOTween, and clicks leave the panel through the public UnityEvents. Initialize must
 * run before any other method, because every widget field stays null until it does.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    
    public class FilePanelController : UIBaseObjectController
    {

        private ButtonController panelButton;
        private GameObject forePanel;

        private ImageController thumbnailImage;
        private ImageController fadePanel;
        private ImageController newIcon;
        private ImageController animNewIcon;

        /// <summary>
        /// Set only by ShowNewIcon and HideNewIcon;
        /// FilePanelViewController.GetShowNewIconPanelValue finds the panel whose flag is set.
        /// </summary>
        public bool showNewIconFlag;

        private TextMeshProUGUI messageText;
        private TextMeshProUGUI dateText;
        private TextMeshProUGUI dataCountText;
        private TextMeshProUGUI nameText;

        private RepeatButtonController dataDeleteButton;
        private RepeatButtonController dataChangeButton;
        private ToggleButtonController dataLockButton;

        /// <summary>
        /// Raised by the private handlers below. The plate's sound listeners are added to onEnter
        /// and onUp before these handlers, so the sound is started first.
        /// </summary>
        public UnityEvent onPanelClick = new UnityEvent();
        public UnityEvent onPanelCursor = new UnityEvent();
        public UnityEvent onPanelExit = new UnityEvent();
        public UnityEvent onChangeClick = new UnityEvent();
        public UnityEvent onDeleteClick = new UnityEvent();
        public UnityEvent onLockClick = new UnityEvent();

        /// <summary>
        /// isLoad becomes true after SetSaveDataParam has read once, and later calls then return
        /// early unless forceLoad is passed or the flag is cleared first, as SaveToData does.
        /// isData tells whether the last read decrypted a file.
        /// </summary>
        public bool isLoad;
        public bool isData;

        /// <summary>
        /// Overlay tween that UpdateFilePanel completes when returning to Normal. It is set in
        /// Initialize and on each fade-out in Update, and it must be non-null before the first
        /// SetFilePanelStatus call.
        /// </summary>
        Tweener alphaResult;
        /// <summary>
        /// Directory prefix passed with each image name to UISetupFromDB.
        /// </summary>
        private const string LastDirectoryName = "file/";
        /// <summary>
        /// State of the overlay pulse in Update: fadeIn and fadeOut give the current direction, and
        /// nowFade records whether a tween for that direction has already been started. first
        /// removes the delay on the very first fade-in.
        /// </summary>
        bool fadeIn = false;
        bool fadeOut = false;
        bool nowFade = false;
        bool first = true;

        /// <summary>
        /// パネルに掲載する文章を扱うクラス
        /// </summary>
        public struct TextData
        {
            public string text;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            ///<param name="text">メッセージの文章</param>
            public TextData(string text)
            {
                this.text = text;
            }
        }

        /// <summary>
        /// セーブパネルの状態を管理するEnum
        /// </summary>
        [global::System.Flags]
        public enum FilePanelType
        {
            NormalSave = 0x0001,
            QuickSave = 0x0002,
            AutoSave = 0x0004,
        }

        /// <summary>
        /// Normal leaves all buttons usable, Lock hides move and delete, and Change disables the
        /// buttons while the overlay pulses.
        /// </summary>
        public enum FilePanelStatus
        {
            Normal,
            Lock,
            Change,
        }

        public enum FilePanelMode
        {
            Save,
            Load,
        }

        /// <summary>
        /// フィールド取得用
        /// </summary>
        public int id { get; private set; }
        /// <summary>
        /// panelNum is the key under which LockButton_Click stores the lock flag.
        /// </summary>
        public int pageNum { get; private set; }
        public int panelNum { get; private set; }
        /// <summary>
        /// Last-write time of the slot's file, or zero ticks when the slot is empty.
        /// </summary>
        public global::System.DateTime dateTime { get; private set; }
        /// <summary>
        /// どちらのパネルか
        /// </summary>
        public FilePanelType filePanelType { get; private set; }
        /// <summary>
        /// FilePanelControllerの状態
        /// </summary>
        public FilePanelStatus filePanelStatus { get; set; }

        /// <summary>
        /// Gives callers access to the lock toggle, for example to read its isOn state.
        /// </summary>
        public ToggleButtonController DataLock { get { return dataLockButton; } }

        /// <summary>
        /// Drops the references to the child widgets and the tween when the object is destroyed.
        /// </summary>
        protected override void OnDestroy()
        {
            panelButton = null;
            forePanel = null;
            thumbnailImage = null;
            fadePanel = null;
            newIcon = null;
            animNewIcon = null; ;
            messageText = null;
            dateText = null;
            dataCountText = null;
            nameText = null;
            dataDeleteButton = null;
            dataChangeButton = null;
            dataLockButton = null;
            alphaResult = null;
        }

        public override void SetupComponent(string imageUIName)
        {
            base.SetupComponent(imageUIName);
        }

        /// <summary>
        /// 初期化用関数。UI用のツールはこのfunctionで呼び出して設置する
        /// </summary>
        /// <param name="panelIndex">パネルに割り振ったID</param>
        /// <param name="_panelNum">パネルの番号</param>
        /// <param name="_pageNum">ページの番号</param>
        /// <param name="panelType">パネルのタイプ</param>
        /// <param name="panelStatus">パネルの状態</param>
        public void Initialize(int panelIndex,int _panelNum,int _pageNum ,FilePanelType panelType, FilePanelStatus panelStatus)
        {
            // FilePanelViewController passes the same 1-based slot index as both panelIndex and
            // _panelNum.
            id = panelIndex;
            panelNum = _panelNum;
            pageNum = _pageNum;
            filePanelType = panelType;

            //パネル背景（表示ボタン）の処理
            panelButton = FindChild(this.gameObject, "BackGround").GetComponent<ButtonController>();
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(panelButton,LastDirectoryName,"sl_btn_saveplate");
            // These sound listeners are added before PanelButton_OnCursor and PanelButton_Click,
            // so the cursor or click sound is set up before the outward events fire.
            panelButton.onEnter.AddListener(() => this.ButtonSelect("sl_btn_saveplate"));
            panelButton.onUp.AddListener(() => this.ButtonClick("sl_btn_saveplate"));
            panelButton.onEnter.AddListener(PanelButton_OnCursor);
            panelButton.onExit.AddListener(PanelButton_ExitCursor);
            panelButton.onUp.AddListener(PanelButton_Click);

            forePanel = this.transform.Find("ForePanel").gameObject;

            thumbnailImage = FindChild(forePanel, "ScreenShot").GetComponent<ImageController>();
            // Thumbnail size and position come from the "sl_area_thumbnail" entry, and OnPanelData
            // reuses its width and height when it loads the image.
            UiDataSourse panelThumbnail = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("sl_area_thumbnail");
            thumbnailImage.SetSize(panelThumbnail.uigisareawidth, panelThumbnail.uigisareaheight);
            thumbnailImage.SetPosition(panelThumbnail.uigisinitialX,panelThumbnail.uigisinitialY);

            messageText = FindChild(forePanel, "MessageText").GetComponent<TextMeshProUGUI>();
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(messageText, "sl_area_savetext");
            UiDataSourse panelMessageText = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("sl_area_savetext");
            // A uigisinitialvalue of 1 turns on ellipsis truncation for long messages; any other
            // value leaves the component's own overflow mode.
            if(panelMessageText.uigisinitialvalue == 1)
            {
                messageText.overflowMode = TextOverflowModes.Ellipsis;
            }

            dateText = FindChild(forePanel, "DateText").GetComponent<TextMeshProUGUI>();
            // Clears the text so nothing left over shows before SetSaveDataParam reads the slot.
            dateText.text = string.Empty;
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(dateText, "sl_area_savedate");

            dataCountText = FindChild(forePanel, "SaveCountText").GetComponent<TextMeshProUGUI>();
            dataCountText.text = string.Empty;
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(dataCountText, "sl_area_savecount");

            nameText = FindChild(forePanel, "NameText").GetComponent<TextMeshProUGUI>();
            nameText.text = string.Empty;
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(nameText, "sl_area_savetext2");

            //newicon
            newIcon = FindChild(forePanel, "NewIcon").GetComponent<ImageController>();
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(newIcon, LastDirectoryName, "sl_tip_new");
            animNewIcon = FindChild(forePanel, "AnimNewIcon").GetComponent<ImageController>();
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(animNewIcon, LastDirectoryName, "sl_tip_new");
            // Both loops run forever (-1) and restart from the start of each cycle: the scale
            // grows to 1.4 by 1.3 over 1 s while the alpha fades to 0 over 1.5 s, so the copy
            // pulses over the static icon.
            animNewIcon.GetComponent<RectTransform>().DOScale(new Vector3(1.4f, 1.3f), 1f).SetLoops(-1);
            SetAlphaLoop(animNewIcon, 0f, 1.5f, -1);

            //file save panel fade 
            fadePanel = FindChild(forePanel, "FadePanel").GetComponent<ImageController>();
            // The overlay takes the plate's position and size so that it covers the whole plate
            // while it pulses.
            fadePanel.SetupComponent("sl_btn_saveplate");
            fadePanel.SetPosition(panelButton.GetPosition());
            fadePanel.GetComponent<RectTransform>().sizeDelta = panelButton.GetComponent<RectTransform>().sizeDelta;

            dataDeleteButton = FindChild(forePanel, "DeleteIcon").GetComponent<RepeatButtonController>();
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(dataDeleteButton, LastDirectoryName, "sl_btn_trush");
            dataDeleteButton.onUp.AddListener(DeleteButton_Click);

            dataChangeButton = FindChild(forePanel, "DataChangeIcon").GetComponent<RepeatButtonController>();
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(dataChangeButton, LastDirectoryName, "sl_btn_move");
            dataChangeButton.onUp.AddListener(ChangeButton_Click);

            dataLockButton = FindChild(forePanel, "DataLockIcon").GetComponent<ToggleButtonController>();
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(dataLockButton, LastDirectoryName, "sl_btn_lock");
            dataLockButton.onUp.AddListener(LockButton_Click);

            // Fades the overlay to alpha 0 and keeps the tween, so the UpdateFilePanel run by
            // SetFilePanelStatus below can call Complete on it.
            alphaResult = SetAlpha(fadePanel, 0f, 1f);

            // For a locked slot the toggle is switched on and move and delete are hidden before
            // the status is applied. SetFilePanelStatus then runs UpdateFilePanel, whose Lock
            // branch hides them again.
            if (panelStatus == FilePanelStatus.Lock)
            {
                dataLockButton.ToggleComponent.isOn = true;
                dataChangeButton.SetActive(false);
                dataDeleteButton.SetActive(false);
            }
            SetFilePanelStatus(panelStatus);
        }

        /// <summary>
        /// メッセージを設定させるための関数
        /// </summary>
        /// <param name="message"></param>
        public void SetMessageText(string message)
        {
            messageText.text = message;
        }

        //セーブファイルからパネルに情報を入力する
        private void OnPanelData(PackSaveData data)
        {
            // The count field shows the slot id itself.
            dataCountText.text = id.ToString();
            // In adventure mode the current message and speaker name are shown. Otherwise the day
            // text goes into the message field and nameText keeps whatever it held.
            if (data.saveListManager.IsAdventure())
            {
                messageText.text = data.CommandMgr.TextCurrentValue.GetTextCurrentValue().SendMessage;
                nameText.text = data.CommandMgr.TextCurrentValue.GetTextCurrentValue().CharaName;
            }
            else
            {
                messageText.text = data.CommandMgr.TextCurrentValue.GetTextCurrentValue().Day;
            }

            UiDataSourse panelThumbnail = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("sl_area_thumbnail");
            thumbnailImage.SetActive(true);
            thumbnailImage.SetupComponent(data.SavePanelThumbnail, panelThumbnail.uigisareawidth, panelThumbnail.uigisareaheight);

            // The timestamp is the file's last-write time. Only the NormalSave and QuickSave
            // branches set it, so an AutoSave panel keeps its earlier dateTime and dateText.
            if (filePanelType == FilePanelType.NormalSave)
            {
                dateTime = global::System.IO.File.GetLastWriteTime(CaltaDex.System.SaveUtility.SaveDataPath +
                CaltaDex.System.SaveUtility.RenameSaveFileName("Save", id.ToString()));
                dateText.text = dateTime.ToString();
            }
            if (filePanelType == FilePanelType.QuickSave)
            {
                dateTime = global::System.IO.File.GetLastWriteTime(CaltaDex.System.SaveUtility.SaveDataPath +
                CaltaDex.System.SaveUtility.RenameSaveFileName("QuickSave", id.ToString()));
                dateText.text = dateTime.ToString();
            }
        }

        private void NoPanelData()
        {
            // Runs when the slot's file can't be read. It hides the thumbnail and clears the
            // message and date text, but it leaves nameText and the count text as they were.
            messageText.text = string.Empty;
            thumbnailImage.SetActive(false);
            // Zero ticks is DateTime.MinValue, which here stands for an empty slot.
            dateTime = new global::System.DateTime(0);    
            dateText.text = string.Empty;
        }

        /// <summary>
        /// セーブパネルに、データファイルからパラメータを適用するメソッド。
        /// パネルの番号とタイプから、ファイル名を調べるように処理する。
        /// </summary>
        /// <param name="panelid">パネルの番号</param>
        /// <param name="paneltype">パネルのタイプ</param>
        /// <param name="forceLoad">データがすでにロードされていた場合に、破棄するかどうか</param>
        public void SetSaveDataParam(int panelid, FilePanelType paneltype, bool forceLoad = false)
        {
            // Skips the file read once the panel has been loaded, unless the caller forces a
            // reload.
            if (isLoad && !forceLoad)
            {
                return;
            }

            PackSaveData pack = null;
            string fileName = string.Empty;

            // Picks the file-name prefix from the panel type; any other value leaves fileName
            // empty.
            switch (paneltype)
            {
                case FilePanelType.NormalSave:
                    fileName = CaltaDex.System.SaveUtility.RenameSaveFileName("Save", panelid.ToString());
                    break;
                case FilePanelType.AutoSave:
                    fileName = CaltaDex.System.SaveUtility.RenameSaveFileName("AutoSave", panelid.ToString());
                    break;
                case FilePanelType.QuickSave:
                    fileName = CaltaDex.System.SaveUtility.RenameSaveFileName("QuickSave", panelid.ToString());
                    break;
            }

            DataEncrypt de = new DataEncrypt();
            // On a failed read NoPanelData clears the panel and isData becomes false.
            if (de.ReadAndDecript(fileName, out pack))
            {
                //PackSaveDataをバイナリから読み込んでセーブパネル表示
                OnPanelData(pack);
                isData = true;
            }
            else
            {
                NoPanelData();
                isData = false;
            }
            // Re-applies the current status, so fore-panel visibility and button states match the
            // file that was just read.
            isLoad = true;
            SetFilePanelStatus(filePanelStatus);
        }

        /// <summary>
        /// パネルのロック状態を初期化する関数
        /// </summary>
        /// <param name="isLock"></param>
        public void SetDataLockParam(bool isLock)
        {
            FilePanelStatus panelStatus;

            // Keeps the toggle's visual state in line with the status it sets.
            if (isLock)
            {
                panelStatus = FilePanelStatus.Lock;
                dataLockButton.ToggleComponent.isOn = true;
            }
            else
            {
                panelStatus = FilePanelStatus.Normal;
                dataLockButton.ToggleComponent.isOn = false;
            }
            SetFilePanelStatus(panelStatus);
        }

        public void HideNewIcon()
        {
            newIcon.gameObject.SetActive(false);
            animNewIcon.gameObject.SetActive(false);
            showNewIconFlag = false;
        }

        public void ShowNewIcon()
        {
            newIcon.gameObject.SetActive(true);
            animNewIcon.gameObject.SetActive(true);
            showNewIconFlag = true;
        }

        public void SetActiveForePanel(bool isActive)
        {
            forePanel.SetActive(isActive);
        }

        /// <summary>
        /// パネルの有効化状態を切り替える(パネル表示待機中)
        /// </summary>
        /// <param name="isEnableButton"></param>
        public void UpdateFileSwapMode(bool isEnableButton)
        {
            // In Normal, delete, move and lock follow the flag. In Lock, the plate and the lock
            // button follow it while move and delete stay hidden. In Change, nothing is touched.
            if (filePanelStatus == FilePanelStatus.Normal)
            {
                dataDeleteButton.SetInteractive(isEnableButton);
                dataChangeButton.SetInteractive(isEnableButton);
                dataLockButton.SetInteractive(isEnableButton);

                dataDeleteButton.GetComponent<Image>().raycastTarget = isEnableButton;
                dataLockButton.ToggleComponent.graphic.raycastTarget = isEnableButton;
            }
            else if (filePanelStatus == FilePanelStatus.Lock)
            {
                panelButton.SetInteractive(isEnableButton);
                dataLockButton.SetInteractive(isEnableButton);

                dataLockButton.ToggleComponent.graphic.raycastTarget = isEnableButton;
                dataDeleteButton.GetComponent<Image>().raycastTarget = isEnableButton;
            }
        }

        /// <summary>
        /// セーブパネル内の選択されたセーブパネルに保存されているデータを完全に削除する
        /// </summary>
        public void DeleteSaveData()
        {
            //Delete PackSaveData
            SystemUtility.GetInstance().DeleteFile(CaltaDex.System.SaveUtility.SaveDataPath +
                CaltaDex.System.SaveUtility.RenameSaveFileName("Save", id.ToString()));
            // Reads the slot again and then refreshes it. The deleted file name is built with the
            // "Save" prefix whatever filePanelType is.
            SetSaveDataParam(id, filePanelType);
            isData = false;

            UpdateFilePanel();
        }

        /// <summary>
        /// データをセーブする
        /// </summary>
        public void SaveToData()
        {
            //Save PackSaveData
            CaltaDex.System.SaveUtility.Save(id.ToString());
            // Clears isLoad so the SetSaveDataParam call below reads the new file again instead of
            // returning early.
            isLoad = false;
            SetSaveDataParam(id, filePanelType);

            UpdateFilePanel();
        }

        /// <summary>
        /// パネルのアップデート
        /// </summary>
        public void UpdateFilePanel()
        {
            // The fore panel is shown only when the slot's file exists. AutoSave panels keep their
            // current visibility.
            if (filePanelType == FilePanelType.NormalSave)
            {
                if (IsExistSaveData())
                {
                    SetActiveForePanel(true);
                }
                else
                {
                    SetActiveForePanel(false);
                }
            }
            else if (filePanelType == FilePanelType.QuickSave)
            {
                if (IsExistQuickSaveData())
                {
                    SetActiveForePanel(true);
                }
                else
                {
                    SetActiveForePanel(false);
                }
            }

            // In Normal all three buttons are made interactive, and each one is shown only if its
            // database entry has uigisvisible set to true.
            if (filePanelStatus == FilePanelStatus.Normal)
            {
                //データベースから設定を取得
                var dataBaseHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
                dataChangeButton.SetInteractive(true);
                dataDeleteButton.SetInteractive(true);
                dataLockButton.SetInteractive(true);

                UiDataSourse changeButtonMargin = dataBaseHolder.GetUigis("sl_btn_move");
                if(changeButtonMargin.uigisvisible == true)
                {
                    dataChangeButton.SetActive(true);
                }
                else
                {
                    dataChangeButton.SetActive(false);
                }
                UiDataSourse deleteButtonMargin = dataBaseHolder.GetUigis("sl_btn_trush");
                if(deleteButtonMargin.uigisvisible == true)
                {
                    dataDeleteButton.SetActive(true);
                }
                else
                {
                    dataDeleteButton.SetActive(false);
                }
                UiDataSourse lockButtonMargin = dataBaseHolder.GetUigis("sl_btn_lock");
                if(lockButtonMargin.uigisvisible == true)
                {
                    dataLockButton.SetActive(true);
                }
                else
                {
                    dataLockButton.SetActive(false);
                }

                dataDeleteButton.GetComponent<Image>().raycastTarget = true;
                dataChangeButton.GetComponent<Image>().raycastTarget = true;

                // Complete(true) jumps the stored overlay tween to its end. The overlay is then
                // hidden and reset to alpha 0, so the next Change pulse in Update starts below the
                // 0.11 threshold.
                alphaResult.Complete(true);
                fadePanel.SetActive(false);
                fadePanel.ImageComponent.color = new Color(1f, 1f, 1f, 0f);
            }
            else if (filePanelStatus == FilePanelStatus.Change)
            {
                // In Change the buttons are disabled and their raycasts turned off so they ignore
                // clicks, and the overlay is shown for Update to pulse.
                dataChangeButton.SetInteractive(false);
                dataDeleteButton.SetInteractive(false);
                dataLockButton.SetInteractive(false);

                dataDeleteButton.GetComponent<Image>().raycastTarget = false;
                dataChangeButton.GetComponent<Image>().raycastTarget = false;

                fadePanel.SetActive(true);
            }
            else if (filePanelStatus == FilePanelStatus.Lock)
            {
                // In Lock only move and delete are hidden; the lock button stays so the slot can
                // be unlocked.
                dataChangeButton.SetActive(false);
                dataDeleteButton.SetActive(false);
            }
        }

        /// <summary>
        /// 対象のパネルにセーブデータがあるか
        /// </summary>
        /// <returns></returns>
        public bool IsExistSaveData()
        {
            // True only when the file for this id with the "Save" prefix exists under
            // SaveDataPath.
            if (global::System.IO.File.Exists(CaltaDex.System.SaveUtility.SaveDataPath + CaltaDex.System.SaveUtility.RenameSaveFileName("Save", id.ToString())))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 対象のパネルにクイックセーブデータがあるか
        /// </summary>
        /// <returns></returns>
        public bool IsExistQuickSaveData()
        {
            // Same check as IsExistSaveData, but for the "QuickSave" prefix.
            if (global::System.IO.File.Exists(CaltaDex.System.SaveUtility.SaveDataPath + CaltaDex.System.SaveUtility.RenameSaveFileName("QuickSave", id.ToString())))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 強制的にパネルをロックさせる
        /// </summary>
        public void ForcePanelLock()
        {
            // Locks the panel visually and by status, but unlike LockButton_Click it doesn't write
            // the load flag.
            dataLockButton.ToggleComponent.isOn = true;
            panelButton.GetComponent<Image>().raycastTarget = false;
            SetFilePanelStatus(FilePanelStatus.Lock);
        }

        private void ChangeButton_Click()
        {
            onChangeClick.Invoke();
        }

        private void DeleteButton_Click()
        {
            onDeleteClick.Invoke();
        }

        private void LockButton_Click()
        {
            // The event fires before the status flips, so listeners still see the old status.
            onLockClick.Invoke();

            // Normal to Lock writes the flag for panelNum, stops the plate from taking raycasts
            // and hides move and delete. Lock to Normal reverses each of these steps.
            if (filePanelStatus == FilePanelStatus.Normal)
            {
                GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SaveLoad.SetLoadFlag(panelNum, true);
                panelButton.GetComponent<Image>().raycastTarget = false;
                SetFilePanelStatus(FilePanelStatus.Lock);
            }
            else if (filePanelStatus == FilePanelStatus.Lock)
            {
                GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SaveLoad.SetLoadFlag(panelNum, false);
                panelButton.GetComponent<Image>().raycastTarget = true;
                SetFilePanelStatus(FilePanelStatus.Normal);
            }
        }


        /// <summary>
        /// Loads the entry's cursor sound into system SE slot 0 and plays it; ButtonClick does the
        /// same with the click sound.
        /// </summary>
        private void ButtonSelect(string taskName)
        {
            var dataBaseHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            UiDataSourse panelSe = dataBaseHolder.GetUigis(taskName);
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(panelSe.uigissndcursorfilename, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        private void ButtonClick(string taskName)
        {
            var dataBaseHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
            UiDataSourse panelSe = dataBaseHolder.GetUigis(taskName);
            SingletonMonoBehaviour<AudioManager>.Instance.TestSysSeSetUp(panelSe.uigissndclickfileName, 0);
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySysSE(0);
        }

        private void PanelButton_OnCursor()
        {
            onPanelCursor.Invoke();
        }

        private void PanelButton_ExitCursor()
        {
            onPanelExit.Invoke();
        }

        private void PanelButton_Click()
        {
            onPanelClick.Invoke();
        }

        public void SetFilePanelStatus(FilePanelStatus status)
        {
            filePanelStatus = status;
            UpdateFilePanel();
        }

        /// <summary>
        /// Pulses the overlay while the status is Change. The alpha starts near 0, which is at or
        /// below 0.11, so a fade-in to 0.5 over 1 s starts, with no delay the first time. Once the
        /// alpha reaches 0.49 a fade-out to 0 over 1 s starts. When it falls back to 0.11 the next
        /// fade-in starts after 0.5 s. The thresholds sit just inside 0 and 0.5, so each switch
        /// happens before a tween ends, and nowFade stops a new tween from starting on every frame.
        /// </summary>
        void Update()
        {
            if (filePanelStatus == FilePanelStatus.Change)
            {
                var color = fadePanel.ImageComponent.color;
                if (color.a <= 0.11f && fadeIn == false)
                {
                    fadeOut = false;
                    fadeIn = true;
                    nowFade = false;
                }

                if (color.a >= 0.49f && fadeOut == false)
                {
                    fadeIn = false;
                    fadeOut = true;
                    nowFade = false;
                }

                if (nowFade == false)
                {
                    if (fadeOut == true)
                    {
                        alphaResult = SetAlpha(fadePanel, 0f, 1f);
                        nowFade = true;
                    }

                    if (fadeIn == true)
                    {
                        float waitTime;
                        if (first == true)
                        {
                            waitTime = 0f;
                        }
                        else
                        {
                            waitTime = 0.5f;
                        }
                        first = false;

                        SetAlphaDelay(fadePanel, 0.5f, 1f, waitTime);
                        nowFade = true;
                    }
                }         
            }
        }

        /// <summary>
        /// Returns the tween so callers can keep it; SetAlphaLoop and SetAlphaDelay return nothing,
        /// so their tweens aren't kept.
        /// </summary>
        private Tweener SetAlpha(ImageController image, float alpha, float time)
        {
            Tweener tween = DOTween.ToAlpha(() => image.ImageComponent.color, color => image.ImageComponent.color = color, alpha, time);

            return tween;
        }

        private void SetAlphaLoop(ImageController image, float alpha, float time, int loopTime)
        {
            DOTween.ToAlpha(() => image.ImageComponent.color, color => image.ImageComponent.color = color, alpha, time).SetLoops(loopTime);
        }

        private void SetAlphaDelay(ImageController image, float alpha, float time, float delay)
        {
            DOTween.ToAlpha(() => image.ImageComponent.color, color => image.ImageComponent.color = color, alpha, time).SetDelay(delay);
        }
    }
}
