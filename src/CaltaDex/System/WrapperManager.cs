/*
 * Creates one instance of each script-command wrapper and holds them for the rest of the game.
 * Other code reaches them through GameManager.Instance.WrapperManager. The setters are private, so
 * the set of wrappers cannot change after construction. Callers depend on those instances keeping
 * their state between calls, for example the wait controller that WaitWrapper stores.
 */
namespace CaltaDex.System
    {
    /// <summary>
    /// ラパー管理クラス
    /// </summary>
    public class WrapperManager
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public WrapperManager()
        {
            // On a newly constructed object, every property here starts as null, so each of these
            // checks passes and all nine wrappers are created exactly once.
            if(DialogWrapper == null)
            {
                DialogWrapper = new DialogWrapper();
            }

            if(SoundDataWrapper == null)
            {
                SoundDataWrapper = new SoundDataWrapper();
            }

            if(GraphicWrapper == null)
            {
                GraphicWrapper = new GraphicWrapper();
            }

            if(SelectWrapper == null)
            {
                SelectWrapper = new SelectWrapper();
            }

            if(WaitWrapper == null)
            {
                WaitWrapper = new WaitWrapper();
            }

            if(ReplayModeWrapper == null)
            {
                ReplayModeWrapper = new ReplayModeWrapper();
            }

            if(JumpToTitleWrapper == null)
            {
                JumpToTitleWrapper = new JumpToTitleWrapper();
            }

            if(SetCommandWrapper == null)
            {
                SetCommandWrapper = new SetCommandWrapper();
            }

            if(TextWindowWrapper == null)
            {
                TextWindowWrapper = new TextWindowWrapper();
            }

        }

        ///<summary>ダイアログラッパー</summary>
        public DialogWrapper     DialogWrapper { get; private set; }

        ///<summary>ウェイトラッパー</summary>
        public WaitWrapper       WaitWrapper {get; private set;}

        ///<summary>サウンドラッパー</summary>
        public SoundDataWrapper  SoundDataWrapper {get; private set;}

        ///<summary>グラフィックラッパー</summary>
        public GraphicWrapper   GraphicWrapper {get; private set;}

        ///<summary>選択肢ラッパー</summary>
        public SelectWrapper    SelectWrapper {get; private set;}

        ///<summary>リプレイモードラッパー</summary>
        public ReplayModeWrapper    ReplayModeWrapper {get; private set;}

        /// <summary>タイトルラッパー</summary>
        public JumpToTitleWrapper  JumpToTitleWrapper { get; private set; }

        ///<summary>SetCommand関連のラッパー</summary>
        public SetCommandWrapper   SetCommandWrapper { get; private set; }

        ///<summary>TextWindow関連のラッパー</summary>
        public TextWindowWrapper    TextWindowWrapper {get; private set;}
    }
}
