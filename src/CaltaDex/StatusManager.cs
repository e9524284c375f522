/*
 * Static state shared across the program, which scene, dialog, message and save/load code read and
 * write to coordinate with each other. SystemCore sets isTitleBackDialog and isGameFocusFlag, and
 * it reads isShowDialog and isScriptShowDialog to decide when an exit dialog may open. Every field
 * is static and lives outside any MonoBehaviour, so values survive scene changes and keep their
 * initial values only until some code writes them. SceneInitialize has an empty body, so nothing
 * here resets them.
 */
using CaltaDex.System;
using CaltaDex.UI;
using UnityEngine;

namespace CaltaDex
{
    public class StatusManager
    {
        public static MessageTextMode messageTextMode;
        /// <summary>
        /// Uses the MessageTextMode enum rather than a bool, so it holds Normal, Skip or Auto.
        /// </summary>
        public static MessageTextMode messageContinuation; //メッセージウインドウのContinuationが表示されているか
        public static string dbPath = string.Empty;                                         //データーベースパス

        public static string falg = string.Empty;                                           // SystemCollectionPanel

        public static bool isFirstStart = true;                                             //一番最初の画面判別
        public static bool isTitleBackDialog = false;                                       //ダイアログ
        public static bool isNextOrder = true;
        public static bool isClickNextOrder = true;
        public static bool isNotice = false;                                                //お知らせスクロール中かどうかのフラグ
        public static bool isCanNotClick = false;                                           //クリック出来るかどうか
        public static bool isShowMessageWindow = true;                                      //メッセージ押した時のメッセージウインドウがONかOFFか
        public static bool isMessageShowing = false;                                        //現在メッセージが表示されているかのフラグ
        public static bool isMessageShowAll = false;                                        //メッセージが全て表示されたかのフラグ
        public static bool isScriptWait = false;
        public static bool isReplay = false;                                                //カットインボイスリプレイ用
        public static bool isShowBacklog = false;                                           //バックログ画面表示しているかフラグ
        public static bool isShowHelp = false;                                              //ヘルプ画面が表示されているかのフラグ
        public static bool isShowPopupmenu = false;
        public static bool isSceneFromTitle = false;
        public static bool isSceneFromGame = false;
        public static bool isSceneGotoPopupMenu = false;
        public static bool isQuickSaveDelay = false;
        public static bool isSceneFromLoad = false;
        public static bool isSceneFromQuickLoad = false;
        public static bool isSaveDataSwapFlag = false;                                      // パネルタップからスキップのフラグ
        public static bool isRightClickReturnScene = false;                                 //右ボタンを押した時のフラグ
        public static bool isStopSceneUpdate = false;
        /// <summary>
        /// Has no initializer, so it reads 0 until a value is stored for the load scene.
        /// </summary>
        public static int loadsavedate;                                                     //ロードシーンで渡す値を格納
        public static bool isNotUserAction = false;                                         //ユーザーアクション以外でスクリプトを進めたい場合に使用するフラグ
        public static bool isDebugScriptJump = false;                                       //デバッグステップ用シーン遷移フラグ
        public static bool isGameDisplay = false;

        /// <summary>
        /// Holds a page number despite the is prefix and starts at page 0.
        /// </summary>
        public static int isSaveLoadCurrentPageNum = 0;                                     //現在のページ数
        public static string loadFilePanelType = string.Empty;                             //セーブ詳細パネルのタイプ
        /// <summary>
        /// Starts at -1, which no zero-based index can equal, until an ID is stored.
        /// </summary>
        public static int loadFilePanelId = -1;                                             //セーブ詳細パネルに渡すID

        /// <summary>
        /// Both wait fields start at their enum's zero value until code assigns them.
        /// </summary>
        public static WaitScriptController.UserActionWaitType UserActionWait;
        public static WaitScriptController.CancelType WaitCancelType;     //ウエイトを停止させるためのフラグ

        /// <summary>
        /// Starts at None (0), and Debug or Master is assigned later.
        /// </summary>
        public static GameMode gameMode = GameMode.None;
        public static CGGalleryState cgGalleryState = CGGalleryState.Main;                  // CGGallery状態遷移のフラグ
        public static bool isNotAdvSceneBack = false;                                       // 追加
        public static bool isGameFocusFlag = false;                                         // 追加
        /// <summary>
        /// SystemCore reads this with isScriptShowDialog. A queued exit confirmation opens only
        /// while this is false or isScriptShowDialog is true. While it is true, a quit request
        /// first closes every non-script dialog.
        /// </summary>
        public static bool isShowDialog = false;                                            //現在ダイアログが表示されているかのフラグ
        public static bool isAutoSave = false;                                              //オートセーブ可能かのフラグ
        public static bool isScriptShowDialog = false;                                      // 追加
        public static bool isWaiting = false;                                               //追加
        public static string scriptLabel = string.Empty;
        /// <summary>
        /// Starts at -1 until a panel number is assigned.
        /// </summary>
        public static int isSceneEventPanelNumber = -1;
        public static bool isBattlle = true;

        public static void SceneInitialize()
        {
        }

        /// <summary>
        /// Explicit values fix each member's integer, so stored or cast ints map back to the same
        /// member even if the members are reordered.
        /// </summary>
        public enum GameMode
        {
            None = 0,
            Debug = 1,
            Master = 2,
        }

        public enum MessageTextMode
        {
            Normal = 0,
            Skip = 1,
            Auto = 2,
        }

        public enum CGGalleryState
        {
            Main = 0,
            Preview = 1,
        }
    }
}
