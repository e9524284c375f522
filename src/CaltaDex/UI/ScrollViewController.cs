/*
 * Drives a ScrollRect built from named children. These are an optional "Scrollbar", a "Viewport"
 * holding "Content" (a GridLayoutGroup) and "CollideArea", and two step buttons, "bar_up" and
 * "bar_down". SetupComponent finds and sets them up, and SetParam configures the grid. AddItem
 * then records each item and turns the step buttons and scrollbar off whenever all rows already
 * fit in the viewport. The step buttons move the scrollbar value by scrollvalue.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


namespace CaltaDex.UI
{
    public class ScrollViewController : UIBaseObjectController
    {
        public enum ButtonType
        {
            bar_up,
            bar_down,
        }
        private ScrollRect scrollRect;
        private List<ButtonController> buttonList = new List<ButtonController>();
        private ScrollbarController scrollbar;
        private UIBaseObjectController viewPort;
        private UIBaseObjectController content;
        private ButtonController collideArea;
        /// <summary>
        /// Mirrors the last state set by SetIntaractive, and starts true before any item is added.
        /// </summary>
        private bool intaractive = true;
        /// <summary>
        /// Only counts rows in AddItem; it does not move or parent the items.
        /// </summary>
        private List<UIBaseObjectController> itemList = new List<UIBaseObjectController>();
        [SerializeField]
        private float scrollvalue = 0.1f;

        public List<ButtonController> ButtonList
        {
            get
            {
                return buttonList;
            }

            private set
            {
                buttonList = value;
            }
        }

        public ScrollbarController ScrollbarController
        {
            get
            {
                return scrollbar;
            }

            private set
            {
                scrollbar = value;
            }
        }

        public ScrollRect ScrollRectComponent
        {
            get
            {
                return scrollRect;
            }

            private set
            {
                scrollRect = value;
            }
        }

        //セットアップ関数
        public void SetupComponent(string lastDirectory, string barName, string bgName)
        {

            scrollRect = GetComponent<ScrollRect>();
            // A Scrollbar child is required only for a scrollable rect. Step buttons still use
            // it, though.
            if (scrollRect.horizontal || scrollRect.vertical)
            {
                // When neither axis scrolls, scrollbar stays null, and SetIntaractive checks for
                // that.
                scrollbar = transform.Find("Scrollbar").GetComponent<ScrollbarController>();
                scrollbar.SetupComponent(lastDirectory, barName, bgName);
            }
            viewPort = scrollRect.transform.Find("Viewport").GetComponent<UIBaseObjectController>();
            //Viewのサイズ0に
            viewPort.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 0);
            content = viewPort.transform.Find("Content").GetComponent<UIBaseObjectController>();
            collideArea = viewPort.transform.Find("CollideArea").GetComponent<ButtonController>();

            // スクロール操作ボタンの設定
            buttonList.Add(transform.Find("bar_up").GetComponent<ButtonController>());
            buttonList.Add(transform.Find("bar_down").GetComponent<ButtonController>());
            foreach (var button in buttonList)
            {
                button.SetupComponent(string.Empty);
            }

            buttonList[(int)ButtonType.bar_up].onUp.AddListener(AddValue);
            buttonList[(int)ButtonType.bar_down].onUp.AddListener(SubValue);
        }
        private void AddValue()
        {
            // Scrollbar.value is clamped to 0 to 1, so repeated steps stop at the ends.
            scrollbar.ScrollbarComponent.value += scrollvalue;
        }

        private void SubValue()
        {
            scrollbar.ScrollbarComponent.value -= scrollvalue;
        }
        public void SetScrollValue(float val)
        {
            scrollvalue = val;
        }

        /// <summary>
        /// すべてのパラメーターのセット
        /// </summary>
        /// <param name="constraintCount"></param>
        /// <param name="spacing"></param>
        /// <param name="viewRect"></param>
        /// <param name="cellSize"></param>
        public void SetParam(int constraintCount, Vector2 spacing, Vector2 viewRect, Vector2 cellSize)
        {
            // Applied directly to the Content grid. viewRect sizes the viewport, and AddItem
            // compares against that size.
            content.GetComponent<GridLayoutGroup>().constraintCount = constraintCount;
            content.GetComponent<GridLayoutGroup>().spacing = spacing;
            content.GetComponent<GridLayoutGroup>().cellSize = cellSize;
            viewPort.SetSize(viewRect);
        }

        /// <summary>
        /// スクロールビューのアイテム追加
        /// </summary>
        /// <param name="item"></param>  
        /// <param name="viewRect"></param>  
        /// <param name="cellSize"></param> 
        public void AddItem(UIBaseObjectController item, Vector2 viewRect, Vector2 cellSize)
        {
            itemList.Add(item);
            collideArea.SetSize(viewRect);
            // A partly filled row counts as a row. For example, 5 items with 2 columns
            // gives 3 rows, and with cell height 100 and spacing y 10, contentY is 320.
            var constraintCount = content.GetComponent<GridLayoutGroup>().constraintCount;
            // constraintCount must be above zero, or this division throws.
            var consCount = (itemList.Count + constraintCount - 1) / constraintCount;
            var contentY = consCount * cellSize.y + Mathf.Max(consCount - 1, 0) * content.GetComponent<GridLayoutGroup>().spacing.y;
            // The height alone decides this, so the check fits vertical grids.
            if (viewPort.GetSize().y >= contentY)
            {
                SetIntaractive(false);
            }
            else
            {
                SetIntaractive(true);
            }
        }

        /// <summary>
        /// アイテムを並び替える
        /// </summary>
        /// <param name="items"></param>
        public void ItemReset(List<UIBaseObjectController> items)
        {
            var index = 0;
            foreach (var item in items)
            {
                // Only indexes below childCount - 1 are assigned. For example, with 5 children
                // only items 0 to 3 are placed.
                if (index < content.transform.childCount - 1) // -1ちょっと分ずらす
                {
                    item.transform.SetSiblingIndex(index);
                }
                index++;
            }
        }

        /// <summary>
        /// アイテムを絞る処理
        /// </summary>
        /// <param name="itemMax">表示する数</param>
        /// <param name="items1">現在表示してるアイテム</param>
        /// <param name="items2">非表示にしたいアイテム</param>
        public void ItemRefine(int itemMax, List<UIBaseObjectController> items1, List<UIBaseObjectController> items2)
        {
            // Items are shown before others are hidden, so an item in both lists ends up hidden.
            foreach (var item in items1)
            {
                item.SetActive(true);
            }
            foreach (var item in items2)
            {
                item.SetActive(false);
            }
        }

        /// <summary>
        /// スクロールビューの操作を制限する処理
        /// </summary>
        /// <param name="flag"></param>
        private void SetIntaractive(bool flag)
        {
            buttonList[(int)ButtonType.bar_up].SetInteractive(flag);
            buttonList[(int)ButtonType.bar_down].SetInteractive(flag);
            if (scrollbar != null)
            {
                scrollbar.SetInteractive(flag);
                // Hides the drag handle by its path under the Scrollbar, which the scrollbar's
                // layout must match.
                scrollbar.ScrollbarComponent.transform.Find("Sliding Area/Handle").gameObject.SetActive(flag);
            }
            intaractive = flag;
        }
        public bool GetIntaractive()
        {
            return intaractive;
        }
        public List<UIBaseObjectController> GetItemList()
        {
            return itemList;
        }
        public UIBaseObjectController GetContent()
        {
            return content;
        }
        public UIBaseObjectController GetViewPort()
        {
            return viewPort;
        }
    }
}
