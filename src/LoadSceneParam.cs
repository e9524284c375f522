/// <summary>
/// Holds a selected character id and several flags in one static shared Instance; nothing here
/// resets them.
/// </summary>
public class LoadSceneParam
{
    public string selectCharaId = string.Empty;

    public bool isShowDetailWindow;

    public bool charaNotMoveFlag;

    public bool stageAddFlag;

    public bool shopItemAddFlag;

    public bool addSpeedPushFlag;

    public static readonly LoadSceneParam Instance = new LoadSceneParam();
}
