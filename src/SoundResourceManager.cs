/*
 * Loads AudioClips into a dictionary keyed by sound name or by a caller-given key. When sound.bin
 * or voice.bin exists in streaming assets, the pack entry is found in the index lists and read
 * through DataEncrypt. It is written as an .ogg into the temporary cache, loaded through WWW, and
 * the file deleted afterwards unless it is bgm, whose path is kept for reuse. Without a pack, the
 * .ogg is located under streaming assets and loaded directly. SetupPackInfoData must run first so
 * the index lists are filled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Text;
using CaltaDex.UI;

public class SoundResourceManager : MonoBehaviour
{
    /// <summary>
    /// Created on first access through audioClipTable, so after DestroyAllAudioClip sets it to null
    /// the next access starts a fresh empty table.
    /// </summary>
    private Dictionary<string, AudioClip> clipTable;
    /// <summary>
    /// Filled from the .idx files by SetupPackInfoData; entries are matched by substring of
    /// fileName.
    /// </summary>
    public List<PackInfo> soundPackInfoList = new List<PackInfo>();
    public List<PackInfo> voicePackInfoList = new List<PackInfo>();
    /// <summary>
    /// Temporary-cache paths of extracted bgm files. Recorded files are not extracted again, and
    /// AllDeleteOggFile removes them.
    /// </summary>
    public List<string> bgmDataInfoList = new List<string>();

    private Dictionary<string, AudioClip> audioClipTable
    {
        get
        {
            if (clipTable == null)
            {
                clipTable = new Dictionary<string, AudioClip>();
            }
            return clipTable;
        }
        set { clipTable = value; }
    }

    /// <summary>
    /// A missing .idx file leaves its list unchanged. The method ends by deleting leftover
    /// extracted ogg files.
    /// </summary>
    public void SetupPackInfoData()
    {
        string soundPackPath = Application.streamingAssetsPath + "/sound.idx";
        string voicePackPath = Application.streamingAssetsPath + "/voice.idx";

        DataEncrypt dataEncrypt = new DataEncrypt();
        if (File.Exists(soundPackPath))
        {
            dataEncrypt.DecryptPackInfo(soundPackPath, out soundPackInfoList);
        }

        if (File.Exists(voicePackPath))
        {
            dataEncrypt.DecryptPackInfo(voicePackPath, out voicePackInfoList);
        }

        AllDeleteOggFile();
    }

    public void Load(string[] oggFiles)
    {
        foreach (string fineName in oggFiles)
        {
            string soundName = Path.GetFileNameWithoutExtension(fineName);
            LoadAudioClip(fineName);
        }
    }

    /// <summary>
    /// 引数された音源リソース名からフルパスを割り出し、返す。
    /// </summary>
    /// <param name="soundName">音源リソース名</param>
    /// <param name="oggFiles">音源リソースパス群</param>
    /// <returns></returns>
    public string GetSoundFullPath(string soundName, string[] oggFiles)
    {
        for (int i = 0; i < oggFiles.Length; ++i)
        {
            string fileName = Path.GetFileNameWithoutExtension(oggFiles[i]);
            if (soundName != fileName)
            {
                continue;
            }

            return oggFiles[i];
        }
        return null;
    }

    /// <summary>
    /// Builds a key from the parent folder and file name, for example ".../se/click.ogg" gives
    /// "se/click". ReadToEnd drains the stream, so the loop body runs at most once. Any exception
    /// sets the key to "Error".
    /// </summary>
    public void LoadAudioClip(string oggFile)
    {
        string keyName = string.Empty;
        FileInfo info = new FileInfo(oggFile);

        try
        {
            using (var fs = new StreamReader(info.OpenRead(), Encoding.UTF8))
            {
                while (fs.Peek() > -1)
                {
                    keyName = fs.ReadToEnd();
                    string soundName = System.IO.Path.GetFileNameWithoutExtension(oggFile);
                    string directory = System.IO.Path.GetFileName(System.IO.Path.GetDirectoryName(oggFile));
                    keyName = directory + "/" + soundName;

                    if (audioClipTable.ContainsKey(keyName))
                    {
                        continue;
                    }
                }
            }
        }
        catch (Exception)
        {
            keyName = "Error";
        }
    }

    /// <summary>
    /// binFileName must begin with a slash, for example "/sound.bin", because it is appended
    /// directly to streamingAssetsPath.
    /// </summary>
    private bool CheckSoundBinFile(string binFileName)
    {
        string soundBinFilePath = Application.streamingAssetsPath + binFileName;
        return File.Exists(soundBinFilePath);
    }

    /// <summary>
    /// Once any bgm path is recorded, only the recorded paths are deleted. With none recorded,
    /// every .ogg under the temporary cache, subfolders included, is deleted. The list itself is
    /// never cleared here.
    /// </summary>
    public void AllDeleteOggFile()
    {
        if (bgmDataInfoList.Count != 0)
        {
            foreach (string item in bgmDataInfoList)
            {
                if (File.Exists(item))
                {
                    File.Delete(item);
                }
            }
        }
        else
        {
            string[] directoryFile = Directory.GetFiles(Application.temporaryCachePath, "*.ogg", SearchOption.AllDirectories);
            foreach (var item in directoryFile)
            {
                if (File.Exists(item))
                {
                    File.Delete(item);
                }
            }
        }
    }

    /// <summary>
    /// Runs to completion before returning, spinning until WWW finishes. Returns false only when
    /// the pack file exists but no index entry's fileName contains fileName.
    /// </summary>
    public bool LoadAudioClipCorutine(string fileName, string rootPath, string filePath, string keyName = "")
    {
        PackInfo loadPackInfo = null;
        string bnkFileName = "/sound.bin";
        string soundBinFilePath = Application.streamingAssetsPath + "/sound.bin";

        // Any rootPath containing "voice" uses voice.bin and the voice index; everything else uses
        // sound.bin.
        if (rootPath.Contains("voice"))
        {
            bnkFileName = "/voice.bin";
            soundBinFilePath = Application.streamingAssetsPath + "/voice.bin";

            loadPackInfo = voicePackInfoList.Find(x => x.fileName.Contains(fileName));
        }
        else
        {
            loadPackInfo = soundPackInfoList.Find(x => x.fileName.Contains(fileName));
        }

        string oggFileName = string.Empty;
        bool isBinNow = true;
        if (CheckSoundBinFile(bnkFileName))
        {
            if (loadPackInfo == null)
            {
                return false;
            }

            // Keeps only the last path segment of the entry name and places it in the temporary
            // cache. For example, "bgm/title.ogg" becomes temporaryCachePath + "/title.ogg".
            oggFileName = loadPackInfo.fileName;
            string slash = "/";
            string[] array = oggFileName.Split(slash[0]);
            oggFileName = array[array.Length - 1];
            oggFileName = Application.temporaryCachePath + "/" + oggFileName;


            // An already recorded path skips extraction, and for bgm it also clears isBinNow so
            // the file stays cached.
            string isSearch = bgmDataInfoList.Find(x => x == oggFileName);
            if (isSearch != null)
            {
                if (rootPath.Contains("bgm"))
                {
                    isBinNow = false;
                }
            }
            else
            {
                // A first-time bgm extraction records the path and keeps the file for later loads.
                if (rootPath.Contains("bgm"))
                {
                    bgmDataInfoList.Add(oggFileName);
                    isBinNow = false;
                }

                byte[] dstByteData = null;
                string oggFile = fileName + ".ogg";
                DataEncrypt dataEncrypt = new DataEncrypt();

                // Reads the entry at loadPackInfo.index with loadPackInfo.size into dstByteData.
                dataEncrypt.DecryptBinFile(soundBinFilePath, loadPackInfo.index, loadPackInfo.size, out dstByteData);

                // FileMode.Create overwrites any existing file with the same name.
                FileStream fileStream = new FileStream(oggFileName, FileMode.Create, FileAccess.Write);
                BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                binaryWriter.Write(dstByteData);

                binaryWriter.Close();
                fileStream.Close();
                fileStream.Dispose();

                dstByteData = null;
                array = null;
                fileStream = null;
                binaryWriter = null;
            }
        }

        WWW ww = null;
        // With a pack present the clip loads from the extracted temp file; otherwise it loads
        // straight from filePath.
        if (CheckSoundBinFile(bnkFileName))
        {
            ww = new WWW("file://" + oggFileName);
        }
        else
        {
            ww = new WWW("file://" + filePath);
        }

        // Spins until the request finishes, so the call blocks the frame it runs in.
        while (!ww.isDone)
        {
        }

        // Arguments are threeD false and stream true. The following loop spins while the clip is
        // still Loading.
        AudioClip clip = ww.GetAudioClip(false, true);
        clip.name = oggFileName;

        while (clip.loadState == AudioDataLoadState.Loading)
        {
        }

        // Stored under keyName when one is given, otherwise under fileName. If the key already
        // exists, the old clip stays and the new one is not stored.
        if (keyName != string.Empty)
        {
            if (!audioClipTable.ContainsKey(keyName))
            {
                audioClipTable.Add(keyName, clip);
            }
        }
        else
        {
            if (!audioClipTable.ContainsKey(fileName))
            {
                audioClipTable.Add(fileName, clip);
            }
        }

        ww.Dispose();

        ww = null;
        clip = null;


        // Only non-bgm extractions are deleted; bgm files stay until AllDeleteOggFile runs.
        if (CheckSoundBinFile(bnkFileName))
        {
            if (isBinNow)
            {
                File.Delete(oggFileName);
            }
        }

        return true;
    }

    /// <summary>
    /// Returns null for an unknown name instead of throwing.
    /// </summary>
    public AudioClip GetAudioClip(string soundName)
    {
        if (!audioClipTable.ContainsKey(soundName))
        {
            return null;
        }

        return audioClipTable[soundName];
    }

    /// <summary>
    /// Destroys the clip after 0.1 s but removes the entry at once, so GetAudioClip returns null
    /// immediately.
    /// </summary>
    public void DestroyAudioClip(string soundName)
    {
        if (soundName == null || soundName == String.Empty)
            return;

        if (audioClipTable.ContainsKey(soundName))
        {
            Destroy(audioClipTable[soundName], 0.1f);
            audioClipTable.Remove(soundName);
        }
    }

    /// <summary>
    /// Calls AudioManager's RefleshSE and RefleshSysSe first, then empties and drops the table; the
    /// next access creates a new one.
    /// </summary>
    public void DestroyAllAudioClip()
    {
        SingletonMonoBehaviour<AudioManager>.Instance.RefleshSE();
        SingletonMonoBehaviour<AudioManager>.Instance.RefleshSysSe();
        audioClipTable.Clear();
        audioClipTable = null;
    }

    /// <summary>
    /// Returns true without loading when the key is already cached. With a pack, fileContent is
    /// passed but the loader reads the extracted file instead. Without a pack, soudFilePath is
    /// searched recursively and false is returned if no .ogg matches.
    /// </summary>
    public bool AddAudioClip(string soudFilePath, string soundName, string keyName = "")
    {
        string bnkFileName = "/sound.bin";
        // soudFilePath must start and end with a slash, for example "/voice/", because it sits
        // between streamingAssetsPath and the sound name; "voice" anywhere in it selects the voice
        // pack.
        if (soudFilePath.Contains("voice"))
        {
            bnkFileName = "/voice.bin";
        }

        if (CheckSoundBinFile(bnkFileName))
        {
            if (keyName != String.Empty)
            {
                if (!audioClipTable.ContainsKey(keyName))
                {
                    string fileContent = Application.streamingAssetsPath + soudFilePath + soundName + ".ogg";
                    return LoadAudioClipCorutine(soundName, soudFilePath, fileContent, keyName);
                }
            }
            else
            {
                if (!audioClipTable.ContainsKey(soundName))
                {
                    string fileContent = Application.streamingAssetsPath + soudFilePath + soundName + ".ogg";
                    return LoadAudioClipCorutine(soundName, soudFilePath, fileContent, string.Empty);
                }
            }
        }
        else
        {
            if (keyName != String.Empty)
            {
                if (!audioClipTable.ContainsKey(keyName))
                {
                    string[] files = Directory.GetFiles(Application.streamingAssetsPath + soudFilePath, "*.ogg", SearchOption.AllDirectories);
                    string fileName = GetSoundFullPath(soundName, files);
                    if (fileName == null)
                    {
                        return false;
                    }

                    return LoadAudioClipCorutine(soundName, soudFilePath, fileName, keyName);
                }
            }
            else
            {
                if (!audioClipTable.ContainsKey(soundName))
                {
                    string[] files = Directory.GetFiles(Application.streamingAssetsPath + soudFilePath, "*.ogg", SearchOption.AllDirectories);
                    string fileName = GetSoundFullPath(soundName, files);
                    if (fileName == null)
                    {
                        return false;
                    }

                    return LoadAudioClipCorutine(soundName, soudFilePath, fileName, string.Empty);
                }
            }
        }

        return true;
    }
}
