/*
 * Loads the game's sprites into the ResourceManager, either from packed archives ("uigis.bin" for
 * UI screens, "gis.bin" for game images) or, when the archive check returns false, straight from
 * loose PNG and XML files under StreamingAssets. Each public method picks the folder for one
 * screen or image kind. In the archive path, SetupSpriteData is called first and its entries are
 * then read from spriteDataDic under the folder key, split into XML text and image bytes, passed
 * to BinLoad with a priority, and removed from the dictionary. Priorities tag the loaded sprites
 * so the Remove methods can act on one group, thumbnails (10) or gallery CGs (20). Whole UI
 * folders are loaded across several frames by a coroutine, so those calls return before loading
 * ends.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using CaltaDex;

public class LoadSprites
{
    /// <summary>
    /// Priority tag for gallery CG images; RemoveCGGallery passes this value.
    /// </summary>
    private const int cgpriority = 20;
    /// <summary>
    /// Priority tag for thumbnails and save/load images; RemoveCGThumbnail passes this value.
    /// </summary>
    private const int thumbpriority = 10;
    /// <summary>
    /// Priority shared by stand bodies, faces, backgrounds and CG parts.
    /// </summary>
    private const int standcharapriority = 100;

    /// <summary>
    /// Folder paths relative to StreamingAssets; the same strings serve as spriteDataDic keys, so
    /// they must match exactly, leading and trailing slashes included.
    /// </summary>
    private string advPath = "/uigis/sys/adv/";
    private string logoPath = "/uigis/sys/logo/";
    private string titlePath = "/uigis/sys/title/";
    private string configPath = "/uigis/sys/config/";
    private string helpPath = "/uigis/sys/help/";
    private string extraPath = "/uigis/sys/extra/";
    private string saveloadPath = "/uigis/sys/file/";
    private string facePath = "/gis/face/";
    private string standPath = "/gis/stand/";
    private string thumbsPath = "/gis/thumbs/";
    private string commonPath = "/uigis/sys/common/";
    private string bgPath = "/gis/bg/";
    private string cgPath = "/gis/ev/";
    private string cgPartsPath = "/gis/cgparts/";

    public LoadSprites()
    {
    }

    /// <summary>
    /// Reads every archive entry of one UI folder, skipping names that contain removeFileName, and
    /// hands the rest to BinLoad in one call at the end. It spends at most about 10 ms per frame:
    /// once Time.realtimeSinceStartup passes the deadline it yields one frame and sets a new
    /// deadline 0.01 s later. For example, 300 entries that take 0.1 ms each are spread over about
    /// three frames.
    /// </summary>
    private IEnumerator Coroutine(string path, string removeFileName)
    {
        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;

        // An empty third argument is passed here, while the gis loaders pass a file name or path
        // there.
        mgr.SetupSpriteData("uigis.bin", path, string.Empty);

        Dictionary<string, byte[]> fileNameDataList = new Dictionary<string, byte[]>();
        Dictionary<string, string> xmlFileNameDataList = new Dictionary<string, string>();

        // 画像を取得するたびに、フレーム跨ぎ処理を行う為のリストを作成
        SpriteData[] spriteData = mgr.spriteDataDic[path];

        // フレーム跨ぎ処理をどの程度の負荷で行うか調整
        float goNextFrameTime = Time.realtimeSinceStartup + 0.01f;

        // The deadline is checked before each entry, so the first entry is always processed in the
        // frame that started the coroutine.
        foreach (SpriteData data in spriteData)
        {
            // 指定時間を超えていれば次のフレームに移動
            if (Time.realtimeSinceStartup >= goNextFrameTime)
            {
                yield return null;
                // フレーム跨ぎ処理をどの程度の負荷で行うか調整。0にするとスムーズにアニメーションしない。
                goNextFrameTime = Time.realtimeSinceStartup + 0.01f;
            }

            // 除外ワードが入っていたら処理をスキップ
            if (removeFileName != string.Empty && data.fileName.Contains(removeFileName))
            {
                continue;
            }

            // Any name that contains "xml" anywhere goes to the XML list as UTF-8 text; all other
            // entries stay raw bytes.
            if (data.fileName.Contains("xml") == true)
            {
                // xmlファイルの処理
                string xmlData = Encoding.UTF8.GetString(data.fileData);
                // Dictionary.Add throws on a repeated file name, which would end the coroutine
                // before BinLoad runs.
                xmlFileNameDataList.Add(data.fileName, xmlData);
            }
            else
            {
                fileNameDataList.Add(data.fileName, data.fileData);
            }
        }

        // Archive UI sprites are loaded with priority -1, whereas the loose-file branches use 0 or
        // the Load default.
        mgr.BinLoad(fileNameDataList, xmlFileNameDataList, -1);
        // Drops this folder's entries once they have been handed over; the next call for the same
        // folder runs SetupSpriteData again.
        mgr.spriteDataDic.Remove(path);
    }

    /// <summary>
    /// LoadSprites is not a MonoBehaviour, so the coroutine is started through CoroutineHandler;
    /// this call returns before any sprite is loaded.
    /// </summary>
    private void GetUigisSprite(string path, string removeFileName = "")
    {
        CoroutineHandler.StartStaticCoroutine(Coroutine(path, removeFileName));
    }

    /// <summary>
    /// Loads a single archive entry with the given priority. spriteData must not be null, because
    /// its fileName is read first.
    /// </summary>
    private void GetGisSprite(SpriteData spriteData, int priority)
    {
        Dictionary<string, byte[]> fileNameDataList = new Dictionary<string, byte[]>();
        Dictionary<string, string> xmlFileNameDataList = new Dictionary<string, string>();

        if (spriteData.fileName.Contains("xml") == true)
        {
            // xmlファイルの処理
            string xmlData = UTF8Encoding.UTF8.GetString(spriteData.fileData);
            xmlFileNameDataList.Add(spriteData.fileName, xmlData);
        }
        else
        {
            // Image names are prefixed with the StreamingAssets path, the same full-path form that
            // the loose branches pass to Load; XML names stay as they are.
            fileNameDataList.Add(Application.streamingAssetsPath + spriteData.fileName, spriteData.fileData);
        }

        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;
        mgr.BinLoad(fileNameDataList, xmlFileNameDataList, priority);
    }

    public void BootSceneSprites()
    {
        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;

        if (mgr.CheckUigisSpriteBinFile() == true)
        {
            GetUigisSprite(logoPath);
        }
        else
        {
            // The loose branch takes only files directly in the folder, and Load is called without
            // a priority argument.
            string[] filePaths = Directory.GetFiles(Application.streamingAssetsPath + logoPath, "*.png", SearchOption.TopDirectoryOnly);
            string[] xmlPaths = Directory.GetFiles(Application.streamingAssetsPath + logoPath, "*.xml", SearchOption.TopDirectoryOnly);
            mgr.Load(filePaths, xmlPaths);
        }
    }

    public void TitleSceneSprites()
    {
        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;

        if (mgr.CheckUigisSpriteBinFile() == true)
        {
            GetUigisSprite(titlePath);
        }
        else
        {
            // Unlike the other UI folders, the title folder is searched with AllDirectories, so
            // PNG and XML files in subfolders load too.
            string[] filePaths = Directory.GetFiles(Application.streamingAssetsPath + titlePath, "*.png", SearchOption.AllDirectories);
            string[] xmlPaths = Directory.GetFiles(Application.streamingAssetsPath + titlePath, "*.xml", SearchOption.AllDirectories);
            mgr.Load(filePaths, xmlPaths);
        }
    }

    public void ConfigSceneSprites()
    {
        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;

        if (mgr.CheckUigisSpriteBinFile() == true)
        {
            GetUigisSprite(configPath);
        }
        else
        {
            string[] filePaths = Directory.GetFiles(Application.streamingAssetsPath + configPath, "*.png", SearchOption.TopDirectoryOnly);
            string[] xmlPaths = Directory.GetFiles(Application.streamingAssetsPath + configPath, "*.xml", SearchOption.TopDirectoryOnly);
            // Loose UI files from here on are loaded with priority 0.
            mgr.Load(filePaths, xmlPaths, 0);
        }
    }

    public void GallerySceneSprites()
    {
        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;

        if (mgr.CheckUigisSpriteBinFile() == true)
        {
            GetUigisSprite(extraPath);
            // The gallery also needs the CG-set images from the adventure folder.
            GetUigisSprite(advPath + "setcg/");
        }
        else
        {
            string[] filePaths = Directory.GetFiles(Application.streamingAssetsPath + extraPath, "*.png", SearchOption.TopDirectoryOnly);
            string[] xmlPaths = Directory.GetFiles(Application.streamingAssetsPath + extraPath, "*.xml", SearchOption.TopDirectoryOnly);
            mgr.Load(filePaths, xmlPaths, 0);

            filePaths = Directory.GetFiles(Application.streamingAssetsPath + advPath + "setcg/", "*.png", SearchOption.TopDirectoryOnly);
            xmlPaths = Directory.GetFiles(Application.streamingAssetsPath + advPath + "setcg/", "*.xml", SearchOption.TopDirectoryOnly);
            mgr.Load(filePaths, xmlPaths, 0);
        }
    }

    public void SaveLoadSceneSprites()
    {
        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;

        if (mgr.CheckUigisSpriteBinFile() == true)
        {
            GetUigisSprite(saveloadPath);
        }
        else
        {
            string[] filePaths = Directory.GetFiles(Application.streamingAssetsPath + saveloadPath, "*.png", SearchOption.TopDirectoryOnly);
            string[] xmlPaths = Directory.GetFiles(Application.streamingAssetsPath + saveloadPath, "*.xml", SearchOption.TopDirectoryOnly);
            mgr.Load(filePaths, xmlPaths, 0);
        }
    }

    public void PopupMenuSprites()
    {
        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;

        if (mgr.CheckUigisSpriteBinFile() == true)
        {
            GetUigisSprite(advPath + "popupmenu/");
        }
        else
        {
            string[] filePaths = Directory.GetFiles(Application.streamingAssetsPath + advPath + "popupmenu/", "*.png", SearchOption.TopDirectoryOnly);
            string[] xmlPaths = Directory.GetFiles(Application.streamingAssetsPath + advPath + "popupmenu/", "*.xml", SearchOption.TopDirectoryOnly);
            mgr.Load(filePaths, xmlPaths, 0);
        }
    }

    /// <summary>
    /// Loads five adventure UI groups: the setcg, menu, popupmenu and select subfolders plus the
    /// adventure folder itself. In the loose branch the root folder is read top-directory only, so
    /// it does not load the subfolders again.
    /// </summary>
    public void AdventureSceneSprites()
    {
        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;

        if (mgr.CheckUigisSpriteBinFile() == true)
        {
            GetUigisSprite(advPath + "setcg/");
            GetUigisSprite(advPath + "menu/");
            GetUigisSprite(advPath + "popupmenu/");
            GetUigisSprite(advPath + "select/");
            GetUigisSprite(advPath + "");
        }
        else
        {
            string[] filePaths = Directory.GetFiles(Application.streamingAssetsPath + advPath + "menu/", "*.png", SearchOption.TopDirectoryOnly);
            string[] xmlPaths = Directory.GetFiles(Application.streamingAssetsPath + advPath + "menu/", "*.xml", SearchOption.TopDirectoryOnly);
            mgr.Load(filePaths, xmlPaths, 0);

            filePaths = Directory.GetFiles(Application.streamingAssetsPath + advPath + "popupmenu/", "*.png", SearchOption.TopDirectoryOnly);
            xmlPaths = Directory.GetFiles(Application.streamingAssetsPath + advPath + "popupmenu/", "*.xml", SearchOption.TopDirectoryOnly);
            mgr.Load(filePaths, xmlPaths, 0);

            filePaths = Directory.GetFiles(Application.streamingAssetsPath + advPath + "setcg/", "*.png", SearchOption.TopDirectoryOnly);
            xmlPaths = Directory.GetFiles(Application.streamingAssetsPath + advPath + "setcg/", "*.xml", SearchOption.TopDirectoryOnly);
            mgr.Load(filePaths, xmlPaths, 0);

            filePaths = Directory.GetFiles(Application.streamingAssetsPath + advPath + "select/", "*.png", SearchOption.TopDirectoryOnly);
            xmlPaths = Directory.GetFiles(Application.streamingAssetsPath + advPath + "select/", "*.xml", SearchOption.TopDirectoryOnly);
            mgr.Load(filePaths, xmlPaths, 0);

            filePaths = Directory.GetFiles(Application.streamingAssetsPath + advPath, "*.png", SearchOption.TopDirectoryOnly);
            xmlPaths = Directory.GetFiles(Application.streamingAssetsPath + advPath, "*.xml", SearchOption.TopDirectoryOnly);
            mgr.Load(filePaths, xmlPaths, 0);
        }
    }

    public void HelpSceneSprites()
    {
        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;

        if (mgr.CheckUigisSpriteBinFile() == true)
        {
            // Passing helpPath + "help" as the exclusion skips every entry whose name contains
            // "/uigis/sys/help/help", keeping only the other images.
            GetUigisSprite(helpPath, helpPath + "help");
        }
        else
        {
            // Only PNGs are listed here, and they load one at a time. Files whose full path starts
            // with the help-prefixed name are skipped, so the loose branch uses a prefix rule
            // where the archive uses a substring rule.
            string[] filePaths = Directory.GetFiles(Application.streamingAssetsPath + helpPath, "*.png", SearchOption.TopDirectoryOnly);

            for (int i = 0; i < filePaths.Length; i++)
            {
                if (filePaths[i].StartsWith(Application.streamingAssetsPath + helpPath + "help") == true)
                {
                    continue;
                }

                mgr.Load(filePaths[i], 0);
            }
        }
    }

    public void BacklogSceneSprites()
    {
        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;

        if (mgr.CheckUigisSpriteBinFile() == true)
        {
            GetUigisSprite(advPath + "backlog/");
        }
        else
        {
            string[] filePaths = Directory.GetFiles(Application.streamingAssetsPath + advPath + "backlog/", "*.png", SearchOption.TopDirectoryOnly);
            string[] xmlPaths = Directory.GetFiles(Application.streamingAssetsPath + advPath + "backlog/", "*.xml", SearchOption.TopDirectoryOnly);
            mgr.Load(filePaths, xmlPaths, 0);
        }
    }

    public void NoticeIconSprite()
    {
        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;

        if (mgr.CheckUigisSpriteBinFile() == true)
        {
        }
        else
        {
            // Loose files come from the backlog subfolder of the common UI folder.
            string[] filePaths = Directory.GetFiles(Application.streamingAssetsPath + commonPath + "backlog/", "*.png", SearchOption.TopDirectoryOnly);
            string[] xmlPaths = Directory.GetFiles(Application.streamingAssetsPath + commonPath + "backlog/", "*.xml", SearchOption.TopDirectoryOnly);
            mgr.Load(filePaths, xmlPaths, 0);
        }
    }

    /// <summary>
    /// Loads the thumbnails of every CG-mode row whose chara_value equals characterValue. The names
    /// are deduplicated in first-seen order, so rows with thumbnails A, A, B give [A, B].
    /// </summary>
    public void CGThumbnail(int characterValue)
    {
        var cgModes = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.cgModeTable.ToList();
        var modes = cgModes.FindAll(x => x.Value.chara_value == characterValue);

        List<string> cgNameList = new List<string>();

        foreach (var item in modes)
        {
            if (cgNameList.Contains(item.Value.thumbnail_image) == false)
            {
                cgNameList.Add(item.Value.thumbnail_image);
            }
        }

        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;

        if (mgr.CheckGisSpriteBinFile() == true)
        {
            foreach (string fileName in cgNameList)
            {
                string folderPath = thumbsPath + fileName + ".png";
                // Each name sets up the thumbs key again, using the path "/gis/thumbs/<name>.png".
                mgr.SetupSpriteData("gis.bin", thumbsPath, folderPath);

                if (mgr.spriteDataDic[thumbsPath] == null)
                {
                    // A null entry ends the whole method, so later names in the list are not
                    // loaded.
                    return;
                }

                SpriteData[] data = mgr.spriteDataDic[thumbsPath];

                // folderPathに合致する複数のファイルから、fileNameに合致するファイルを1つ取り出す
                SpriteData findData = data.ToList().Find(x => x.fileName.Contains(fileName));

                if (findData != null)
                {
                    GetGisSprite(findData, LoadSprites.thumbpriority);
                }
            }

            // The thumbs key is dropped once, after all names.
            mgr.spriteDataDic.Remove(thumbsPath);
        }
        else
        {
            // フルパスにする
            for (int i = 0; i < cgNameList.Count; i++)
            {
                // For example, "cg01" becomes "<StreamingAssets>/gis/thumbs/cg01.png"; an empty
                // XML array goes with them.
                cgNameList[i] = Application.streamingAssetsPath + thumbsPath + cgNameList[i] + ".png";
            }

            mgr.Load(cgNameList.ToArray(), new string[0], LoadSprites.thumbpriority);
        }
    }

    /// <summary>
    /// Same flow as CGThumbnail(int), but it reads the rp-mode table; the literal "/gis/thumbs/" is
    /// the same string as thumbsPath.
    /// </summary>
    public void EventThumbnail(int characterValue)
    {
        var eventModes = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.rpModeTable.ToList();
        var modes = eventModes.FindAll(x => x.Value.chara_value == characterValue);

        List<string> cgNameList = new List<string>();

        foreach (var item in modes)
        {
            if (cgNameList.Contains(item.Value.thumbnail_image) == false)
            {
                cgNameList.Add(item.Value.thumbnail_image);
            }
        }

        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;

        if (mgr.CheckGisSpriteBinFile() == true)
        {
            foreach (string fileName in cgNameList)
            {
                string folderPath = "/gis/thumbs/" + fileName + ".png";
                mgr.SetupSpriteData("gis.bin", "/gis/thumbs/", folderPath);

                if (mgr.spriteDataDic["/gis/thumbs/"] == null)
                {
                    return;
                }

                SpriteData[] data = mgr.spriteDataDic["/gis/thumbs/"];

                // folderPathに合致する複数のファイルから、fileNameに合致するファイルを1つ取り出す
                SpriteData findData = data.ToList().Find(x => x.fileName.Contains(fileName));

                if (findData != null)
                {
                    GetGisSprite(findData, thumbpriority);
                }
            }

            mgr.spriteDataDic.Remove("/gis/thumbs/");
        }
        else
        {
            // フルパスにする
            for (int i = 0; i < cgNameList.Count; i++)
            {
                cgNameList[i] = Application.streamingAssetsPath + thumbsPath + cgNameList[i] + ".png";
            }

            mgr.Load(cgNameList.ToArray(), new string[0], thumbpriority);
        }
    }

    /// <summary>
    /// Loads one CG thumbnail by name with priority 10. The archive branch looks up the name
    /// without ".png", and the loose branch appends it.
    /// </summary>
    public void CGThumbnail(string fileName)
    {
        var cgModes = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.LoadCgMode.ToList();
        CgMode mode = cgModes.Find(x => x.image_name == fileName);


        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;

        if (mgr.CheckGisSpriteBinFile() == true)
        {
            // SetupSpriteData runs only when no thumbs entry exists; an entry left by an earlier
            // call is reused, and this method does not remove it.
            if (mgr.spriteDataDic.ContainsKey(thumbsPath) == false)
            {
                mgr.SetupSpriteData("gis.bin", thumbsPath, thumbsPath + fileName);
            }

            SpriteData[] data = mgr.spriteDataDic[thumbsPath];

            //folderPathに合致する複数のファイルから、fileNameに合致するファイルを1つ取り出す
            SpriteData findData = data.ToList().Find(x => x.fileName.Contains(fileName));


            GetGisSprite(findData, thumbpriority);
        }
        else
        {
            mgr.Load(Application.streamingAssetsPath + "/gis/thumbs/" + fileName + ".png", thumbpriority);
        }
    }

    /// <summary>
    /// Loads one image from the save/load UI folder with thumbnail priority, so RemoveCGThumbnail
    /// also removes it. The branch is chosen by the gis archive check, but entries come from
    /// "uigis.bin".
    /// </summary>
    public void CGUigis(string fileName)
    {
        var cgModes = SingletonMonoBehaviour<DataBaseHolder>.Instance.LoadDataBase.LoadCgMode.ToList();

        CgMode mode = cgModes.Find(x => x.image_name == fileName);

        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;

        if (mgr.CheckGisSpriteBinFile() == true)
        {
            // As in CGThumbnail(string), an existing save/load entry is reused and kept after the
            // call.
            if (mgr.spriteDataDic.ContainsKey(saveloadPath) == false)
            {
                mgr.SetupSpriteData("uigis.bin", saveloadPath, saveloadPath + fileName);
            }

            SpriteData[] data = mgr.spriteDataDic[saveloadPath];

            //folderPathに合致する複数のファイルから、fileNameに合致するファイルを1つ取り出す
            SpriteData findData = data.ToList().Find(x => x.fileName.Contains(fileName));


            GetGisSprite(findData, thumbpriority);
        }
        else
        {
            mgr.Load(Application.streamingAssetsPath + saveloadPath + fileName + ".png", thumbpriority);
        }
    }

    public void RemoveCGThumbnail()
    {
        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;

        // Returns without action when no ResourceManager instance exists.
        if (mgr == null)
        {
            return;
        }
        mgr.SpriteRemoveSetPriority(thumbpriority);
    }

    /// <summary>
    /// Returns false only in the loose branch, when the matched file count differs from the name
    /// count (a name without its .png file); nothing is then loaded.
    /// </summary>
    public bool CGGallery(string[] fileNames)
    {
        List<string> fileNameList = new List<string>();
        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;

        if (mgr.CheckGisSpriteBinFile() == true)
        {
            foreach (string fileName in fileNames)
            {
                // Each name runs SetupSpriteData again under the CG key, with the bare name as
                // filter; the archive branch always returns true.
                mgr.SetupSpriteData("gis.bin", cgPath, fileName);
                SpriteData[] data = mgr.spriteDataDic[cgPath];

                //folderPathに合致する複数のファイルから、fileNameに合致するファイルを1つ取り出す
                SpriteData findData = data.ToList().Find(x => x.fileName.Contains(fileName));

                GetGisSprite(findData, cgpriority);
            }

            mgr.spriteDataDic.Remove(cgPath);
        }
        else
        {
            string pattern = "";

            foreach (string name in fileNames)
            {
                string path = Application.streamingAssetsPath + cgPath;
                pattern = name + ".png";

                // Searches all subfolders for "<name>.png". A name found in two subfolders adds
                // two paths.
                string[] paths = Directory.GetFiles(path, pattern, SearchOption.AllDirectories);

                foreach (string file in paths)
                {
                    fileNameList.Add(file);
                }
            }

            // For example, ["ev01","ev02"] with only ev01.png present gives 1 against 2 and
            // returns false; a duplicate across subfolders also breaks the equality.
            if (fileNameList.Count != fileNames.Length)
            {
                return false;
            }

            mgr.Load(fileNameList.ToArray(), new string[0], cgpriority);
        }

        return true;
    }

    public void RemoveCGGallery()
    {
        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;

        // Unlike RemoveCGThumbnail, this has no null check on the manager.
        mgr.SpriteRemoveSetPriority(cgpriority);
    }

    /// <summary>
    /// Loads one stand body image with priority 100. directory may be a full path:
    /// "&lt;StreamingAssets&gt;/gis/stand/ch01" with "body" gives "/gis/stand/ch01/body", and that
    /// whole relative path must appear in the entry name.
    /// </summary>
    public void StandCharaBody(string directory, string fileName)
    {
        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;

        if (mgr.CheckGisSpriteBinFile() == true)
        {
            string folderPath = directory.Replace(Application.streamingAssetsPath, string.Empty) + "/" + fileName;
            mgr.SetupSpriteData("gis.bin", standPath, folderPath);
            SpriteData[] data = mgr.spriteDataDic[standPath];

            //folderPathに合致する複数のファイルから、fileNameに合致するファイルを1つ取り出す
            SpriteData findData = data.ToList().Find(x => x.fileName.Contains(folderPath));

            GetGisSprite(findData, LoadSprites.standcharapriority);

            mgr.spriteDataDic.Remove(standPath);
        }
        else
        {
            // The loose branch looks only directly in directory for an exact "<fileName>.png";
            // with no match it returns silently, otherwise it loads the first result.
            string[] filePath = Directory.GetFiles(directory + "/", fileName + ".png");

            if (filePath.Length <= 0)
            {
                return;
            }
            mgr.Load(filePath[0], standcharapriority);
        }
    }

    /// <summary>
    /// Loads one face image with priority 100, where directory is a relative folder name wrapped in
    /// slashes, e.g. "ch01" becomes "/ch01/".
    /// </summary>
    public void StandCharFace(string directory, string fileName)
    {
        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;

        if (mgr.CheckGisSpriteBinFile() == true)
        {
            string folderPath = "/" + directory + "/";
            string folderFilePath = folderPath + fileName;
            mgr.SetupSpriteData("gis.bin", facePath, folderFilePath);

            if (mgr.spriteDataDic.ContainsKey(facePath))
            {
                SpriteData[] dataList = mgr.spriteDataDic[facePath];

                //folderPathに合致する複数のファイルからの抽出
                List<SpriteData> directoryList = dataList.ToList().FindAll(x => x.fileName.Contains(folderPath));

                //fileNameに合致するファイルを1つ取り出す
                SpriteData data = directoryList.Find(x => x.fileName.Contains(fileName));

                GetGisSprite(data, LoadSprites.standcharapriority);
            }

            // The face key is removed even when SetupSpriteData left no entry for it.
            mgr.spriteDataDic.Remove(facePath);
        }
        else
        {
            // The loose branch searches all of StreamingAssets for names that start with fileName,
            // loads the first match and returns silently if none is found.
            string[] filePath = Directory.GetFiles(Application.streamingAssetsPath, directory + "/" + fileName + "*.png", SearchOption.AllDirectories);

            if (filePath.Length <= 0)
            {
                return;
            }
            mgr.Load(filePath[0], standcharapriority);
        }
    }

    /// <summary>
    /// Loads a background with priority 100. If directoryPath contains "/gis/bg/" the bg archive
    /// entries are used; any other path falls back to the CG folder.
    /// </summary>
    public void BackGround(string directoryPath, string fileName)
    {
        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;
        if (mgr.CheckGisSpriteBinFile() == true)
        {
            if (directoryPath.Contains(bgPath))
            {
                mgr.SetupSpriteData("gis.bin", bgPath, fileName);
                if (mgr.spriteDataDic.ContainsKey(bgPath))
                {
                    SpriteData[] dataList = mgr.spriteDataDic[bgPath];

                    //fileNameに合致するファイルを1つ取り出す
                    SpriteData data = dataList.ToList().Find(x => x.fileName.Contains(fileName));

                    GetGisSprite(data, LoadSprites.standcharapriority);
                    mgr.spriteDataDic.Remove(bgPath);
                }
            }
            else
            {
                //ボタンにも使用しているCGの格納先パスに対応
                mgr.SetupSpriteData("gis.bin", cgPath, fileName);
                SpriteData[] dataList = mgr.spriteDataDic[cgPath];

                //fileNameに合致するファイルを1つ取り出す
                SpriteData data = dataList.ToList().Find(x => x.fileName.Contains(fileName));
                GetGisSprite(data, LoadSprites.standcharapriority);
                mgr.spriteDataDic.Remove(cgPath);
            }
        }
        else
        {
            // The loose branch searches directoryPath and its subfolders for names starting with
            // fileName and loads the first result.
            string[] filePath = Directory.GetFiles(Application.streamingAssetsPath + directoryPath, fileName + "*.png", SearchOption.AllDirectories);
            mgr.Load(filePath[0], LoadSprites.standcharapriority);
        }
    }

    /// <summary>
    /// Loads one CG-part image with priority 100. Archive entries are matched by substring, loose
    /// files by prefix and searched recursively; the first match wins in both cases.
    /// </summary>
    public void CgPartsImage(string fileName)
    {
        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;

        if (mgr.CheckGisSpriteBinFile() == true)
        {
            mgr.SetupSpriteData("gis.bin", cgPartsPath, fileName);

            if (mgr.spriteDataDic.ContainsKey(cgPartsPath))
            {
                SpriteData[] dataList = mgr.spriteDataDic[cgPartsPath];

                SpriteData data = dataList.ToList().Find(x => x.fileName.Contains(fileName));
                GetGisSprite(data, LoadSprites.standcharapriority);
                mgr.spriteDataDic.Remove(cgPartsPath);
            }
        }
        else
        {
            string[] filePath = Directory.GetFiles(Application.streamingAssetsPath + cgPartsPath, fileName + "*.png", SearchOption.AllDirectories);
            mgr.Load(filePath[0], LoadSprites.standcharapriority);
        }
    }

    public void DialogSprites()
    {
        ResourceManager mgr = SingletonMonoBehaviour<ResourceManager>.Instance;

        if (mgr.CheckUigisSpriteBinFile() == true)
        {
            // Dialogs use the common UI folder, top-directory only in the loose branch.
            GetUigisSprite(commonPath);
        }
        else
        {
            string[] filePaths = Directory.GetFiles(Application.streamingAssetsPath + commonPath, "*.png", SearchOption.TopDirectoryOnly);
            string[] xmlPaths = Directory.GetFiles(Application.streamingAssetsPath + commonPath, "*.xml", SearchOption.TopDirectoryOnly);
            mgr.Load(filePaths, xmlPaths, 0);
        }
    }
}
