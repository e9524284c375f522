/*
 * Holds the settings for one menu button: an index, a permit value, the display text, a selection
 * label, the help text and the ButtonController it drives. The constructor fills in all six
 * fields. SetMenuParameter later overwrites the five values and leaves the button reference alone.
 */
using DG.Tweening;
using CaltaDex;
using CaltaDex.AdvSystem;
using CaltaDex.System;
using Debug = UnityEngine.Debug;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    /// <summary>
    /// メニューボタンの設定値を保持するクラス
    /// </summary>
    public class ExtensionButton
    {
        public int menuIndex;
        public int selectPermit;
        public string showText;
        public string selectLabel;
        public string helpText;
        public ButtonController button;

        // コンストラクタ
        public ExtensionButton(int menuIndex, int selectPermit, string showText, string selectLabel, string helpText, ButtonController buttonController)
        {
            this.menuIndex = menuIndex;
            this.selectPermit = selectPermit;
            this.showText = showText;
            this.selectLabel = selectLabel;
            this.helpText = helpText;
            this.button = buttonController;
        }

        /// <summary>
        /// Reuses an existing instance for another menu entry. Because the button field is not
        /// touched, the same ButtonController keeps its identity while its text and permit change.
        /// </summary>
        public void SetMenuParameter(int menuIndex, int selectPermit, string showText, string selectLabel,string helpText)
        {
            this.menuIndex = menuIndex;
            this.selectPermit = selectPermit;
            this.showText = showText;
            this.selectLabel = selectLabel;
            this.helpText = helpText;
        }



    }
}
