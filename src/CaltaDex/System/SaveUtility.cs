/*
 * Writes numbered saves, quick saves, auto saves and the shared user data file, all packed by
 * DataEncrypt under a per-user folder. SaveDataPath works out that folder once from the Company
 * and Product keys of system.ini and caches it in ProductName. Save, QuickSave and AutoSave each
 * turn a slot number into a three-digit file name through RenameSaveFileName. They then hand the
 * name to SaveCommon, which picks a thumbnail, records slot data for numbered saves and packs the
 * game state. QuickSave and AutoSave write the same QuickSave files and share the OverwriteNumber
 * counter that rotates through them.
 */
namespace CaltaDex.System
{
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Drawing;
    using global::System.IO;
    using global::System.Linq;
    using UnityEngine;

    /// <summary>
    /// セーブマネージャー
    /// </summary>
    public static class SaveUtility
    {
        /// <summary>
        /// system.binファイルの有無を確認
        /// </summary>
        /// <returns>true：system.binあり | false : system.binなし</returns>
        private static bool CheckBinFile()
        {
            // binファイルのパス
            string binPath = Application.streamingAssetsPath + "/system.bin";

            // SaveDataPath calls this to choose between the system.ini packed inside system.bin
            // and the plain file under streamingAssets/system.
            FileInfo file = new FileInfo(binPath);

            return file.Exists;
        }

        /// <summary>
        /// 会社名+プロダクト名+"/"を返す。
        /// </summary>
        /// <returns>会社名+プロダクト名+"/"</returns>
        public static string SaveDataPath
        {
            get
            {
                // ProductName starts empty and is filled at the end of this block, so the ini is
                // read only on the first access and later calls return the cached path. The built
                // path always contains slashes, so it is not empty afterwards even if both ini
                // keys are blank.
                if (ProductName == string.Empty)
                {
                    iniFileLoader iniLoader = new iniFileLoader();

                    if (CheckBinFile())
                    {
                        DataEncrypt dataEncrypt = new DataEncrypt();
                        List<PackInfo> packInfoList = new List<PackInfo>();

                        // The index file gives each packed entry's name, index and size. If the
                        // index file is missing, packInfoList stays empty.
                        string path = Application.streamingAssetsPath + "/system.idx";
                        if (File.Exists(path))
                        {
                            dataEncrypt.DecryptPackInfo(path, out packInfoList);
                        }

                        string resFilePath = string.Empty;
                        byte[] data = null;
                        string iData = Application.streamingAssetsPath + "/system.bin";

                        // The first entry whose name contains system.ini is used. Its index and
                        // size select the bytes that DecryptBinFile returns from system.bin.
                        PackInfo iFindPackInfo = packInfoList.Find(x => x.fileName.Contains("system.ini"));
                        dataEncrypt.DecryptBinFile(iData, iFindPackInfo.index, iFindPackInfo.size, out data);

                        string splitPath = "/";
                        // Only the last path segment is kept, so an entry named a/b/system.ini is
                        // written as system.ini in the temporary cache folder.
                        string[] splitFilePath = iFindPackInfo.fileName.Split(splitPath[0]);
                        resFilePath = splitFilePath[splitFilePath.Length - 1];

                        resFilePath = Application.temporaryCachePath + "/" + resFilePath;

                        // Every zero byte is removed, wherever it sits in the data, before the
                        // bytes are written out for the ini loader.
                        data = data.Where(x => x != 0).ToArray();

                        using (FileStream fs = new FileStream(resFilePath, FileMode.Create, FileAccess.Write))
                        {
                            using (BinaryWriter bw = new BinaryWriter(fs))
                            {
                                bw.Write(data);
                            }
                        }

                        // Open runs before the temporary copy is deleted. The GetProfileValue
                        // calls below run after the delete, so they read what Open already loaded.
                        iniLoader.Open(resFilePath);
                        File.Delete(resFilePath);
                    }
                    else
                    {
                        // ini読み込み
                        iniLoader.Open(Application.streamingAssetsPath + "/system/system.ini");
                    }

                    // ローカルアプリケーションデータ
                    string mydoc = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    // Slash separators are used, which Windows accepts as well, giving a path
                    // such as LocalAppData/Company/Product/.
                    string userPath = mydoc + "/" + iniLoader.GetProfileValue("General", "Company");
                    // Every save file name is appended straight after this value, so it must keep
                    // its trailing slash.
                    ProductName = userPath + "/" + iniLoader.GetProfileValue("General", "Product") + "/";
                }
                return ProductName;
            }
        }

