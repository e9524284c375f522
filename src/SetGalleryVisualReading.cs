/*
 * Records which CG images have been seen, keeping their CgMode ids for save and load. Three
 * SetReadingId overloads add ids, each at most once: by image name through cgModeTable, by a given
 * id, or all ids from 1 to the table's count. SetReadingFlag and SetCgReadingFlag both map stored
 * ids back to image names and set the visual read flag on DataBaseHolder. The first flags only
 * images found in the UI visual list; the second flags every image with a CgMode entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CaltaDex;
using UnityEngine;

/// <summary>
/// 既読CGを参照するためのデータを保持するクラス
/// </summary>
[System.Serializable]
public class GalleryVisualReading
{
    //参照ＩＤ
    private int visualId;

    public GalleryVisualReading(int _visualId)
    {
        visualId = _visualId;
    }

    public int VisualId
    {
        get
        {
            return visualId;
        }

        set
        {
            visualId = value;
        }
    }


}

/// <summary>
/// セーブに保持されている既読CGを保持するクラス
/// </summary>
[Serializable]
public class SetGalleryVisualReading
{
    //セーブするデータを保持する（本当に既読なのかどうか確認するため）
    [SerializeField]
    private List<GalleryVisualReading> galleryVisualReadingList;

    public SetGalleryVisualReading()
    {
        // A new instance starts with an empty list, so the overloads can search and add at once.
        if (galleryVisualReadingList == null)
        {
            galleryVisualReadingList = new List<GalleryVisualReading>();
        }
    }
    public List<GalleryVisualReading> GalleryVisualReadingList
    {
        get
        {
            return galleryVisualReadingList;
        }

        set
        {
            galleryVisualReadingList = value;
        }
    }

    /// <summary>
    /// セーブデータに全てのビジュアルの情報を取得させる
    /// </summary>
    public void SetReadingId()
    {
        //文字列変換用のデータベースの取得
        LoadDatabase conversionDataBase = DataBaseHolder.Instance.LoadDataBase;

        //全てのＣＧモードの数を取得
        int cgModeCount = conversionDataBase.cgModeTable.Count;

        // Ids are taken as 1 through the table count, not read from the table; with 3 entries, ids
        // 1, 2 and 3 are added unless already present.
        for (int i = 0; i < cgModeCount; i++)
        {
            int cgModeId = i + 1;
            //ターゲットの情報と同じものがないかチェック
            GalleryVisualReading findVisual = galleryVisualReadingList.Find(x => x.VisualId == cgModeId);

            //一致するものがないならデータ登録
            if (findVisual == null)
            {
                //取得した情報で新しいデータを登録
                GalleryVisualReading settingData = new GalleryVisualReading(cgModeId);
                // Existing ids are kept, so calling this after some CGs were recorded adds only
                // the missing ones.
                galleryVisualReadingList.Add(settingData);

            }
        }
    }

    /// <summary>
    /// 参照ＩＤを獲得する
    /// </summary>
    public void SetReadingId(int id)
    {
        //ターゲットの情報と同じものがないかチェック
        GalleryVisualReading findVisual = galleryVisualReadingList.Find(x => x.VisualId == id);

        //一致するものがないならデータ登録
        if (findVisual == null)
        {
            //取得した情報で新しいデータを登録
            GalleryVisualReading settingData = new GalleryVisualReading(id);
            // The id is stored without checking it against cgModeTable, unlike the string
            // overload.
            galleryVisualReadingList.Add(settingData);

        }
    }

    /// <summary>
    /// 参照IDを取得 
    /// </summary>
    /// <param name="imageName"></param>
    public void SetReadingId(string imageName)
    {
        //文字列変換用のデータベースの取得
        LoadDatabase conversionDataBase = DataBaseHolder.Instance.LoadDataBase;

        //一致するID値がないなら処理しない
        if (!conversionDataBase.cgModeTable.ContainsKey(imageName))
        {
            //一致するID値がない
            return;
        }

        //画像名から画像ファイルのIDを取得
        CgMode cgMode = conversionDataBase.cgModeTable[imageName];


        //ターゲットの情報と同じものがないかチェック
        GalleryVisualReading findVisual = galleryVisualReadingList.Find(x => x.VisualId == cgMode.id);

        //一致するものがないならデータ登録
        if (findVisual == null)
        {
            //取得した情報で新しいデータを登録
            GalleryVisualReading settingData = new GalleryVisualReading(cgMode.id);
            // Only image names present in cgModeTable reach here, and each id is added at most
            // once.
            galleryVisualReadingList.Add(settingData);

        }
    }

    /// <summary>
    /// ダイアログに「既読」フラグを設定する
    /// </summary>
    public void SetReadingFlag()
    {
        //文字列変換用のデータベースの取得
        LoadDatabase conversionDataBase = DataBaseHolder.Instance.LoadDataBase;

        //セーブデータから情報を取得
        foreach (GalleryVisualReading visualReading in galleryVisualReadingList)
        {

            //一致するデータを検索
            CgMode cgModeFind = conversionDataBase.LoadCgMode.ToList().Find(x => x.id == visualReading.VisualId);

            //被写体データがないなら処理しない
            if (cgModeFind == null)
            {
                // Stored ids with no CgMode entry are skipped.
                continue;
            }

            //すべての表示用ＣＧを指定する リストの作成
            List<UiVisualList> visualImageArray = conversionDataBase.GetUiVisual().ToList();

            //一致するデータを検索
            UiVisualList findVisualData = visualImageArray.Find(x => x.visualImageName == cgModeFind.image_name);

            //一致するデータがないなら処理しない
            if (findVisualData == null)
            {
                // An image missing from the UI visual list is skipped, so only images that appear
                // in it are flagged.
                continue;
            }

            //検索できたなら既読フラグを設定する
            bool redingFlag = true;
            // The flag is set by image name, so two ids sharing one image name set the same flag.
            DataBaseHolder.Instance.SetVisualRedingFlag(cgModeFind.image_name, redingFlag);

        }

        //使用するデータ数を取得する
        UiVisualList[] sceneData = conversionDataBase.LoadVisualList;

        List<UiVisualCount> sceneFlagNo = conversionDataBase.LoadVisualCount;

    }

    /// <summary>
    /// ビジュアルに「既読」フラグを設定する
    /// </summary>
    public void SetCgReadingFlag()
    {
        //文字列変換用のデータベースの取得
        LoadDatabase conversionDataBase = DataBaseHolder.Instance.LoadDataBase;
      

        //セーブデータから情報を取得
        foreach (GalleryVisualReading visualReading in galleryVisualReadingList)
        {
            //一致するデータを検索
            CgMode cgModeFind = conversionDataBase.LoadCgMode.ToList().Find(x => x.id == visualReading.VisualId);

            //CGデータがないなら処理しない
            if (cgModeFind == null)
            {
                // This is the same lookup as in SetReadingFlag, but from here on the UI match is
                // not checked.
                continue;
            }

            //すべての表示用ＣＧを指定する リストの作成
            List<UiVisualList> visualImageArray = conversionDataBase.GetUiVisual().ToList();

            //一致するデータを検索
            UiVisualList findVisualData = visualImageArray.Find(x => x.visualImageName == cgModeFind.image_name);

            //既読フラグを設定する
            bool redingFlag = true;
            // Every stored id with a CgMode entry is flagged, whether or not its image is in the
            // UI visual list.
            DataBaseHolder.Instance.SetVisualRedingFlag(cgModeFind.image_name, redingFlag);

        }

        //使用するデータ数を取得する
        UiVisualList[] sceneData = conversionDataBase.LoadVisualList;

        List<UiVisualCount> sceneFlagNo = conversionDataBase.LoadVisualCount;

    }

}
