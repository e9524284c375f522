/*
 * Keeps one help label in sync with pointer enter and exit events on buttons, toggles and sliders.
 * SetupComponent must run before any other method, because it finds the label under the child
 * "HelpWindowText" and resets ExitText to null. Each SetEnter/SetExit method only adds closures to
 * the controller's events, and those closures write the label when the events fire. ExitText
 * decides which exit closure SetEnterShowText adds.
 */
using CaltaDex.System;
using UnityEngine;

using TMPro;

namespace CaltaDex.UI
{
    public class HelpWindowText : UIBaseObjectController
    {
        /// <summary>
        /// Null until SetupComponent runs, so every listener added earlier would throw when its
        /// event fires.
        /// </summary>
        public TextMeshProUGUI helpWindowText {
            get;
            private set;
        }
        /// <summary>
        /// Null means an exit restores the enter text. In the other branch the closure reads this
        /// property when the exit fires, so later changes still reach listeners that were already
        /// added.
        /// </summary>
        public string ExitText {
            get;
            set;
        }
        public override void SetupComponent(string imageUIName)
        {
            base.SetupComponent(imageUIName);

            ExitText = null;
            // If no child has this name, Find returns null and the GetComponent call throws.
            helpWindowText = transform.Find("HelpWindowText").GetComponent<TextMeshProUGUI>();
        }

        public void SetShowText(string text)
        {
            helpWindowText.text = text;
        }

        /// <summary>
        /// Adds listeners and never removes them, so calling it twice on one control stacks
        /// duplicate closures. With ExitText null, leaving the control keeps the same text on the
        /// label.
        /// </summary>
        public void SetEnterShowText(string text, ButtonController obj)
        {
            obj.onEnter.AddListener(() =>
            {
                helpWindowText.text = text;
            });

            if (ExitText == null)
            {
                obj.onExit.AddListener(() =>
                {
                    helpWindowText.text = text;
                });
            }
            else
            {
                obj.onExit.AddListener(() =>
                {
                    helpWindowText.text = ExitText;
                });
            }
        }

        /// <summary>
        /// Same wiring as the ButtonController overload, for toggle buttons.
        /// </summary>
        public void SetEnterShowText(string text, ToggleButtonController obj)
        {
            obj.onEnter.AddListener(() =>
            {
                helpWindowText.text = text;
            });

            if (ExitText == null)
            {
                obj.onExit.AddListener(() =>
                {
                    helpWindowText.text = text;
                });
            }
            else
            {
                obj.onExit.AddListener(() =>
                {
                    helpWindowText.text = ExitText;
                });
            }
        }

        /// <summary>
        /// Same wiring as the ButtonController overload, for sliders.
        /// </summary>
        public void SetEnterShowText(string text, SliderController obj)
        {
            obj.onEnter.AddListener(() =>
            {
                helpWindowText.text = text;
            });

            if (ExitText == null)
            {
                obj.onExit.AddListener(() =>
                {
                    helpWindowText.text = text;
                });
            }
            else
            {
                obj.onExit.AddListener(() =>
                {
                    helpWindowText.text = ExitText;
                });
            }
        }

        /// <summary>
        /// Adds only an exit listener. If SetEnterShowText already added one to the same control,
        /// both run on exit, and the one that runs last decides the label.
        /// </summary>
        public void SetExitShowText(string text, ButtonController obj)
        {
            obj.onExit.AddListener(() =>
            {
                helpWindowText.text = text;
            });
        }

        public void SetExitShowText(string text, ToggleButtonController obj)
        {
            obj.onExit.AddListener(() =>
            {
                helpWindowText.text = text;
            });
        }

        public void SetExitShowText(string text, SliderController obj)
        {
            obj.onExit.AddListener(() =>
            {
                helpWindowText.text = text;
            });
        }
    }
}
