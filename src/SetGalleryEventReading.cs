/*
 * Records which replay events have been reached so the gallery can mark them after loading.
 * SetReadingId turns a label name into an RpMode id through the database's rpModeTable and stores
 * it once. SetReadingFlag later walks the stored ids, checks each against the replay data and the
 * UI event list, and sets the replay read flag by label on DataBaseHolder. The ids are what is
 * kept, and the flags are rebuilt from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CaltaDex;
using UnityEngine;

/// <summary>
/// 既読イベント（リプレイボイス）を参照するためのデータを保持するクラス
/// </summary>
[System.Serializable]
public class GalleryEventReading
{
    //イベントID
    private int eventId;

    public GalleryEventReading(int _eventId)
    {
        eventId = _eventId;
    }

    public int EventId
    {
        get
        {
            return eventId;
        }

        set
        {
            eventId = value;
        }
    }

}

/// <summary>
/// セーブに保持されている既読イベントを保持するクラス
/// </summary>
[Serializable]
public class SetGalleryEventReading
{
    //セーブするデータを保持する（本当に既読なのかどうか確認するため）
    [SerializeField]
    private List<GalleryEventReading> galleryEventReadingList;

    public SetGalleryEventReading()
    {
        // The field is always null at this point in a constructor, so a new instance starts with
        // an empty list.
        if (galleryEventReadingList == null)
        {
            galleryEventReadingList = new List<GalleryEventReading>();
        }
    }
    public List<GalleryEventReading> GalleryEventReadingList
    {
        get
        {
            return galleryEventReadingList;
        }

        set
        {
            galleryEventReadingList = value;
        }
    }

    /// <summary>
    /// 参照ＩＤを獲得する
    /// </summary>
    /// <param name="labelName"></param>
    public void SetReadingId(string labelName)
    {
        //文字列変換用のデータベースの取得
        LoadDatabase conversionDataBase = DataBaseHolder.Instance.LoadDataBase;

        //再生するＩＤでほかにない値なら
        if (!conversionDataBase.rpModeTable.ContainsKey(labelName))
        {
            //一致するID値がない（シンプル・イベントモードではない）
            return;
        }

        //ラベル名からIDを取得
        RpMode rpMode = conversionDataBase.rpModeTable[labelName];


        // An id already in the list is left as it is, so reaching the same label twice stores it
        // once.
        GalleryEventReading findEvent = galleryEventReadingList.Find(x => x.EventId == rpMode.id);

        //一致するものがないならデータ登録
        if (findEvent == null)
        {
            //取得した情報で新しいデータを登録
            GalleryEventReading settingData = new GalleryEventReading(rpMode.id);
            galleryEventReadingList.Add(settingData);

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
        foreach (GalleryEventReading eventReading in galleryEventReadingList)
        {
            //一致するリプレイデータを検索
            RpMode rpModeFind = conversionDataBase.LoadRpMode.ToList().Find(x => x.id == eventReading.EventId);

            //リプレイデータがないなら処理しない
            if (rpModeFind == null)
            {
                // A stored id with no entry in LoadRpMode is skipped without a flag.
                continue;
            }

            //同じプレイモードのデータを検索
            UiEventList findEventData = conversionDataBase.GetUiEvent().ToList().Find(x => x.eventLabelName == rpModeFind.label_name);

            //一致するデータがないなら処理しない
            if (findEventData == null)
            {
                // The flag is set only when the label also appears in the UI event list; events
                // missing from that list stay unflagged.
                continue;
            }

            //プレイした事があるならフラグ設定
            DataBaseHolder.Instance.SetReplayRedingFlag(rpModeFind.label_name, true);

        }

    }

}