        /// <summary>
        /// セーブ・ロード共通データ
        /// </summary>
        public static readonly string UserSaveDataFileName = "UserSaveData.dat";

        /// <summary>
        /// 上書きセーブ番号
        /// </summary>
        private static int OverwriteNumber = 1;

        /// <summary>
        /// プロダクトネーム
        /// </summary>
        private static string ProductName = string.Empty;

        /// <summary>
        /// セーブ処理呼び出し関数
        /// </summary>
        /// <param name="filename">セーブファイル名</param>
        public static void Save(string filename)
        {
            // ファイル名取得
            string renameFile = RenameSaveFileName("Save", filename);
            // int型変換
            int num = int.Parse(filename);
            // セーブ処理
            SaveCommon(renameFile, num);
        }


        /// <summary>
        /// セーブ処理部分
        /// </summary>
        /// <param name="renamefile">処理後のファイル名</param>
        /// <param name="num">セーブ番号（-1ならクイックセーブ）</param>
        private static void SaveCommon(string renamefile, int num = -1)
        {
            // バイト配列
            byte[] saveImg;

            // リサイズするサイズを決める
            int thumbnailWidth = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("sl_area_thumbnail").uigisareawidth;
            // Both sizes come from the sl_area_thumbnail UI area. Thumbnail and screenshot images
            // are resized to them; the autosave image is stored at its own size.
            int thumbnailHeight = SingletonMonoBehaviour<DataBaseHolder>.Instance.GetUigis("sl_area_thumbnail").uigisareaheight;
            Bitmap bmp = null;

            // サムネイルファイル名
            string fileName = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.ThumbFile.ThumbFile.ThumbFileName;
            // クラス生成

            DataEncrypt dataEncrypt = new DataEncrypt();

            // The image source is chosen in this order. A non-empty thumbnail name outside an
            // autosave uses that thumbnail, an autosave uses the fixed autosave image, and any
            // other case uses the last screenshot.
            if (fileName != string.Empty && !StatusManager.isAutoSave)
            {
                // ハードコーディングで作る
                string filePath = "/gis/thumbs/" + fileName + ".png";

                ResourceManager resourceManager = SingletonMonoBehaviour<ResourceManager>.Instance;

                // With packed sprites, CGThumbnail loads the thumbnail group into spriteDataDic
                // under /gis/thumbs/. The first sprite whose name contains fileName is taken, and
                // the group is then removed so the entry does not stay in the shared dictionary.
                if (resourceManager.CheckGisSpriteBinFile())
                {
                    LoadSprites loadUnitySprites = new LoadSprites();
                    loadUnitySprites.CGThumbnail(fileName);

                    SpriteData[] spriteCGDatas = resourceManager.spriteDataDic["/gis/thumbs/"];
                    SpriteData spriteData = spriteCGDatas.ToList().Find(x => x.fileName.Contains(fileName));
                    resourceManager.spriteDataDic.Remove("/gis/thumbs/");

                    dataEncrypt.PngImageResize(spriteData.fileData, bmp, out saveImg, thumbnailWidth, thumbnailHeight);
                }
                else
                {
                    // Without the packed sprite file, the PNG is read directly from streaming
                    // assets at /gis/thumbs/ plus the name plus .png.
                    BinaryReader br =
                   new BinaryReader(new FileStream(Application.streamingAssetsPath + filePath, FileMode.Open, FileAccess.Read));
                    byte[] bindata0 = br.ReadBytes((int)br.BaseStream.Length);

                    dataEncrypt.PngImageResize(bindata0, bmp, out saveImg, thumbnailWidth, thumbnailHeight);

                }
            }
            else if(StatusManager.isAutoSave)
            {
                // The fixed name replaces the thumbnail name, so the path becomes
                // /uigis/sys/file/autosave.png.
                fileName = "autosave";
                string filePath = "/uigis/sys/file/" + fileName + ".png";
                ResourceManager resourceManager = SingletonMonoBehaviour<ResourceManager>.Instance;

                // This is the same load, pick and remove sequence as the thumbnail branch, but it
                // uses the /uigis/sys/file/ group, and the bytes are kept without resizing.
                if (resourceManager.CheckUigisSpriteBinFile())
                {
                    LoadSprites loadUnitySprites = new LoadSprites();
                    loadUnitySprites.CGUigis(fileName);

                    SpriteData[] spriteCGDatas = resourceManager.spriteDataDic["/uigis/sys/file/"];
                    SpriteData spriteData = spriteCGDatas.ToList().Find(x => x.fileName.Contains(fileName));
                    resourceManager.spriteDataDic.Remove("/uigis/sys/file/");

                    saveImg = spriteData.fileData;
                }
                else
                {
                    BinaryReader br =
                   new BinaryReader(new FileStream(Application.streamingAssetsPath + filePath, FileMode.Open, FileAccess.Read));
                    byte[] bindata = br.ReadBytes((int)br.BaseStream.Length);

                    saveImg = bindata;
                }
                
            }
            else
            {
                // ここでスクリーンショットを撮る
                byte[] img = ScreenshotCapture.Instance.GetScreenShotData();

                // GetScreenShotData returns whatever the last ScreenshotCapture.Capture coroutine
                // stored. Capture clears the data first and fills it only after the end of a
                // frame, so a capture must have finished before a save reaches this line.
                dataEncrypt.PngImageResize(img, bmp, out saveImg, thumbnailWidth, thumbnailHeight);
            }

            // Only numbered saves register slot data. QuickSave and AutoSave call with the default
            // of -1 and skip this step.
            if (num != -1)
            {
                // The slot number is registered together with the save/load page currently shown.
                int serifuPageNum = StatusManager.isSaveLoadCurrentPageNum;

                // セーブ・ロード共通データに値を登録
                GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SaveLoad.RegisterSaveLoadValue(num, serifuPageNum, false);
            }

            // セーブ実行時書き込み日時取得
            DateTime lastDate = File.GetLastWriteTime(SaveDataPath + renamefile);

            // Packにするため保存受け渡し
            PackSaveData packSaveData = new PackSaveData(GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager, new SaveVariableData(), saveImg, lastDate, new SaveListManager());
            // lastDate was read before this Pack call rewrites the file, so it holds the previous
            // write time of the same slot file.
            dataEncrypt.Pack(renamefile, packSaveData);
        }

