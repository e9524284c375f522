/*
 * Holds a replay-mode flag and does the gallery side of replays. ReplaySet looks up the replay
 * entry for a label and sets its gallery reading flag, doing nothing for an unknown label.
 * ReplayEnd switches to the CG/music gallery scene with a black fade. The flag changes only
 * through SetReplayMode, and ReplaySet leaves it as it is.
 */
using CaltaDex;
using CaltaDex.AdvSystem;


public class ReplayMode
{

    /// <summary>リプレイモードか</summary>
    bool isReplayMode = false;



    public ReplayMode()
    {

    }



    /// <summary>
    /// リプレイモードを設定します
    /// </summary>
    /// <param name="labelName"></param>
    public void ReplaySet(string labelName)
    {

        var dataBaseHolder = SingletonMonoBehaviour<DataBaseHolder>.Instance;
        UiEventList replay = dataBaseHolder.GetReplayMode(labelName);

        if (replay == null)
        {
            return;
        }

        if (!replay.galleryReadingFlag)
        {
            replay.galleryReadingFlag = true;
        }

    }

    /// <summary>
    /// リプレイモードを終了します
    /// </summary>
    public void ReplayEnd()
    {
        SceneManager sceneManager = SingletonMonoBehaviour<SceneManager>.Instance;


        sceneManager.SetScene(new CGSceneMusicGallerySceneController(), SceneManager.FadeType.Black);
    }

    /// <summary>
    /// リプレイモードかを返す
    /// </summary>
    /// <returns></returns>
    public bool GetReplayMode()
    {
        return isReplayMode;
    }

    /// <summary>
    /// リプレイモードをセットする
    /// </summary>
    /// <returns></returns>
    public void SetReplayMode(bool isValue)
    {
        isReplayMode = isValue;
    }
}
