/// <summary>
/// グラフィック演出の待ち時間管理クラス
/// The graphic commands store their wait times here, and the message text clears them before the
/// next message is shown.
/// </summary>
public class GraphicActionHandler
{
    private static GraphicActionHandler myInstance;

    /// <summary>
    /// 画面振動の待ち時間(ミリ秒)
    /// </summary>
    public int QuakeWaitTime { get; set; }

    public static GraphicActionHandler GetInstance()
    {
        if (myInstance == null)
        {
            myInstance = new GraphicActionHandler();
        }
        return myInstance;
    }

    /// <summary>
    /// 全ての待ち時間を初期化する
    /// </summary>
    public void InitializeAllWaitTime()
    {
        QuakeWaitTime = 0;
    }

    /// <summary>
    /// インスタンスを破棄する
    /// </summary>
    public void Destroy()
    {
        myInstance = null;
    }
}