        /// <summary>
        /// クイックセーブ処理呼び出し関数
        /// </summary>
        public static void QuickSave()
        {
            string QFilename = string.Empty;

            // With fewer files than slots, the next number is the file count plus one. For
            // example, two files give QuickSave003.dat, which presumes the existing files fill
            // slots from 1 upward.
            try
            {
                // クイックセーブ数を数える
                string[] files = Directory.GetFiles(SaveDataPath, "QuickSave*.dat").OrderBy(x => x).ToArray();
                // The files were sorted by name just above. With three-digit slot numbers that is
                // slot order, which the newest-file search below depends on.
                DataBaseHolder dataBaseHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
                // uigismaxvalue of this entry is the number of quick save slots. Overwriting
                // starts only once the folder holds exactly that many files.
                UiDataSourse _UigisQSaveLoadValue = dataBaseHolder.GetUigis("sl_area_qsaveloadvalue");

                // 規定数ならファイル名を上書き
                if (files.Length == _UigisQSaveLoadValue.uigismaxvalue)
                {
                    // 上書き対象取得のための加工
                    DateTime oldest = new DateTime();
                    int count = 1;
                    int replaceValue = 0;

                    // Despite its name, oldest ends up holding the newest write time; replaceValue
                    // becomes the slot after the newest file, the files being sorted in
                    // slot order. Example: slots 1 to 3 with slot 2 newest give replaceValue 3.
                    foreach (var path in files)
                    {
                        // Only a strictly newer time replaces the kept one, so with equal times
                        // the earliest slot in name order wins.
                        DateTime lastDate = File.GetLastWriteTime(path);
                        // 保持している日時より新しければ更新
                        int compareResult = lastDate.CompareTo(oldest);
                        if(compareResult > 0)
                        {
                            oldest = lastDate;
                            replaceValue = count + 1;
                        }
                        count++;
                    }

                    // A counter in range that differs from the computed slot is moved onto it. For
                    // example, with three slots and slot 3 newest, replaceValue is 4,
                    // OverwriteNumber becomes 4, and the next check wraps it to 1.
                    if(OverwriteNumber <= _UigisQSaveLoadValue.uigismaxvalue && OverwriteNumber != replaceValue)
                    {
                        OverwriteNumber = replaceValue;
                    }

                    // This wrap happens whenever the newest file is the last slot.
                    if(OverwriteNumber > _UigisQSaveLoadValue.uigismaxvalue)
                    {
                        OverwriteNumber = 1;
                    }

                    QFilename = OverwriteNumber.ToString();

                    // The counter moves on after use, so it now names the slot after the one just
                    // written.
                    OverwriteNumber++;
                }
                else
                {
                    // 一時ファイルを追加
                    QFilename = (files.Length + 1).ToString();
                }
            }
            catch (DirectoryNotFoundException e)
            {
                // A missing save folder counts as having no quick saves, so the first one takes
                // slot 1.
                QFilename = "1";
            }

            // ファイル名取得
            string renameFile = RenameSaveFileName("QuickSave", QFilename);

            // セーブ処理
            SaveCommon(renameFile);
        }

