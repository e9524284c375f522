/*
 * Loads one save slot and pushes its command state into the shared command manager so a script can
 * resume. SetStatus maps the save-type string to a file-name prefix, builds the slot's file path,
 * decrypts it, and on success raises the load flag, copies the saved fields over with SetClass,
 * then reads the resume script name and message number back out of the command manager. SetClass
 * must run before those two reads, because they come from the TextCurrentValue that SetClass has
 * just replaced. If the slot cannot be read, the script name falls back to a fixed start script.
 */
using UnityEngine;

namespace CaltaDex.System
{
    /// <summary>
    /// セーブ／ロード用のスクリプト状態管理クラス
    /// クイックセーブデータ上書き用
    /// </summary>
    public class BaseScriptStatus : MonoBehaviour
    {
        private int onLoadFlag;
        private int messageNo;
        /// <summary>
        /// Exposed only through PathToScriptURL. It is never changed here.
        /// </summary>
        private string pathToScriptURL = "/StreamingAssets/scripts/";
        private string fileName = string.Empty;

        /// <summary>
        /// スクリプトを読み込むパスのプロパティ
        /// </summary>
        public string PathToScriptURL
        {
            get { return pathToScriptURL; }
        }

        /// <summary>
        /// 再開時に使用される保存対象のスクリプトファイル名を取得するプロパティ
        /// </summary>
        public string FileName
        {
            get { return fileName; }
        }

        /// <summary>
        /// オンロードフラグ
        /// </summary>
        public int OnLoadFlag
        {
            get { return onLoadFlag; }
        }

        /// <summary>
        /// メッセージ番号プロパティ
        /// </summary>
        public int MessageNo
        {
            get { return messageNo; }
        }

        /// <summary>
        /// セーブファイルより状態情報を設定する
        /// </summary>
        public void SetStatus(string saveType,int id)
        {
            string type = string.Empty;

            // An id of -1 means there is no slot to load. Only the flag is cleared. fileName and
            // messageNo keep whatever an earlier call left in them, which is an empty string and 0
            // on a fresh instance.
            if(id == -1)
            {
                onLoadFlag = 0;
                return;
            }

            PackSaveData packSaveData = null;
            // For example, "QuickSave" becomes the prefix "QuickSave", and SaveUtility builds the
            // slot path from that prefix and the id text.
            SetSaveType(saveType,out type);
            string filePath = SaveUtility.RenameSaveFileName(type, id.ToString());
            DataEncrypt dataEncript = new DataEncrypt();
            // packSaveData is only used when the read succeeds. On failure onLoadFlag and
            // messageNo are left as they were.
            if (dataEncript.ReadAndDecript<PackSaveData>(filePath, out packSaveData))
            {
                onLoadFlag = 1;
                SetClass(packSaveData);
                // This reads the value that SetClass just copied from the save data, so it is the
                // saved position, not the one that was live before loading.
                fileName = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.TextCurrentValue.GetTextCurrentValue().ReadTextFile;
                messageNo = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.TextCurrentValue.GetTextCurrentValue().MessageNo;
            }
            else
            {
                fileName = "start.snr";
            }
        }

        /// <summary>
        /// 種類をセット
        /// </summary>
        private void SetSaveType(string saveType,out string type)
        {
            // Any string that is not listed, null included, gets the same "Save" prefix as
            // "NormalSave".
            switch(saveType)
            {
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

        /// <summary>
        /// クラスにセットする
        /// </summary>
        public void SetClass(PackSaveData data)
        {
            // Each listed field of the live command manager is overwritten by the saved one. Any
            // field not named below keeps its current value.
            SetCommandManager setCommandManager = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager;

            setCommandManager.SetBgmValue = data.CommandMgr.SetBgmValue;
            setCommandManager.SetSeValue = data.CommandMgr.SetSeValue;
            setCommandManager.SetSeVolumeValue = data.CommandMgr.SetSeVolumeValue;
            setCommandManager.SeEffectValue = data.CommandMgr.SeEffectValue;
            setCommandManager.EnvValue = data.CommandMgr.EnvValue;
            setCommandManager.EnvEffectValue = data.CommandMgr.EnvEffectValue;
            setCommandManager.EnvAutoValue = data.CommandMgr.EnvAutoValue;
            setCommandManager.VoiceVolumeValue = data.CommandMgr.VoiceVolumeValue;
            setCommandManager.GoSubValue = data.CommandMgr.GoSubValue;
            setCommandManager.CgCurrentValue = data.CommandMgr.CgCurrentValue;
            setCommandManager.SetCgPositionValue = data.CommandMgr.SetCgPositionValue;
            setCommandManager.TextCurrentValue = data.CommandMgr.TextCurrentValue;
            setCommandManager.ReadTextFile = data.CommandMgr.ReadTextFile;
            setCommandManager.BackLogData = data.CommandMgr.BackLogData;
            setCommandManager.FilterValue = data.CommandMgr.FilterValue;
            setCommandManager.ThumbFile = data.CommandMgr.ThumbFile;
        }
    }
}
