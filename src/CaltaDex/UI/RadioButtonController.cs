/*
 * Builds a radio group from child ToggleButtonControllers, keeping them in buttonList, which
 * defines their indexes. SetupComponent sizes each toggle to its sprite, joins it to the
 * serialized ToggleGroup, and turns the first toggle on. Index-based listener helpers,
 * active-toggle queries and reordering all work through buttonList. ShuffleButtonList randomizes
 * this order and ShuffleResetButtonList sorts it back by name, and both also set each button's
 * sibling index and IndexValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CaltaDex.UI
{
    public class RadioButtonController : UIBaseObjectController
    {
        /// <summary>
        /// The group that keeps at most one member on, assigned in the Inspector.
        /// GetActiveToggleIndex returns -1 when it is missing.
        /// </summary>
        [SerializeField] private ToggleGroup toggleGroup;

        /// <summary>
        /// Created in Awake, so it exists before any setup call.
        /// </summary>
        private List<ToggleButtonController> buttonList;

        public List<ToggleButtonController> ToggleButtonList
        {
            get
            {
                return buttonList;
            }
        }

        public ToggleGroup Group
        {
            get
            {
                return toggleGroup;
            }
        }

        /// <summary>
        /// Callback that receives the position a button had in buttonList when the callback was
        /// registered.
        /// </summary>
        public delegate void Function(int index);

        public enum RadioToggle
        {
            On,
            Off
        }
        
        protected override void Awake()
        {
            buttonList = new List<ToggleButtonController>();
        }

        // ラジオボタンのセットアップ関数
        public override void SetupComponent(string imageUIName)
        {
        }

        // ラジオボタンのセットアップ関数
        public override void SetupComponent(string[] imageUINames)
        {
            base.SetupComponent(imageUINames);

            // TOGGLEを取得して初期設定
            var buttons = base.GetComponentsInChildren<ToggleButtonController>(true);
            var rect = GetComponent<RectTransform>();
            for (int i = 0, max = buttons.Length; i < max; i++)
            {
                string imageName = string.Empty;
                if (i < imageUINames.Length)
                {
                    imageName = imageUINames[i];
                }
                buttons[i].SetupComponent(imageName);
                RegisterButtonToggleGroup(rect, buttons[i]);

                // 最初の要素をオンにする（Default）
                if (i == 0)
                {
                    // Turned on after the first button joins the group, so the group starts with a
                    // selected member.
                    buttons[i].ToggleComponent.isOn = true;
                }
            }
        }

        public void SetAddListener(UnityAction<bool> method)
        {
            for (int i = 0; i < buttonList.Count; i++)
            {
                buttonList[i].ToggleComponent.onValueChanged.AddListener(method);
            }
        }

        /// <summary>
        /// Element i goes to buttonList[i], so the array must not be longer than the list.
        /// </summary>
        public void SetAddListener(UnityAction<bool>[] mehod)
        {
            for (int i = 0; i < mehod.Length; i++)
            {
                buttonList[i].ToggleComponent.onValueChanged.AddListener(mehod[i]);
            }
        }

        public void SetOnDownRegisterButton(int index, Function function)
        {
            // An index outside the list is ignored and nothing is registered.
            if (index < 0 || buttonList.Count <= index)
            {
                return;
            }
            // The lambda captures the index at registration time, so after ShuffleButtonList the
            // callback still reports the old position.
            buttonList[index].onDown.AddListener(() => function(index));
        }

        public void SetOnUpRegisterButton(int index, Function function)
        {
            if (index < 0 || buttonList.Count <= index)
            {
                return;
            }
            buttonList[index].onUp.AddListener(() => function(index));
        }

        public void RegisterButtonToggleGroup(ToggleButtonController button)
        {
            RectTransform rect = GetComponent<RectTransform>();
            RegisterButtonToggleGroup(rect, button);
        }
        public void RegisterButtonGroup(ToggleButtonController button)
        {
            RectTransform rect = GetComponent<RectTransform>();
            RegisterButtonToggleGroup(rect, button);
        }

        // ボタンをトグルグループに登録する関数
        public void RegisterButtonToggleGroup(RectTransform rect, ToggleButtonController button)
        {
            // When the target graphic has an Image, the toggle, the image and the check graphic
            // are all sized to the sprite's pixel rect, so the Image needs a sprite.
            var image = button.ToggleComponent.targetGraphic.GetComponent<Image>();
            if (image)
            {
                float width = image.sprite.rect.width;
                float height = image.sprite.rect.height;

                var vec3 = new Vector2(width, height);
                button.gameObject.GetComponent<RectTransform>().sizeDelta = vec3;
                image.GetComponent<RectTransform>().sizeDelta = vec3;
                button.ToggleComponent.graphic.GetComponent<RectTransform>().sizeDelta = vec3;
            }

            button.SetToggleGroup(toggleGroup);
            buttonList.Add(button);
        }

        // チェックを確認する
        public void CheckToggle()
        {
            var toggle = base.GetComponentInChildren<Toggle>();
            //Active, On関係なく、有効なもの
            Debug.Log(toggleGroup.AnyTogglesOn());

            //Activeで有効なもの
            if (toggleGroup.AnyTogglesOn())
            {
                toggle = toggleGroup.ActiveToggles().FirstOrDefault();
                Debug.Log(toggle.name);
            }
        }

        // ActiveになっているToggle取得
        public Toggle GetActive()
        {
            // The first toggle that is on in the group, or null when none is on.
            Toggle activeToggles = toggleGroup.ActiveToggles().FirstOrDefault();
            return activeToggles;
        }

        /// <summary>
        /// ActiveになっているToggleのIndex取得
        /// </summary>
        public int GetActiveToggleIndex()
        {
            if (toggleGroup == null)
            {
                return -1;
            }
            if (GetActive() == null)
            {
                return -1;
            }
            // The match is by GameObject name, so the first button with a duplicate name wins, and
            // a name not found gives -1.
            var selectedName = GetActive().name;

            int index = -1;
            for (int i = 0; i < buttonList.Count; i++)
            {
                if (buttonList[i].name == selectedName)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// Activeになっているトグルのコンポーネントを取得
        /// </summary>
        public ToggleButtonController GetActiveToggleComponent()
        {
            // Needs a toggle that is on, because GetActive returns null otherwise. Buttons are
            // matched by name as in GetActiveToggleIndex.
            var selectedName = GetActive().name;

            ToggleButtonController controller = null;
            for (int i = 0; i < buttonList.Count; i++)
            {
                if (buttonList[i].name == selectedName)
                {
                    controller = buttonList[i];
                    break;
                }
            }
            return controller;
        }

        /// <summary>
        /// Interactableなもののみ取得
        /// </summary>
        public ToggleButtonController[] GetOnInteractableToggle()
        {
            List<ToggleButtonController> toggleButtonList = new List<ToggleButtonController>();

            for (int i = 0; i < buttonList.Count; i++)
            {
                // 操作できないオブジェクトならスキップ
                if (!buttonList[i].ToggleComponent.IsInteractable())
                {
                    continue;
                }
                toggleButtonList.Add(buttonList[i]);
            }
            Debug.Log(toggleButtonList.Count);
            return toggleButtonList.ToArray();
        }
        public bool IsInteractable(ToggleButtonController button)
        {
            // Reads only the Toggle's own interactable flag, unlike the group-aware check above.
            Toggle toggle = button.gameObject.GetComponent<Toggle>();
            return toggle.interactable;
        }





        public ToggleButtonController GetToggleButton(int index)
        {
            return buttonList[index];
        }

        /// <summary>
        /// ボタンリストをシャッフルする処理
        /// </summary>
        public void ShuffleButtonList()
        {
            // シャッフル処理
            for (int i = 0; i < buttonList.Count; i++)
            {
                // Swaps position i with a random index in [i, Count). Range with ints excludes the
                // upper bound.
                int random = UnityEngine.Random.Range(i, buttonList.Count);
                // Fisher–Yates swap, which makes every order equally likely. With Count 3, i = 0
                // picks from 0 to 2, i = 1 from 1 to 2, and i = 2 swaps with itself.
                var tmp = buttonList[random];
                buttonList[random] = buttonList[i];
                buttonList[i] = tmp;
            }
            // ボタンの順序整列
            for (int i = 0; i < buttonList.Count; i++)
            {
                // Makes the visible order and IndexValue follow the new list order.
                buttonList[i].transform.SetSiblingIndex(i);
                buttonList[i].IndexValue = i;
            }
        }

        /// <summary>
        /// シャッフルした後にもdefaultに戻す用
        /// UIじゃなくしたので
        /// </summary>
        public void ShuffleResetButtonList()
        {
            //lambda関数（ラムダ関数）
            buttonList.Sort((a, b) => Compare.NumberString(a.name, b.name));

            int index = 0;
            foreach (var button in buttonList)
            {
                // Moving each button in sorted order to index Count - 1 lines them up in sorted
                // order when they are the parent's only children.
                button.transform.SetSiblingIndex(buttonList.Count - 1);
                button.IndexValue = index;
                index++;
            }
        }

    }
}
