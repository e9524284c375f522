/*
 * Tracks save slots for the save and load screens. SetSaveLoadValue keys a SetSaveLoad record by
 * save number; each record carries its page, a lock flag and an order number from 1 to the slot
 * count, where the highest is the newest save. Registering and deleting keep those order numbers
 * contiguous, and moving carries each number with its record.
 */
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// セーブロードのセーブ情報の表示管理
/// </summary>
public class SetSaveLoad
{

    //呼び出したＩＤ
    private int saveNo;

    //呼び出したページ
    private int savePage;

    //セーブ時に使用してよいかどうか（特殊なセーブデータを上書きしないようにするため）
    //true なら保護セーブを行うものとして
    private bool lockFlag;

    //新規ナンバー
    private int newOrderNumber;

    #region プロパティ

    public int SaveNo
    {
        get
        {
            return saveNo;
        }

        set
        {
            saveNo = value;
        }
    }

    public int SavePage
    {
        get
        {
            return savePage;
        }

        set
        {
            savePage = value;
        }
    }

    public bool LockFlag
    {
        get
        {
            return lockFlag;
        }

        set
        {
            lockFlag = value;
        }
    }

    public int NewOrderNumber
    {
        get
        {
            return newOrderNumber;
        }

        set
        {
            newOrderNumber = value;
        }
    }


    #endregion

    //コンストラクタ
    public SetSaveLoad(int _saveNo, int _savePage, bool _lockFlag,int _newOrderNumber)
    {
        this.saveNo = _saveNo;
        this.savePage = _savePage;
        this.lockFlag = _lockFlag;
        this.newOrderNumber = _newOrderNumber;
    }

}

/// <summary>
/// セーブロードの情報を保持するセッター
/// </summary>
public class SetSaveLoadValue 
{

    //格納リスト
    private Dictionary<int, SetSaveLoad> saveLoadDic;


    #region プロパティ
    //格納リストのプロパティ
    public Dictionary<int, SetSaveLoad> SaveLoadDic
    {
        get { return saveLoadDic; }
        set { saveLoadDic = value; }
    }
    #endregion

    public SetSaveLoadValue()
    {
        //初期化 （空の状態・nullの状態ならボックスを確保）
        if (saveLoadDic == null)
        {
            saveLoadDic = new Dictionary<int, SetSaveLoad>();
        }
    }

    //情報登録
    public void RegisterSaveLoadValue(int _saveNo, int _savePage, bool _lockFlag)
    {
        // An overwritten slot first leaves its place, as in DeleteSaveData, so the order number
        // count + 1 is always the newest. With 3 entries, saving again into slot 2 gives it order 3.
        if (saveLoadDic.ContainsKey(_saveNo))
        {
            DeleteSaveData(_saveNo);
        }
        // Count + 1 is the next free rank because the ranks run 1..Count without gaps.
        int addValue = saveLoadDic.Count + 1;
        //格納した情報の登録
        SetSaveLoad registerData = new SetSaveLoad(_saveNo, _savePage, _lockFlag, addValue);

        //保存ページ数がディクショナリー内にあるかどうか
        if (!saveLoadDic.ContainsKey(_saveNo))
        {
            //ディクショナリーの中に格納した情報を保持する そのクラスで保存ページのクラスを保持する
            saveLoadDic.Add(_saveNo, registerData);
        }
        else
        {
            //ディクショナリーの中に格納した情報を保持する そのクラスで保存ページのクラスを保持する
            saveLoadDic[_saveNo] = registerData;
        }
    }

    /// <summary>
    /// 保護セーブ情報 指定IDにその情報が存在しているかどうかを確認
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool CheckLockFlag(int id)
    {
        if (saveLoadDic.ContainsKey(id))
        {
            return saveLoadDic[id].LockFlag == true ? true : false;
        }
        // A slot with no saved record counts as unlocked.
        return false;
    }

    //保存情報 指定IDに保存情報するフラグ設定 trueでデータ残し
    public void SetLoadFlag(int saveId, bool flag)
    {
        // The id must be registered; the dictionary indexer throws KeyNotFoundException for a
        // missing key.
        saveLoadDic[saveId].LockFlag = flag;
    }

    /// <summary>
    /// 削除した分後詰めにする
    /// </summary>
    /// <param name="id"></param>
    public void DeleteSaveData(int id)
    {
        //削除するための順位を取得
        int deleteNumber = saveLoadDic[id].NewOrderNumber;

        //削除した分を減らす
        foreach (KeyValuePair<int, SetSaveLoad> saveData in saveLoadDic)
        {
            // Example: ranks A=1, B=2, C=3; deleting B lowers only C, giving A=1, C=2. Only record
            // values change inside the loop, not the dictionary's keys, so the enumeration stays
            // valid.
            if (deleteNumber < saveData.Value.NewOrderNumber)
            {
                //後詰め処理
                saveData.Value.NewOrderNumber -= 1;
            }
        }

        //削除
        saveLoadDic.Remove(id);

    }

    /// <summary>
    /// ロード・セーブの保存している情報を移動させる
    /// </summary>
    /// <param name="oldId"></param>
    /// <param name="afterid"></param>
    /// <param name="page"></param>
    public void SetMoveSaveData(int oldId, int afterid, int page = -1)
    {
        // oldId is expected to hold a record; if it does not, the member access on oldData below
        // throws.
        SetSaveLoad oldData = null;
        SetSaveLoad afterData = null;

        //ディクショナリーにあるか
        if (saveLoadDic.ContainsKey(oldId))
        {
            oldData = saveLoadDic[oldId];
        }

        if (saveLoadDic.ContainsKey(afterid))
        {
            afterData = saveLoadDic[afterid];
        }

        //移動先にセーブデータがない場合
        if (afterData == null)
        {

            // Moving into an empty slot re-keys the same record and sets its page to the given
            // one, or -1 when none is passed.
            oldData.SaveNo = afterid;
            oldData.SavePage = page;
            saveLoadDic[afterid] = oldData;
            // The old key is removed only after the record is stored under the new one; the order
            // number travels with the record unchanged.
            saveLoadDic.Remove(oldId);


            //移動先データがある場合データを格納して交換を行う
        }
        else
        {
            //移動前のページの格納
            int oldPage = oldData.SavePage;

            //移動後のページの格納
            int afterPage = afterData.SavePage;

            //移動する前の情報をセット
            oldData.SaveNo = afterid;
            // Into an occupied slot, the two records swap numbers and pages, and the page argument
            // is not used.
            oldData.SavePage = afterPage;
            saveLoadDic[afterid] = oldData;

            //同セーブデータ（移動前）に移動先の情報を格納
            afterData.SaveNo = oldId;
            afterData.SavePage = oldPage;
            // Each record keeps its own order number and lock flag, so only their positions
            // change.
            saveLoadDic[oldId] = afterData;

        }

    }

}
