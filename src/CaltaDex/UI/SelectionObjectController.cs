/*
 * Builds and runs a menu of choice buttons. Each choice is an ExtensionButton that pairs a
 * ButtonController with its menu index, text, jump label, permit value and help text. SetMenu or
 * AddExtensionButton create buttons as children of this object, and SetMenu hides them. ShowMenu
 * then shows them, optionally shuffles their contents, attaches hover and release handlers, and
 * applies image, text and permit settings from the database. Releasing a clickable button plays
 * the click sound, jumps the script to that slot's label through GetSelectLable and then destroys
 * the whole menu. Hovering plays the cursor sound and reads the help text.
 */
namespace CaltaDex.UI
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Xml;
    using DG.Tweening;
    using TMPro;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class SelectionObjectController : UIBaseObjectController
    {
        /// <summary>
        /// Callback shape for choice handlers: it receives a position in buttonList and returns a
        /// string that the registered lambdas discard.
        /// </summary>
        public delegate string Function(int index);

        /// <summary>
        /// Folder prefix passed to the database image setup for every choice button.
        /// </summary>
        private const string LastDirectryName = "select/";
        private const int MaxCreateNum = 9;
        private int selectionButtonNum = 5;
        private string resultLabel = string.Empty;
        private List<ExtensionButton> buttonList = new List<ExtensionButton>();
        private Coroutine coroutine;

        public SelectionObjectController()
        {
        }

        public List<ExtensionButton> ButtonList
        {
            get
            {
                return this.buttonList;
            }
        }

        protected override void Awake()
        {
        }

        protected override void Start()
        {
        }

        private void Update()
        {
        }

        public void SettingSelection()
        {
        }

        public override void SetupComponent(string imageUIName)
        {
            // The argument is ignored; the menu frame image is always used.
            base.SetupComponent("select/menu_frame");
        }

        /// <summary>
        /// 自身を消す
        /// </summary>
        public void DeleteObject()
        {
            Destroy(this.gameObject);
        }

        public Sequence SetJumpAnimButton(ButtonController buttonObject, Vector3 endPos, float jumpPower, int numJump, float time)
        {
            // The jump targets the current world position plus endPos, so endPos is an offset, and
            // the returned Sequence lets callers chain more tweens such as
            // SetClickedFadeOutButton's fades.
            var sequence = buttonObject.transform.DOJump(buttonObject.transform.position + endPos, jumpPower, numJump, time);
            buttonObject.ButtonComponent.image.sprite = buttonObject.ButtonComponent.spriteState.pressedSprite;
            // spriteState is a struct, so it is copied, edited and assigned back for the new
            // highlight sprite to take effect.
            var spriteState = buttonObject.ButtonComponent.spriteState;
            spriteState.highlightedSprite = buttonObject.ButtonComponent.spriteState.pressedSprite;
            buttonObject.ButtonComponent.spriteState = spriteState;
            // Disabling the Button component stops its transitions and clicks but not the
            // ButtonController's own pointer handlers.
            buttonObject.ButtonComponent.enabled = false;
            return sequence;
        }

        public void SetFadeOutButton(ButtonController buttonObject)
        {
            if (buttonObject == null)
            {
                return;
            }

            var alphaFader = new AlphaFader();
            var buttonImage = buttonObject.ButtonComponent.GetComponent<Image>();
            var buttonText = buttonObject.ButtonComponent.GetComponentInChildren<TextMeshProUGUI>();

            // Both fades start at once and last one second; the tweens are not kept, so they
            // cannot be awaited or killed from here.
            alphaFader.FadeOutImage(buttonImage, 1);
            alphaFader.FadeOutText(buttonText, 1);
            buttonObject.ButtonComponent.enabled = false;
        }

        public void SetClickedFadeOutButton(ButtonController buttonObject, Sequence sequence)
        {
            if (buttonObject == null)
            {
                return;
            }

            var alphaFader = new AlphaFader();
            var buttonImage = buttonObject.ButtonComponent.GetComponent<Image>();
            var buttonText = buttonObject.ButtonComponent.GetComponentInChildren<TextMeshProUGUI>();

            // The image fade is appended after whatever the sequence already holds, for example
            // the jump from SetJumpAnimButton, and the text fade is joined to run beside it. Alpha
            // is snapped to 1 at call time, not when the appended fade begins.
            var fedeimg = alphaFader.SequenceFadeOutImage(buttonImage, 1);
            sequence.Append(fedeimg);

            var fadetmp = alphaFader.SequenceFadeOutText(buttonText, 1);
            sequence.Join(fadetmp);
        }

        public void ClearSelectionButton()
        {
            // Only the down, enter, up and exit listeners are removed; onClick and onSelect keep
            // theirs, and the buttons stay in the list.
            for (var i = 0; i < this.buttonList.Count; i++)
            {
                this.buttonList[i].button.onDown.RemoveAllListeners();
                this.buttonList[i].button.onEnter.RemoveAllListeners();
                this.buttonList[i].button.onUp.RemoveAllListeners();
                this.buttonList[i].button.onExit.RemoveAllListeners();
            }
        }

        public void ClearButtonEvent(ButtonController buttonObject, UnityAction method)
        {
            // RemoveListener needs the same delegate instance that was added, so the lambdas
            // ShowMenu registers cannot be removed this way.
            buttonObject.onDown.RemoveListener(method);
            buttonObject.onUp.RemoveListener(method);
        }

        public void SetSelectionText(params string[] texts)
        {
            // Fewer texts than buttons is allowed and leaves the remaining labels unchanged; more
            // texts than buttons logs a message and sets none.
            if (texts.Length > this.buttonList.Count)
            {
                Debug.Log("ボタン登録数に対してテキスト配列数が多すぎます");
                return;
            }

            for (var i = 0; i < texts.Length; i++)
            {
                this.buttonList[i].button.SetText(texts[i]);
            }
        }

        /// <summary>
        /// 選択肢変更　default は SelectPerimit プロパティ　selectableObject にする
        /// </summary>
        /// <param name="menuIndex">メニューインデックス</param>
        /// <param name="showText">表示テキスト</param>
        /// <param name="selectLabel">飛び先</param>
        /// <param name="selectPerimt">0: 表示しない  1: クリック可(Default)  2: クリック不可</param>
        /// <param name="helpText">説明</param>
        public void SetMenu(int menuIndex, string showText, string selectLabel, int selectPerimt = 1, string helpText = "")
        {
            // True means no entry has this menuIndex yet, so a new one is appended. Otherwise the
            // old entry is replaced, and the new one goes to the end of the list, which changes
            // list order.
            if (this.IsSelectionObjectIndex(menuIndex))
            {
                this.AddExtensionButton(menuIndex, showText, selectLabel, selectPerimt, helpText);
            }
            else
            {
                // Only reached when the index is already registered, so Find returns an entry and
                // IndexOf is not -1. The old button's GameObject is destroyed and dropped from the
                // list.
                var findResult = this.buttonList.Find(x => x.menuIndex == menuIndex);
                var index = this.buttonList.IndexOf(findResult);
                Destroy(findResult.button.gameObject);
                this.buttonList.RemoveAt(index);
                this.AddExtensionButton(menuIndex, showText, selectLabel, selectPerimt, helpText);
            }

            // The new button stays hidden until ShowMenu, and its parameters are written again
            // from the same arguments.
            var button = this.GetExtensionButton(menuIndex);
            button.button.SetActive(false);
            button.SetMenuParameter(menuIndex, selectPerimt, showText, selectLabel, helpText);
        }

        /// <summary>
        /// 選択肢生成
        /// </summary>
        /// <param name="menuIndex">メニューインデックス</param>
        /// <param name="showText">表示テキスト</param>
        /// <param name="selectLabel">飛び先</param>
        /// <param name="selectPerimt">0: 表示しない  1: クリック可(Default)  2: クリック不可</param>
        /// <param name="helpText">説明</param>
        public void AddExtensionButton(int menuIndex, string showText, string selectLabel, int selectPerimt = 1, string helpText = "")
        {
            // Buttons are parented under this menu object; DeleteExtensionButton and
            // ClearExtensionButton walk its child transforms to destroy them.
            ButtonController button = UIManager.Create<ButtonController>(this.gameObject, "selection", this.imageUIName, false);
            this.buttonList.Add(new ExtensionButton(menuIndex, selectPerimt, showText, selectLabel, helpText, button));
        }

        /// <summary>
        /// 選択肢削除
        /// </summary>
        /// <param name="index">ボタンリストのインデックス</param>
        public void DeleteExtensionButton(int index)
        {
            // Assumes the n-th child transform belongs to the n-th list entry, since both are
            // addressed by the same index.
            var i = 0;
            foreach (Transform value in this.gameObject.transform)
            {
                if (i == index)
                {
                    Destroy(value.gameObject);
                }

                i++;
            }

            this.buttonList.Remove(this.buttonList[index]);
        }

        /// <summary>
        /// 選択肢管理リスト削除
        /// </summary>
        public void ClearExtensionButton()
        {
            // Destroy takes effect at the end of the frame, so destroying children while iterating
            // them is allowed; every child is removed, not only choice buttons.
            foreach (Transform value in this.gameObject.transform)
            {
                Destroy(value.gameObject);
            }

            this.buttonList.Clear();
        }

        /// <summary>
        /// メニュー表示
        /// </summary>
        public void ShowMenu(bool isRandom = false)
        {
            for (var i = 0; i < this.buttonList.Count; i++)
            {
                this.buttonList[i].button.SetActive(true);
            }

            // Text, label, permit and help text are shuffled together. Each slot keeps its
            // menuIndex.
            // Handlers look up the label by list position at click time, so they follow the
            // shuffle.
            if (isRandom)
            {
                // Ordering by fresh GUIDs gives a random permutation. For example, entries A, B, C
                // may come out as C, A, B, and slot 0 then takes C's text, label, permit and help
                // text.
                var selectButtonList = this.buttonList.OrderBy(x => Guid.NewGuid()).ToList();
                var showTextList = new List<string>();
                var selectLabelList = new List<string>();
                var selectPermitList = new List<int>();
                var helpTextList = new List<string>();
                for (var n = 0; n < selectButtonList.Count; n++)
                {
                    var text = selectButtonList[n].showText;
                    var label = selectButtonList[n].selectLabel;
                    showTextList.Add(text);
                    selectLabelList.Add(label);
                    selectPermitList.Add(selectButtonList[n].selectPermit);
                    helpTextList.Add(selectButtonList[n].helpText);
                }

                // All value lists are copied out first so the shuffled values do not overwrite the
                // source entries while being read.
                for (var n = 0; n < showTextList.Count; n++)
                {
                    this.buttonList[n].showText = showTextList[n];
                    this.buttonList[n].selectLabel = selectLabelList[n];
                    this.buttonList[n].selectPermit = selectPermitList[n];
                    this.buttonList[n].helpText = helpTextList[n];
                }
            }

            // Listeners are added on each call, after the shuffle, so permit and help text match
            // their slots. Calling ShowMenu twice without ClearSelectionButton fires every handler
            // twice per click.
            this.RegisterEventButton();
            for (var i = 0; i < this.buttonList.Count; i++)
            {
                // Styling runs per slot after registration; SetObjectPermit then hides permit 0
                // buttons and makes permit 2 buttons non-interactive.
                this.SetButtonImage(i);
                this.SetButtonText(i);
                this.SetObjectPermit(i);
            }
        }

        public void SetButtonImage(int index)
        {
            // Every button gets the same select background from the database, whatever its index.
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(this.buttonList[index].button, LastDirectryName, "adv_bg_select");
        }

        public void SetButtonText(int index)
        {
            var showText = this.buttonList[index].showText;
            CaltaDex.System.DBUtility.GetInstance().UISetupFromDB(this.buttonList[index].button.ButtonText, "adv_area_select_text");

            var dbHolder = DataBaseHolder.Instance;
            var uigis = dbHolder.GetUigis("adv_area_select_text");
            var rect = this.buttonList[index].button.ButtonText.GetComponent<RectTransform>();
            // The label is inset by uigisdispX on both sides and by uigisdispY from the top. For
            // example, dispX 20 and dispY 10 give offsetMin (20, 0) and offsetMax (-20, -10),
            // leaving the bottom edge flush.
            rect.offsetMax = new Vector2((float)(-uigis.uigisdispX), (float)(-uigis.uigisdispY));
            rect.offsetMin = new Vector2((float)uigis.uigisdispX, 0);

            this.buttonList[index].button.SetText(showText);
        }

        /// <summary>
        /// 配列に登録されたボタンのタイプを見て、条件に見合わない場合はボタンを非表示にする．
        /// </summary>
        /// <param name="idex">配列のインデックス</param>
        public void SetObjectPermit(int idex)
        {
            // Permit 0 hides the button, 2 keeps it visible but not clickable, and any other
            // value, including 1, leaves it as it is.
            if (this.buttonList[idex].selectPermit == 0)
            {
                var targetButton = this.buttonList[idex].button.transform.gameObject;
                targetButton.SetActive(false);
            }

            if (this.buttonList[idex].selectPermit == 2)
            {
                this.buttonList[idex].button.ButtonComponent.interactable = false;
            }
        }

        public void SetOnDownRegisterButton(int index, Function function)
        {
            // Only permit 1 gets handlers, so hidden and disabled choices never trigger a jump or
            // sound.
            if (this.buttonList[index].selectPermit != 1)
            {
                return;
            }

            // onUp is used rather than onClick. The choice fires on a left release of a press that
            // began on this button, and ButtonController skips onUp for the second click of a
            // multi-click.
            this.buttonList[index].button.onUp.AddListener(() =>
            {
                var uigis = DataBaseHolder.Instance.GetUigis("adv_bg_select");
                // Sound slot 0 is loaded with the click file from the adv_bg_select record, the
                // same record the hover sound reads.
                AudioManager.Instance.TestSysSeSetUp(uigis.uigissndclickfileName, 0);
                AudioManager.Instance.PlaySysSE(0);

                // The jump runs first; Destroy is deferred, so this menu and its buttons remain
                // until the end of the frame.
                function(index);
                Destroy(this.gameObject);
                return;
            });
        }

        public void SetOnEnterRegisterButton(int index, Function function)
        {
            if (this.buttonList[index].selectPermit != 1)
            {
                return;
            }

            this.buttonList[index].button.onEnter.AddListener(() =>
            {
                var uigis = DataBaseHolder.Instance.GetUigis("adv_bg_select");
                AudioManager.Instance.TestSysSeSetUp(uigis.uigissndcursorfilename, 0);
                AudioManager.Instance.PlaySysSE(0);

                // index is this call's parameter captured by the lambda, so each slot's handler
                // reports its own position.
                function(index);
                return;
            });
        }

        /// <summary>
        /// 選択した選択ジャンプ場所のラベルを取得し、シナリオをジャンプする
        /// </summary>
        /// <param name="index">ボタンリストのインデックス</param>
        /// <returns>ボタンリストのラベル名</returns>
        public string GetSelectLable(int index)
        {
            // The steps run in order. First the status flags are set. The script then jumps to the
            // label within the current file, and the wait type and shown text are reset. The
            // message window is reopened if hidden, and only then does the script advance.
            this.resultLabel = this.buttonList[index].selectLabel;

            StatusManager.isNextOrder = true;
            StatusManager.isClickNextOrder = true;
            StatusManager.isScriptWait = false;

            var nowFileName = GameManager.Instance.AdvSystemCore.ScriptParser.nowReadFileName;
            GameManager.Instance.AdvSystemCore.ScriptJump(nowFileName, this.resultLabel);
            StatusManager.UserActionWait = CaltaDex.System.WaitScriptController.UserActionWaitType.None;
            GameManager.Instance.AdvSystemCore.ScriptParser.MessageViewText = string.Empty;

            var messageWindow = AdventureController.GetMessageWindow();
            if (!StatusManager.isShowMessageWindow)
            {
                messageWindow.OpenMessageWindow();
            }

            GameManager.Instance.AdvSystemCore.ScriptProgress();

            // クリック待ちをしてる場合は次の文字表示のクリックイベントを実行させるためにこのタイミングで実行する
            var messageText = AdventureController.GetMessageText();
            this.coroutine = messageText.WaitNextMessage();

            return this.buttonList[index].selectLabel;
        }

        /// <summary>
        /// SetLabel and GetLabel give direct access to resultLabel, which GetSelectLable also sets
        /// to the chosen label.
        /// </summary>
        public void SetLabel(string value)
        {
            this.resultLabel = value;
        }

        public string GetLabel()
        {
            return this.resultLabel;
        }

        public string GetHelpText(int index)
        {
            var helpText = this.buttonList[index].helpText;
            // The help text is logged and returned; the hover lambda discards the return value.
            Debug.Log(this.buttonList[index].helpText);
            return helpText;
        }

        public void RegisterEventButton()
        {
            // Each slot is wired by list position, so GetSelectLable and GetHelpText receive a
            // list index, not a menuIndex.
            for (var i = 0; i < this.buttonList.Count; i++)
            {
                this.SetOnDownRegisterButton(i, this.GetSelectLable);
                this.SetOnEnterRegisterButton(i, this.GetHelpText);
            }
        }

        // インデックスが選択肢追加してないかどうか
        public bool IsSelectionObjectIndex(int index)
        {
            // Returns true when no entry has this menuIndex, false when one exists; an empty list
            // always gives true.
            var result = this.buttonList.Find(x => x.menuIndex == index);
            if (result == null)
            {
                return true;
            }

            return false;
        }

        public ExtensionButton GetExtensionButton(int index)
        {
            // Looks up by menuIndex, not list position, and returns null when nothing matches.
            var result = this.buttonList.Find(x => x.menuIndex == index);
            return result;
        }

        public void SetActiveButtonObjects(bool isActive = false)
        {
            // With the default of false, this hides every button without changing handlers or
            // styling.
            for (int i = 0; i < this.buttonList.Count; i++)
            {
                this.buttonList[i].button.SetActive(isActive);
            }
        }
    }
}