        /// <summary>
        /// オートセーブ処理呼び出し関数
        /// </summary>
        public static void AutoSave()
        {

            // Setting isAutoSave makes SaveCommon use the fixed autosave image. The slot choice
            // below matches QuickSave and uses the same QuickSave files and the same
            // OverwriteNumber, so quick saves and auto saves rotate through one set of slots.
            StatusManager.isAutoSave = true;
            string QFilename = string.Empty;

            try
            {
                // クイックセーブ数を数える
                string[] files = Directory.GetFiles(SaveDataPath, "QuickSave*.dat").OrderBy(x => x).ToArray();
                DataBaseHolder dataBaseHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
                UiDataSourse _UigisQSaveLoadValue = dataBaseHolder.GetUigis("sl_area_qsaveloadvalue");

                // 規定数ならファイル名を上書き
                if (files.Length == _UigisQSaveLoadValue.uigismaxvalue)
                {
                    // 上書き対象取得のための加工
                    DateTime oldest = new DateTime();
                    int count = 1;
                    int replaceValue = 0;

                    foreach (var path in files)
                    {
                        DateTime lastDate = File.GetLastWriteTime(path);
                        // 保持している日時より新しければ更新
                        int compareResult = lastDate.CompareTo(oldest);
                        if (compareResult > 0)
                        {
                            oldest = lastDate;
                            replaceValue = count + 1;
                        }
                        count++;
                    }

                    if (OverwriteNumber <= _UigisQSaveLoadValue.uigismaxvalue && OverwriteNumber != replaceValue)
                    {
                        OverwriteNumber = replaceValue;
                    }

                    if (OverwriteNumber > _UigisQSaveLoadValue.uigismaxvalue)
                    {
                        OverwriteNumber = 1;
                    }

                    QFilename = OverwriteNumber.ToString();

                    OverwriteNumber++;
                }
                else
                {
                    // 一時ファイルを追加
                    QFilename = (files.Length + 1).ToString();
                }
            }
            catch (DirectoryNotFoundException e)
            {
                QFilename = "1";
            }

            // ファイル名取得
            string renameFile = RenameSaveFileName("QuickSave", QFilename);

            // セーブ処理
            SaveCommon(renameFile);

            // The flag is cleared only after SaveCommon returns, because SaveCommon reads it while
            // choosing the image.
            StatusManager.isAutoSave = false;
        }

        /// <summary>
        /// クイックセーブ時ファイル名取得処理
        /// </summary>
        /// <param name="filetype">姓（"Save"など）</param>
        /// <param name="filename">名（数字）</param>
        /// <returns>処理名</returns>
        public static string RenameSaveFileName(string filetype, string filename)
        {
            // 3桁対応
            string renamefile = filetype + filename.PadLeft(3, '0') + ".dat";
            // PadLeft only adds zeros up to three digits. For example, Save and 7 give
            // Save007.dat, while a number that already has four digits keeps all four.
            return renamefile;
        }

