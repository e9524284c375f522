/*
 * Records which BGM tracks have been played so the music gallery can mark them after loading.
 * SetReadingId maps a sound name to a BgmMode id through bgmModeTable and stores each id once.
 * SetReadingFlag goes back from each stored id to the BGM file name, confirms the file is in the
 * UI music list and sets the BGM read flag by that file name. Sound names not in the table are not
 * recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CaltaDex;
using UnityEngine;

/// <summary>
/// 既読BGMを参照するためのデータを保持するクラス
/// </summary>
[System.Serializable]
public class GalleryMusicReading
{
    //BGMミュージックのID
    private int musicId;

    //BGMフォルダのターゲットＩＤ
    public GalleryMusicReading(int _musicId)
    {
        musicId = _musicId;
    }

    public int MusicId
    {
        get
        {
            return musicId;
        }

        set
        {
            musicId = value;
        }
    }

}

/// <summary>
/// セーブに保持されている既読BGMを保持するクラス
/// </summary>
[Serializable]
public class SetGalleryMusicReading
{
    //セーブするデータを保持する（本当に既読なのかどうか確認するため）
    [SerializeField]
    private List<GalleryMusicReading> galleryMusicReadingList;

    public SetGalleryMusicReading()
    {
        // A new instance starts with an empty list, so the first lookup and add need no null
        // check.
        if (galleryMusicReadingList == null)
        {
            galleryMusicReadingList = new List<GalleryMusicReading>();
        }
    }
    public List<GalleryMusicReading> GalleryMusicReadingList
    {
        get
        {
            return galleryMusicReadingList;
        }

        set
        {
            galleryMusicReadingList = value;
        }
    }

    /// <summary>
    /// 参照ＩＤを獲得する
    /// </summary>
    /// <param name="soundName"></param>
    public void SetReadingId(string soundName)
    {
        //文字列変換用のデータベースの取得
        LoadDatabase conversionDataBase = DataBaseHolder.Instance.LoadDataBase;

        //再生するＢＧＭデータでほかにない値なら
        if (!conversionDataBase.bgmModeTable.ContainsKey(soundName))
        {
            //一致するID値がない
            return;
        }

        //サウンド名からBGMのIDを取得
        BgmMode bgmMode = conversionDataBase.bgmModeTable[soundName];


        // The same track played again finds its id here and is not added a second time.
        GalleryMusicReading findBgm = galleryMusicReadingList.Find(x => x.MusicId == bgmMode.id);

        //一致するものがないならデータ登録
        if (findBgm == null)
        {
            //取得した情報で新しいデータを登録
            GalleryMusicReading settingData = new GalleryMusicReading(bgmMode.id);
            galleryMusicReadingList.Add(settingData);

        }
    }

    /// <summary>
    /// Bgmラベルに「既読」フラグを設定する
    /// </summary>
    public void SetReadingFlag()
    {
        //データベースのインスタンス
        DataBaseHolder dbInstans = DataBaseHolder.Instance;

        //文字列変換用のデータベースの取得
        LoadDatabase conversionDataBase = DataBaseHolder.Instance.LoadDataBase;

        //セーブデータから情報を取得
        foreach (GalleryMusicReading musicReading in galleryMusicReadingList)
        {

            //一致するデータを検索
            BgmMode bgmModeFind = conversionDataBase.LoadBgmMode.ToList().Find(x => x.id == musicReading.MusicId);

            //BGMデータがないなら処理しない
            if (bgmModeFind == null)
            {
                // Stored ids without a matching BgmMode are skipped.
                continue;
            }

            //すべての表示用ＢＧＭのリストの作成
            List<UiMusicList> visualImageArray = dbInstans.GetUiMusicArray().ToList();

            //一致するデータを検索
            UiMusicList findBgmData = visualImageArray.Find(x => x.bgmFileName == bgmModeFind.file_name);

            //一致するデータがないなら処理しない
            if (findBgmData == null)
            {
                // A track whose file is not in the UI music list gets no flag.
                continue;
            }

            //検索できたなら既読フラグを設定する
            DataBaseHolder.Instance.SetBgmRedingFlag(bgmModeFind.file_name, true);

        }

    }

}
