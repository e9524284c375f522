// Stand-in for Unity's UnityEngine.UI Toggle and ToggleGroup: a left click flips isOn, onValueChanged
// fires on a change, and a group keeps at most one toggle on (and one always on unless
// allowSwitchOff). Toggles join their group while they are active and enabled.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unity's Toggle also flips on a submit event; this one has no ISubmitHandler, so only a click
    /// flips it.
    /// </summary>
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public Graphic graphic;
        public ToggleEvent onValueChanged = new ToggleEvent();

        private ToggleGroup m_Group;
        private bool m_IsOn;

        public ToggleGroup group
        {
            get { return m_Group; }
            set { SetToggleGroup(value, true); }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value, true); }
        }

        public void SetIsOnWithoutNotify(bool value)
        {
            Set(value, false);
        }

        /// <summary>
        /// Unity's OnEnable also snaps graphic to the isOn state; here it only rejoins the group.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            SetToggleGroup(m_Group, false);
        }

        protected override void OnDisable()
        {
            SetToggleGroup(null, false);
            base.OnDisable();
        }

        private void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
        {
            if (m_Group != null)
            {
                m_Group.UnregisterToggle(this);
            }
            if (setMemberValue)
            {
                m_Group = newGroup;
            }
            if (newGroup != null && IsActive())
            {
                newGroup.RegisterToggle(this);
                if (m_IsOn)
                {
                    newGroup.NotifyToggleOn(this);
                }
            }
        }

        // A group that may not be left empty turns the toggle back on; the event then reports on.
        private void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value)
            {
                return;
            }
            m_IsOn = value;
            if (m_Group != null && m_Group.isActiveAndEnabled && IsActive())
            {
                if (m_IsOn || (!m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this, sendCallback);
                }
            }
            // Unity also fades graphic in or out here to show isOn; this stub never touches
            // graphic.
            if (sendCallback)
            {
                onValueChanged.Invoke(m_IsOn);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable())
            {
                isOn = !isOn;
            }
        }
    }

    /// <summary>
    /// Unity's ToggleGroup also has SetAllTogglesOff and GetFirstActiveToggle, which this stub
    /// lacks.
    /// </summary>
    public class ToggleGroup : UIBehaviour
    {
        [NonSerialized] private List<Toggle> m_Toggles;

        public bool allowSwitchOff { get; set; }

        private List<Toggle> Toggles
        {
            get { return m_Toggles ?? (m_Toggles = new List<Toggle>()); }
        }

        protected override void Start()
        {
            EnsureValidState();
            base.Start();
        }

        protected override void OnEnable()
        {
            EnsureValidState();
            base.OnEnable();
        }

        public void RegisterToggle(Toggle toggle)
        {
            if (!Toggles.Contains(toggle))
            {
                Toggles.Add(toggle);
            }
        }

        public void UnregisterToggle(Toggle toggle)
        {
            Toggles.Remove(toggle);
        }

        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            if (toggle == null || !Toggles.Contains(toggle))
            {
                throw new ArgumentException(string.Format("Toggle {0} is not part of ToggleGroup {1}", toggle, this));
            }
            for (int i = 0; i < Toggles.Count; i++)
            {
                if (Toggles[i] == toggle)
                {
                    continue;
                }
                if (sendCallback)
                {
                    Toggles[i].isOn = false;
                }
                else
                {
                    Toggles[i].SetIsOnWithoutNotify(false);
                }
            }
        }

        // Turns the first toggle on when none may be off, and leaves only the first of several on.
        public void EnsureValidState()
        {
            if (!allowSwitchOff && !AnyTogglesOn() && Toggles.Count != 0)
            {
                Toggles[0].isOn = true;
                NotifyToggleOn(Toggles[0]);
            }
            Toggle[] active = ActiveToggles().ToArray();
            for (int i = 1; i < active.Length; i++)
            {
                active[i].isOn = false;
            }
        }

        public bool AnyTogglesOn()
        {
            return Toggles.Find(t => t.isOn) != null;
        }

        public IEnumerable<Toggle> ActiveToggles()
        {
            return Toggles.Where(t => t.isOn);
        }
    }
}