        /// <summary>
        /// ユーザセーブデータの保存処理
        /// </summary>
        public static void Save_UserSaveData(List<List<bool>> isDataLock)
        {
            // セーブロードコマンド
            SetSaveLoadValue setSaveLoadValue = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SaveLoad;
            // 鑑賞モード
            SetGalleryVisualReading setGalleryVisualReading = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryVisualReading;
            // イベント
            SetGalleryEventReading setGalleryEventReading = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryEventReading;
            // 音楽
            SetGalleryMusicReading setGalleryMusicReading = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryMusicReading;
            // シリアルデータページ番号取得
            int serifuPageNum = StatusManager.isSaveLoadCurrentPageNum;

            // Packs the config, the read lines, the save/load slot data, the three gallery records
            // and the current page into UserSaveData.dat, the same name as UserSaveDataFileName.
            // The same values are then passed to UserSaveData.SetParam.
            DataEncrypt dataEncrypt = new DataEncrypt();
            PackUserSaveData packUserSaveData = new PackUserSaveData(UserSaveData.UserConfig, UserSaveData.ReadingLines, setSaveLoadValue, setGalleryVisualReading, setGalleryEventReading, setGalleryMusicReading, serifuPageNum);
            dataEncrypt.Pack("UserSaveData.dat", packUserSaveData);
            UserSaveData.SetParam(UserSaveData.UserConfig, UserSaveData.ReadingLines, setSaveLoadValue, setGalleryVisualReading, setGalleryEventReading, setGalleryMusicReading, serifuPageNum);
        }

        /// <summary>
        /// Builds and writes the same data as the overload above, without taking a parameter.
        /// </summary>
        public static void Save_UserSaveData()
        {
            // セーブロードコマンド
            SetSaveLoadValue setSaveLoadValue = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SaveLoad;
            // 鑑賞モード
            SetGalleryVisualReading setGalleryVisualReading = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryVisualReading;
            // イベント
            SetGalleryEventReading setGalleryEventReading = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryEventReading;
            // 音楽
            SetGalleryMusicReading setGalleryMusicReading = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryMusicReading;
            // シリアルデータページ番号取得
            int serifuPageNum = StatusManager.isSaveLoadCurrentPageNum;

            DataEncrypt dataEncrypt = new DataEncrypt();
            PackUserSaveData packUserSaveData = new PackUserSaveData(UserSaveData.UserConfig, UserSaveData.ReadingLines, setSaveLoadValue, setGalleryVisualReading, setGalleryEventReading, setGalleryMusicReading, serifuPageNum);
            dataEncrypt.Pack("UserSaveData.dat", packUserSaveData);
            UserSaveData.SetParam(UserSaveData.UserConfig, UserSaveData.ReadingLines, setSaveLoadValue, setGalleryVisualReading, setGalleryEventReading, setGalleryMusicReading, serifuPageNum);
        }

        public static void Save_UserConfigData(UserConfigData userConfigData)
        {
            // セーブロードコマンド
            SetSaveLoadValue setSaveLoadValue = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.SaveLoad;
            // 鑑賞モード
            SetGalleryVisualReading setGalleryVisualReading = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryVisualReading;
            // イベント
            SetGalleryEventReading setGalleryEventReading = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryEventReading;
            // 音楽
            SetGalleryMusicReading setGalleryMusicReading = GameManager.Instance.WrapperManager.SetCommandWrapper.CommandManager.GalleryMusicReading;
            // シリアルデータページ番号取得
            int serifuPageNum = StatusManager.isSaveLoadCurrentPageNum;

            DataEncrypt dataEncrypt = new DataEncrypt();
            // The config object passed in is packed in place of UserSaveData.UserConfig. The other
            // values are gathered the same way as in Save_UserSaveData.
            PackUserSaveData packUserSaveData = new PackUserSaveData(userConfigData, UserSaveData.ReadingLines, setSaveLoadValue, setGalleryVisualReading, setGalleryEventReading, setGalleryMusicReading, serifuPageNum);
            dataEncrypt.Pack("UserSaveData.dat", packUserSaveData);
            UserSaveData.SetParam(UserSaveData.UserConfig, UserSaveData.ReadingLines, setSaveLoadValue, setGalleryVisualReading, setGalleryEventReading, setGalleryMusicReading, serifuPageNum);
        }
    }
}
