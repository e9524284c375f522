/*
 * Cycles through several child buttons so that exactly one is visible at a time, acting as a
 * multi-state toggle. SetupComponent must run first: it collects the child ButtonControllers,
 * shows only the first, and wires each button's release to Toggle_ValueChanged. Each release then
 * hides the current button and shows the next one, wrapping to the first, and raises
 * onValueChanged. SetIsChange can suspend this cycling while callers still receive the button
 * events they registered through the SetButton* helpers.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

namespace CaltaDex.UI
{
    public class MultiToggleButtonController : UIBaseObjectController
    {
        string[] MultiToggleUIName = new string[]
        {
             "noRepeat",
             "allRepeat",
             "choiceRepeat",   
        };
        string menuUIName = "multiToggle";
        /// <summary>
        /// Filled by SetupComponent and null before it, so every member that indexes it needs setup
        /// first.
        /// </summary>
        ButtonController[] multiToggleButtons;
        public UnityEvent onValueChanged = new UnityEngine.Events.UnityEvent();
        /// <summary>
        /// Index of the one visible button, kept in the range 0 to ButtonNum - 1 by
        /// ChangeToggleButton.
        /// </summary>
        int currentButtonIndex = 0;
        /// <summary>
        /// While true, releases do not advance the state and onValueChanged is not raised.
        /// </summary>
        bool isChange = false;
        public ButtonController[] MultiToggleButtons
        {
            get
            {
                return multiToggleButtons;
            }
        }
        public int ButtonNum
        {
            get
            {
                return multiToggleButtons.Length;
            }
        }
        protected override void Start()
        {
        }
        void Update()
        {
        }
        //多状態ボタンのセットアップ関数
        public override void SetupComponent(string[] imageUINames)
        {
            base.SetupComponent(imageUINames);
            // Called without includeInactive, this finds only children active at this moment, and
            // their hierarchy order sets the state order.
            multiToggleButtons = this.gameObject.GetComponentsInChildren<ButtonController>();
            currentButtonIndex = 0;
            for (int i = 0; i < multiToggleButtons.Length; i++)
            {
                multiToggleButtons[i].SetActive(false);
                if (i == 0)
                {
                    multiToggleButtons[i].SetActive(true);
                }
                // Image names are matched to buttons by position, and buttons beyond the end of
                // the array get an empty name.
                string imageName = string.Empty;
                if (i < imageUINames.Length)
                {
                    imageName = imageUINames[i];
                }
                multiToggleButtons[i].SetupComponent(imageName);
                // Hooks the state change to onUp, so the state advances on release rather than on
                // press.
                multiToggleButtons[i].onUp.AddListener(this.Toggle_ValueChanged);
            }
        }
        /// <summary>
        /// トグルボタンのイベント関数
        /// </summary>
        public void Toggle_ValueChanged()
        {
            if (isChange)
            {
                return;
            }
            // The state advances before listeners are told, so handlers that read
            // GetActiveButtonIndex see the new state.
            ChangeToggleButton();
            this.onValueChanged.Invoke();
        }

        /// <summary>
        /// マルチボタンの状態変更
        /// </summary>
        public void ChangeToggleButton()
        {
            // Hides the old button and shows the new one. For example, with 3 buttons at index 2
            // the index becomes 3, which wraps to 0.
            GetActiveButton().SetActive(false);
            currentButtonIndex++;
            if (currentButtonIndex >= ButtonNum)
            {
                currentButtonIndex = 0;
            }
            GetActiveButton().SetActive(true);
        }

        /// <summary>
        /// 現在のボタンの状態の取得
        /// </summary>
        public int GetActiveButtonIndex()
        {
            return currentButtonIndex;
        }

        /// <summary>
        /// 現在のButtonController取得
        /// </summary>
        public ButtonController GetActiveButton()
        {
            return multiToggleButtons[currentButtonIndex];
        }

        /// <summary>
        /// ボタンイベントの設定
        /// </summary>
        public void SetButtonEvent(params UnityAction[] actions)
        {
            // Takes positional actions in the order down, enter, exit, so fewer than three
            // arguments throws. A null entry skips that event.
            UnityAction downAction = actions[0];
            UnityAction enterAction = actions[1];
            UnityAction exitAction = actions[2];
            for (int i = 0; i < multiToggleButtons.Length; i++)
            {
                if (downAction != null)
                {
                    // The "down" action is attached to onUp, the same event that drives the state
                    // change.
                    multiToggleButtons[i].onUp.AddListener(downAction);
                }
                if (enterAction != null)
                {
                    multiToggleButtons[i].onEnter.AddListener(enterAction);
                }
                if (exitAction != null)
                {
                    multiToggleButtons[i].onExit.AddListener(exitAction);
                }
            }
        }

        /// <summary>
        /// マルチボタン用のボタンダウン処理登録関数
        /// </summary>
        public void SetButtonDownEvent(UnityAction action)
        {
            for (int i = 0; i < multiToggleButtons.Length; i++)
            {
                // Also attaches to onUp, matching SetButtonEvent.
                multiToggleButtons[i].onUp.AddListener(action);
            }
        }

        /// <summary>
        /// マルチボタン用のボタンエンター処理登録関数
        /// </summary>
        public void SetButtonEnterEvent(UnityAction action)
        {
            for (int i = 0; i < multiToggleButtons.Length; i++)
            {
                multiToggleButtons[i].onEnter.AddListener(action);
            }
        }

        /// <summary>
        /// マルチボタン用のボタンエクジット処理登録関数
        /// </summary>
        public void SetButtonExitEvent(UnityAction action)
        {
            for (int i = 0; i < multiToggleButtons.Length; i++)
            {
                multiToggleButtons[i].onExit.AddListener(action);
            }
        }
        /// <summary>
        /// ボタンのOnEnterの登録
        /// </summary>
        public void SetOnEnterAddListener(UnityAction method, ButtonController buttonObject)
        {
            buttonObject.onEnter.AddListener(method);
        }
        /// <summary>
        /// ボタンのOnDownの登録
        /// </summary>
        public void SetOnDownAddListenr(UnityAction method, ButtonController buttonObject)
        {
            // Unlike SetButtonDownEvent, this uses the button's onDown event.
            buttonObject.onDown.AddListener(method);
        }
        /// <summary>
        /// ボタンのOnExitの登録
        /// </summary>
        public void SetOnExitAddListenr(UnityAction method, ButtonController buttonObject)
        {
            buttonObject.onExit.AddListener(method);
            // Each call adds another listener that clears the EventSystem selection when the
            // pointer leaves.
            buttonObject.onExit.AddListener(
                () =>
                {
                    // ボタンの選択状態を解除する
                    EventSystem.current.SetSelectedGameObject(null);
                });
        }

        public void SetActive(int index, bool isActive)
        {
            // Switches the child's GameObject directly, which bypasses the
            // ButtonController.SetActive used for cycling.
            multiToggleButtons[index].gameObject.SetActive(isActive);
        }
        public void SetReflectionSprite(int index, UIImageState state)
        {
            // Chooses one sprite from the requested state and then sets it as the image, pressed
            // and highlighted sprites alike, so the button looks the same whatever the pointer
            // does. Off keeps the current image sprite. A state not listed leaves nextSprite null
            // and clears the image.
            Sprite nextSprite = null;
            switch (state)
            {
                case UIImageState.Off:
                    nextSprite = multiToggleButtons[index].ButtonComponent.image.sprite;
                    break;

                case UIImageState.On:

                    nextSprite = multiToggleButtons[index].ButtonComponent.spriteState.pressedSprite;
                    break;

                case UIImageState.Over:
                    var tmp = nextSprite = multiToggleButtons[index].ButtonComponent.spriteState.highlightedSprite;
                    break;
                default:
                    break;
            }
            multiToggleButtons[index].ButtonComponent.image.sprite = nextSprite;
            SpriteState st = new SpriteState();
            st.pressedSprite = nextSprite;
            st.highlightedSprite = nextSprite;
            st.highlightedSprite = nextSprite;
            multiToggleButtons[index].ButtonComponent.spriteState = st;
        }

        public void SetIsChange(bool value)
        {
            isChange = value;
        }

    }
}
