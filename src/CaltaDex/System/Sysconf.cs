/*
 * Holds game-wide dialog, text and scene-fade settings in a lazily created singleton filled from
 * an ini file. On the first access to Instance, the getter checks for system.bin in the streaming
 * assets folder. If it is there, CreateSysFile uses the system.idx index to decrypt the
 * sysconf.ini entry into the temporary cache folder, the loader reads that copy, and the copy is
 * deleted. Otherwise the plain sysconf.ini under the streaming assets system folder is read. The
 * loader then builds the instance from the profile values, and the string indexer reaches the same
 * properties by name through reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace CaltaDex.System
{
    /// <summary>
    /// システム情報クラス
    /// </summary>
    public class Sysconf
    {

        #region プロパティ

        /// <summary>
        /// ダイアログ表示時間
        /// </summary>
        public float DIALOG_ANIMATION_SPEED { get; set; }

        /// <summary>
        /// ボイス再生時にダイアログ本文を表示し続ける時間.
        /// </summary>
        public float DIALOG_AFTER_NOTICESHOW_TIME { get; set; }

        /// <summary>
        /// テキスト表示間隔（小さいほど速い）.
        /// </summary>
        public int MESSAGE_SHOWSPEED { get; set; }
        
        /// <summary>
        /// テキストの最大行数
        /// </summary>
        public int TEXT_MAXLINE { get; set; }

        /// <summary>
        /// バックログスクロール値
        /// </summary>
        public float BACKLOG_VIEW_SCROLL_VALUE { get; set; }

        /// <summary>
        /// シーン切替フェード時間
        /// </summary>
        public float SCENECHANGE_FADETIME { get; set; }

        /// <summary>
        /// システム情報ファイルから取得した値を格納する変数
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                // Looks up a public property by its exact, case-sensitive name; a name that
                // matches no property makes GetProperty return null, so the access throws.
                return typeof(Sysconf).GetProperty(propertyName).GetValue(this, null);
            }
            set
            {
                // The value must be assignable to the property's type, for example an int for
                // MESSAGE_SHOWSPEED, or SetValue throws.
                typeof(Sysconf).GetProperty(propertyName).SetValue(this, value, null);
            }
        }
        #endregion

        #region privateMethod

        /// <summary>
        /// バイナリファイルの存在チェック
        /// </summary>
        /// <returns></returns>
        private static bool CheckBinFile()
        {
            // Only whether system.bin exists decides which ini source Instance reads; its contents
            // are not checked here.
            string filePath = Application.streamingAssetsPath + "/system.bin";

            FileInfo fileInfo = new FileInfo(filePath);
            //ファイルが存在する
            if (fileInfo.Exists)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// system.binを復号してsysconf.iniを出力
        /// </summary>
        private static void CreateSysFile()
        {
            //暗号化解除ファイルパス
            string fileName = string.Empty;

            // 1ファイル分のデータ
            byte[] data = null;

            //Idxファイルの情報
            List<PackInfo> packInfoList = new List<PackInfo>();

            //Idxファイルパス
            string idxPath = Application.streamingAssetsPath + "/system.idx";

            //暗号化クラス
            DataEncrypt dataEncrypt = new DataEncrypt();

            // Without the index file the pack list stays empty.
            if (File.Exists(idxPath))
            {
                //Idxファイルの復号処理
                dataEncrypt.DecryptPackInfo(idxPath, out packInfoList);
            }

            //バイナリファイルパス
            string filePath = Application.streamingAssetsPath + "/system.bin";
            // The entry is chosen by substring match on its stored name, so the first entry whose
            // name contains sysconf.ini is used.
            PackInfo packInfo = packInfoList.Find(x => x.fileName.Contains("sysconf.ini"));

            //binファイルの復号処理
            dataEncrypt.DecryptBinFile(filePath, packInfo.index, packInfo.size, out data);

            //フォルダ名で分ける
            string seachingChar = "/";
            // Only the last path segment is kept, e.g. an entry named a/b/sysconf.ini becomes
            // sysconf.ini, which is the name Instance opens in the temporary cache folder.
            string[] fileNameData = packInfo.fileName.Split(seachingChar[0]);
            fileName = fileNameData[fileNameData.Length - 1];
            fileName = Application.temporaryCachePath + "/" + fileName;

            //終端記号除去
            data = data.Where(x => x != 0x00).ToArray();
            //出力ファイル名及びパスを設定（存在していなければ新しく作成される）
            FileStream fileStream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite);
            // FileMode.Create truncates any earlier copy, and the bytes, with every 0x00 removed
            // and not only trailing ones, are written raw with no length prefix.
            BinaryWriter bw = new BinaryWriter(fileStream);
            bw.Write(data);
            // Instance opens this file as soon as the call returns, so the writer and stream are
            // closed first to flush the bytes to disk.
            bw.Close();
            fileStream.Close();
        }
        #endregion
        
        #region singleton
        /// <summary>
        /// インスタンス
        /// </summary>
        public static Sysconf Instance
        {
            get
            {
                // Built only once; later accesses return the cached object, and the decrypted copy
                // exists on disk only between CreateSysFile and the File.Delete call.
                if (instance == null)
                {
                    // iniファイル読込クラスを生成
                    iniFileLoader loader = new iniFileLoader();
                    
                    //バイナリファイルがあれば復号する
                    if (CheckBinFile())
                    {
                        //暗号化解除
                        CreateSysFile();

                        //復号したシステムファイルを読む
                        loader.Open(Application.temporaryCachePath + "/" + "sysconf.ini");

                        //デクリプト後のファイルを削除
                        File.Delete(Application.temporaryCachePath + "/" + "sysconf.ini");
                    }
                    else
                    {
                        //通常のシステムファイルを読む
                        loader.Open(Application.streamingAssetsPath + "/system/" + "sysconf.ini");
                    }


                    //SysconfのProfileの各値をセット
                    instance = loader.GetProfileAllValue<Sysconf>();

                }

                return instance;
            }
        }

        /// <summary>
        /// Cached singleton, null until the first Instance access.
        /// </summary>
        private static Sysconf instance = null;
        #endregion
    }
}
