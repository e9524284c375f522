/*
 * Returns to the title by delegating to a JumpToTitle that is created on the first JumpTitle call
 * and reused on every later one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CaltaDex.UI;

namespace CaltaDex.System
{
    /// <summary>
    /// reBootシナリオ実行時、タイトルへ戻るクラス
    /// </summary>
    public class JumpToTitleWrapper
    {

        private JumpToTitle jumpToTitle = null;
        public JumpToTitleWrapper()
        {
        }

        public void JumpTitle()
        {
            if (jumpToTitle == null)
            {
                jumpToTitle = new JumpToTitle();
            }

            jumpToTitle.JumpTitle();
        }
    }
}
