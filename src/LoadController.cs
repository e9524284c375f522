/*
 * Drives the load screen built on SaveLoadBase. Initialize wires each file panel's click, change,
 * delete and lock events. A panel click either completes a swap between two panels or, for a panel
 * holding data, optionally asks for confirmation and then starts a load coroutine. That coroutine
 * waits until no dialog is open and tears down the running game's sound, menus and graphics. It
 * then reads and decrypts the chosen file, restores variables, commands and map data from it, and
 * switches to the adventure or map scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.IO;
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.System;
using CaltaDex.UI;

/// <summary>
/// Lower values run earlier, so this component's Unity callbacks come before those of scripts at
/// the default order 0.
/// </summary>
[DefaultExecutionOrder(-2)] // ScrollRectの処理順を変えない #250
public class LoadController : SaveLoadBase {

	private const float AnimationTime = 0.5f;

    public override void Initialize() {
        // One view controller per panel category. The handlers receive each panel's index within
        // its own category.
        List<FilePanelViewController> templateList = CommonInitialize();
        for (int panelCategoryIndex = 0; panelCategoryIndex < templateList.Count; panelCategoryIndex++) {
            var viewController = templateList[panelCategoryIndex];
            for (var index = 0; index < viewController.FilePanelList.Count; index++) {
                // A C# for loop shares one variable across iterations, so without this copy every
                // lambda would see the final index.
                var value = index;
                var filePanel = viewController.GetFilePanel(index);
                filePanel.onPanelClick.AddListener(() => Panel_Click(value, filePanel));
                filePanel.onChangeClick.AddListener(() => Change_Click(value, filePanel));
                filePanel.onDeleteClick.AddListener(() => Delete_Click(value, filePanel));
                filePanel.onLockClick.AddListener(() => Lock_Click(value, filePanel));
            }
        }
        Show();
    }

    private void Panel_Click(int value, FilePanelController filePanel) {

        // ロックされていたらロードダイアログ表示
        if (filePanel.filePanelStatus == FilePanelController.FilePanelStatus.Lock) {
            // A locked panel goes straight to the load dialog, ahead of the user-action and mode
            // checks below.
            ShowLoadDialog(gameObject, filePanel, new Vector3(0, 0, 0));
            return;
        }

        // While user input is blocked, every other click is ignored.
        if (StatusManager.isNotUserAction) {
            return;
        }
        if (fileMode == FilePanelMode.Change) {
            // In Change mode, currentSelectFile is the panel picked first. Its data is swapped
            // with the clicked panel's, the panels and new icons are redrawn, and the screen
            // returns to Normal mode.
            StatusManager.isSaveDataSwapFlag = false;
            currentSelectFile.SetFilePanelStatus(FilePanelController.FilePanelStatus.Normal);
            SwapFilePanelData(currentSelectFile, filePanel);
            currentSelectFile = null;
            UpdateFilePanel(true);
            UpdateNewIcon();
            fileMode = FilePanelMode.Normal;
        } else {
            // データが入っている場合ロード実施
			if(filePanel.filePanelType == FilePanelController.FilePanelType.NormalSave) {
				// A normal save panel needs save data and a quick save panel needs quick save
				// data. Any other panel type skips both checks.
				if (!filePanel.IsExistSaveData()) {
					return;
				} 

			}else if(filePanel.filePanelType == FilePanelController.FilePanelType.QuickSave){
				if(!filePanel.IsExistQuickSaveData()) {
					return;
				}
			}
			{

                // Only Normal mode opens the dialog; in any other mode the click ends here without
                // loading.
                if (fileMode == FilePanelMode.Normal) {
                    ShowLoadDialog(gameObject, filePanel, new Vector3(0, 0, 0));
                }
			}
        }
    }

    /// <summary>
    /// ロードダイアログ実施
    /// </summary>
    void ShowLoadDialog(GameObject parent, FilePanelController panel, Vector3 pos) {
        // With confirmation on, loading starts from the Yes button; with confirmation off, it
        // starts at once.
        if (UserSaveData.UserConfig.System.isShowDialog) {
            GameManager.Instance.DialogManager.Create("LoadButton_Click");
            GameManager.Instance.DialogManager.SetYesButtonEvent(() => {
                StartCoroutine(LoadFileData(panel));
            });
        } else {
            StartCoroutine(LoadFileData(panel));
        }
    }

    /// <summary>
    /// ファイルロード
    /// </summary>
    /// <param name="panel">ファイルパネル</param>
    /// <returns>コルーチン</returns>
    IEnumerator LoadFileData(FilePanelController panel) {
        // Polls once per frame until no dialog is present. A load started from the Yes button
        // therefore waits for that dialog to close before anything is torn down.
        while(true) {
            // ダイアログが表示されていないかチェック
            if (!GameManager.Instance.DialogManager.IsCreateDialog()) {
                // ロード開始

                // セーブメッセージ用変数リセット
                StatusManager.messageContinuation = StatusManager.MessageTextMode.Normal;

                // シーンからロードフラグをオンへ
                StatusManager.isSceneFromLoad = true;

                // タイトル音声をフラグオフ
                SingletonMonoBehaviour<AudioManager>.Instance.ChangeTitleBGMFlag = false;

                // ここでサウンドを全て止めちゃう
                SingletonMonoBehaviour<AudioManager>.Instance.AllStopSound();

                // ユーザーアクション待ち終了
                GameManager.Instance.WrapperManager.WaitWrapper.StopUserActionWait();

                // セレクトパネル削除
                GameManager.Instance.WrapperManager.SelectWrapper.DeleteMenu();

                // Graphicを消滅
                GameManager.Instance.WrapperManager.GraphicWrapper.Destroy();

                // ダイアログが表示されていたら
                if (!GameManager.Instance.WrapperManager.DialogWrapper.GetDialogClose()) {
                    // ダイアログを消滅
                    GameManager.Instance.WrapperManager.DialogWrapper.DialogClose();
                }

                // Maps the panel type name to a file prefix; for example, QuickSave stays
                // QuickSave while NormalSave becomes Save.
                string type = string.Empty;
                // タイプを設定
                SetSaveType(panel.filePanelType.ToString(), out type);

                // パックデータ格納先
                PackSaveData packSaveData = null;

				// The file name combines that prefix with the panel's id.
				string fileName = SaveUtility.RenameSaveFileName(type,panel.id.ToString());
				{
					// If reading or decrypting fails, the loop still exits below. The game has
					// then already been torn down by the steps above, and no scene change follows.
					DataEncrypt dataEncript = new DataEncrypt();
					// ファイルロードの実施
					if (dataEncript.ReadAndDecript(fileName, out packSaveData)) {

						// セーブデータ用変数作成
						GlobalManager.Instance.ResetAllVariable(
							packSaveData.saveVariableData.saveIngames,
							packSaveData.saveVariableData.saveLocalVariable);

						// コマンドクラスのリストをセット
						GameManager.Instance.AdvSystemCore.ResetCommndClassList(packSaveData);

						// シリアライズされたパックリストセット
						Labyrinth.MapListManager.Instance.SetSaveList(packSaveData.saveListManager.mapSaveList);

						// 選択したロードパネル番号取得
						StatusManager.loadsavedate = panel.id;

						// アドベンチャー画面なら
						if (packSaveData.saveListManager.IsAdventure()) {
							// シーンから来たようにする
							StatusManager.isSceneFromLoad = true;

							// メッセージウインドウ
							StatusManager.isShowMessageWindow = true;

							// アドベンチャーシーン作成
							SceneManager.Instance.SetScene(new AdventureSceneController(), SceneManager.FadeType.Black);
							GameManager.Instance.AdvSystemCore.LoadScenarioFile(string.Empty, string.Empty, panel.filePanelType.ToString(), panel.id, false);

							// 条件式はすべてfalse
							StatusManager.isSceneFromTitle = false;
							StatusManager.isSceneFromGame = false;
							StatusManager.isGameDisplay = false;
							break;
						}
						else {
							// ゲーム画面
							StatusManager.isGameDisplay = true;
						}

					// Reached only for non-adventure saves. A save that is neither adventure nor
					// map leaves the loop with isGameDisplay set but no scene change.
					if (packSaveData.saveListManager.IsMap()) {
						// マップだったらマップ画面に
						SceneManager.Instance.SetScene(new Labyrinth.MapSceneController(), SceneManager.FadeType.Black);
					}
					break;

					}
					break;
				} 



            }

            // 1フレーム待機
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// セーブステータスの格納
    /// </summary>
    /// <param name="saveType"></param>
    /// <param name="type"></param>
    void SetSaveType(string saveType, out string type) {
        // Switches on the enum's name string, so a renamed or added panel type falls through to
        // the default and reads a Save file.
        switch (saveType) {
            case "NormalSave":
                type = "Save";
                break;
            case "QuickSave":
                type = "QuickSave";
                break;
            case "AutoSave":
                type = "AutoSave";
                break;
            default:
                type = "Save";
                break;
        }
    }
}
