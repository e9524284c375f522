/*
 * Instantiates UI prefabs under a parent object and returns their controller component. Create
 * picks the prefab name from the controller type through GetPrefabName, and CreateFromPrefabName
 * loads Prefabs/UI/ plus that name through ResourceManager. CreatePrefab then clones it, names it,
 * parents it and runs SetupComponent unless isLoadDB is set. The position overloads call the plain
 * versions and then SetPosition. For example, Create<SelectionObjectController>(canvas,
 * "SelectObject") loads Prefabs/UI/SelectionObject, names the clone SelectObject and sets it up
 * with that same name.
 */
using UnityEngine;
using CaltaDex;
using CaltaDex.UI;
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Prefix joined to every prefab name before loading.
    /// </summary>
    protected const string PrefabPath = "Prefabs/UI/";

    /// <summary>
    /// ゲームオブジェクトをクリエイトして各PartsにUIBaseをくっ付けるんだよ
    /// </summary>
    private static T CreatePrefab<T>(GameObject parent, string name, GameObject prefab, string imageUIName = "", bool isLoadDB = false) where T : UIBaseObjectController
    {
        GameObject gameObject = GameObject.Instantiate(prefab);
        gameObject.name = name;
        // worldPositionStays false keeps the prefab's own local position, rotation and scale
        // relative to the new parent.
        gameObject.transform.SetParent(parent.transform, false);

        // The prefab root must carry a T component; otherwise uiDetail is null and the setup call
        // throws.
        T uiDetail = gameObject.GetComponent<T>();
        if(isLoadDB == false)
        {
            // With isLoadDB true, the component is returned without SetupComponent having run.
            uiDetail.SetupComponent(imageUIName);
        }
        return uiDetail;
    }

    /// <summary>
    /// パスを指定して、既存クラスを作成する
    /// </summary>
    public static T CreateFromPrefabName<T>(GameObject parent, string name, string prefabName, Vector2 pos, string imageUIName = "") where T : UIBaseObjectController
    {
        // The named argument keeps pos out of this call, so it resolves to the overload without a
        // position rather than to this method itself.
        T uiDetails = CreateFromPrefabName<T>(parent, name, prefabName, imageUIName: imageUIName);
        uiDetails.SetPosition(pos);
        return uiDetails;
    }

    /// <summary>
    /// パスを指定して、既存クラスを作成する(各型ごとに違う処理を追加したい時用)
    /// byUGUI_reBoot.jsonは使用しない
    /// </summary>
    public static T CreateFromPrefabName<T>(GameObject parent, string name, string prefabName, string imageUIName = "", bool isLoadDB = false) where T : UIBaseObjectController
    {
        //同名が入っても新たにリソース読み込み
        GameObject prefab = ResourceManager.Instance.LoadResource<GameObject>(PrefabPath + prefabName);

        // An empty image name falls back to the object name, so name "DialogObject" is set up with
        // "DialogObject".
        if (string.IsNullOrEmpty(imageUIName))
        {
            imageUIName = name;
        }

        T resultComponent = CreatePrefab<T>(parent, name, prefab, imageUIName, isLoadDB);

        return resultComponent;
    }

    /// <summary>
    /// ゲームオブジェクトをクリエイトして各PartsにUIBaseをくっ付けるんだよ
    /// </summary>
    public static T Create<T>(
        GameObject parent,
        string name,
        string imageUIName = "",
        bool isLoadDB = false) where T : UIBaseObjectController
    {
        var prefabName = GetPrefabName<T>();
        if (string.IsNullOrEmpty(prefabName))
        {
            // Unmapped types are logged and give null, so a caller that uses the result straight
            // away throws.
            Debug.LogErrorFormat("該当するクラスがありません。:{0}", typeof(T));
            return null;
        }

        // isLoadDB is passed on, so the component is set up from its image name only when it is
        // false.
        var uiDetails = CreateFromPrefabName<T>(parent, name, prefabName, imageUIName, isLoadDB);

        return uiDetails;
    }

    /// <summary>
    /// 座標を指定して、ゲームオブジェクトをクリエイトして各PartsにUIBaseをくっ付けるんだよ
    /// </summary>
    public static T Create<T>(
        GameObject parent,
        string name,
        Vector2 pos,
        string imageUIName = "") where T : UIBaseObjectController
    {
        var uiDetails = Create<T>(parent, name, imageUIName, false);
        // If T is unmapped, Create returns null and this SetPosition call throws a
        // NullReferenceException.
        uiDetails.SetPosition(pos);
        return uiDetails;
    }


    /// <summary>
    /// Returns the prefab name for T, or an empty string when T matches no branch. ButtonController
    /// is checked in its own if ahead of the else-if chain. Within the chain, the first matching
    /// branch wins: DialogObjectController gives "DialogWindow" and Labyrinth.MapController gives
    /// "MapSceneController".
    /// </summary>
    public static string GetPrefabName<T>() where T : UIBaseObjectController
    {
        var prefabName = string.Empty;

        if (typeof(T) == typeof(ButtonController))
        {
            prefabName = "ButtonObject";
        }

        if (typeof(T) == typeof(ControlPanel))
        {
            prefabName = "ControlPanel";
        }
        else if (typeof(T) == typeof(RepeatButtonController))
        {
            prefabName = "RepeatButtonObject";
        }
        else if (typeof(T) == typeof(SliderController))
        {
            prefabName = "SliderObject";
        }
        else if (typeof(T) == typeof(ImageController))
        {
            prefabName = "ImageController";
        }
        else if (typeof(T) == typeof(ToggleButtonController))
        {
            prefabName = "ToggleButtonObject";
        }
        else if (typeof(T) == typeof(TextToggleButtonController))
        {
            prefabName = "TextToggleButtonObject";
        }
        else if (typeof(T) == typeof(MultiToggleButtonController))
        {
            prefabName = "MultiToggleButtonObject";
        }
        else if (typeof(T) == typeof(RadioButtonController))
        {
            prefabName = "RadioButtonObject";
        }
        else if (typeof(T) == typeof(SelectionObjectController))
        {
            prefabName = "SelectionObject";
        }
        else if (typeof(T) == typeof(LogPanelController))
        {
            prefabName = "LogPanel";
        }
        else if (typeof(T) == typeof(LogPanelViewController))
        {
            prefabName = "LogPanelView";
        }
        else if (typeof(T) == typeof(FilePanelController))
        {
            prefabName = "FilePanel";
        }
        else if (typeof(T) == typeof(FilePanelViewController))
        {
            prefabName = "FilePanelView";
        }
        else if (typeof(T) == typeof(NoticeWindowController))
        {
            prefabName = "NoticeWindow";
        }
        else if (typeof(T) == typeof(DialogObjectController))
        {
            prefabName = "DialogWindow";
        }
        else if (typeof(T) == typeof(PopupMenuController))
        {
            prefabName = "PopupMenuController";
        }
        else if (typeof(T) == typeof(MusicPlayerController))
        {
            prefabName = "MusicPlayerPanel";
        }
        else if (typeof(T) == typeof(SaveLoadController))
        {
            prefabName = "SaveLoadController";
        }
        else if (typeof(T) == typeof(CGViewController))
        {
            prefabName = "CGViewController";
        }
        else if (typeof(T) == typeof(ConfigController))
        {
            prefabName = "ConfigController";
        }
        else if (typeof(T) == typeof(MessageWindowController))
        {
            prefabName = "MessageWindowController";
        }
        else if (typeof(T) == typeof(GraphicController))
        {
            prefabName = "GraphicController";
        }
        else if (typeof(T) == typeof(GraphicObjectController))
        {
            prefabName = "GraphicObject";
        }
        else if (typeof(T) == typeof(GalleryButtonArrowController))
        {
            prefabName = "GalleryButtonArrow";
        }
        else if (typeof(T) == typeof(GalleryViewController))
        {
            prefabName = "GalleryViewController";
        }
        else if (typeof(T) == typeof(BacklogController))
        {
            prefabName = "BacklogController";
        }
        else if (typeof(T) == typeof(PopupMenuController))
        {
            prefabName = "PopupMenuController";
        }
        else if (typeof(T) == typeof(TextButtonController))
        {
            prefabName = "TextButtonObject";
        }
        else if (typeof(T) == typeof(AdventureController))
        {
            prefabName = "AdventureController";
        }
        else if (typeof(T) == typeof(BootController))
        {
            prefabName = "BootController";
        }
        else if (typeof(T) == typeof(CGSceneMusicGalleryController))
        {
            prefabName = "CGSceneMusicGalleryController";
        }
        else if (typeof(T) == typeof(SaveLoadController))
        {
            prefabName = "SaveLoadController";
        }
        else if (typeof(T) == typeof(ConfigController))
        {
            prefabName = "ConfigController";
        }
        else if (typeof(T) == typeof(TitleController))
        {
            prefabName = "TitleController";
        }
        else if (typeof(T) == typeof(DebugScreenController))
        {
            prefabName = "DebugScreenController";
        }
        else if (typeof(T) == typeof(HelpController))
        {
            prefabName = "HelpController";
        }
        else if (typeof(T) == typeof(Labyrinth.MapController))
        {
            prefabName = "MapSceneController";
        }
        else if (typeof(T) == typeof(Labyrinth.RoomObject))
        {
            prefabName = "RoomObj";
        }
        else if (typeof(T) == typeof(Labyrinth.BattleController))
        {
            prefabName = "BattleSceneController";
        }
        else if (typeof(T) == typeof(Labyrinth.MapEventController))
        {
            prefabName = "MapEvent";
        }
        else if (typeof(T) == typeof(Labyrinth.BattleEffectArea))
        {
            prefabName = "BattleEffectArea";
        }
        else if (typeof(T) == typeof(Labyrinth.SkillGetScreenController))
        {
            prefabName = "SkillGetScreen";
        }
        else if (typeof(T) == typeof(Labyrinth.TreasureGetScreenController))
        {
            prefabName = "TreasureGetScreen";
        }
        else if (typeof(T) == typeof(Labyrinth.DialogManager_Labyrinth))
        {
            prefabName = "DialogObj";
        }
        else if (typeof(T) == typeof(Labyrinth.MapImgSel))
        {
            prefabName = "MapImgSel";
        }

        // Create treats the string.Empty returned here as having no mapping.
        return prefabName;
    }
}
