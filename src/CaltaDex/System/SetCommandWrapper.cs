/*
 * Holds the SetCommandManager for numeric operation commands; each new wrapper gets its own
 * manager, and the public setter lets callers replace it.
 */
namespace CaltaDex.System
{
    /// <summary>
    /// 数値演算コマンドのラッパー
    /// </summary>
    public class SetCommandWrapper
    {
        public SetCommandWrapper()
        {
            //数値演算コマンド制御
            if (CommandManager == null)
            {
                CommandManager = new SetCommandManager();
            }
        }

        /// <summary>
        /// 数値演算コマンド制御
        /// </summary>
        public SetCommandManager CommandManager { get; set; }
    }
}
