/*
 * Spawns the "prefabs/UI/LogScrollView" prefab under a parent, caches its ScrollRect and sets its
 * Image to the first sprite at a Resources path; Create calls SetupComponent, which calls
 * LoadSprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogScrollViewController : MonoBehaviour
{
    // コンポーネント
    private ScrollRect scrollRect;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public LogScrollViewController()
    {
    }

    /// <summary>
    /// インスタンス生成
    /// </summary>
    /// <param name="parent">親オブジェクト</param>
    /// <param name="name">名称</param>
    /// <param name="imagePath">画像格納場所</param>
    public static LogScrollViewController Create(GameObject parent, string name, string imagePath)
    {
        //プレハブ取得
        GameObject prefab = Resources.Load<GameObject>("prefabs/UI/LogScrollView");

        //インスタンス生成
        Vector2 vec = Vector2.zero;
        GameObject instance = Instantiate(prefab, vec, Quaternion.identity) as GameObject;
        // Passing false to SetParent keeps the prefab's local layout relative to the new parent.
        instance.name = name;

        //親オブジェクトを設定
        instance.transform.SetParent(parent.transform, false);

        // スクロールビューコントローラースクリプト取得
        LogScrollViewController scrollViewController = instance.GetComponent<LogScrollViewController>();
        scrollViewController.SetupComponent(imagePath);

        return scrollViewController;
    }

    /// <summary>
    /// コンポーネントセットアップ
    /// </summary>
    public void SetupComponent(string imagePath)
    {
        if (!scrollRect)
        {
            // コンポーネント取得
            scrollRect = GetComponent<ScrollRect>();
        }

        LoadSprite(imagePath);
    }

    public void LoadSprite(string imagePath)
    {
        Sprite[] sprite = Resources.LoadAll<Sprite>(imagePath);

        // The path must hold at least one sprite; with none the loaded array is empty and indexing
        // it throws.
        gameObject.GetComponent<Image>().sprite = sprite[0];
    }
}
