/*
 * Forwards replay-mode commands to one ReplayMode instance. Each of the four methods creates that
 * instance on first use, so they can be called in any order, and every later call reaches the same
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CaltaDex.UI;

namespace CaltaDex.System
{
    /// <summary>
    /// リプレイモードの制御クラス
    /// </summary>
    public class ReplayModeWrapper
    {
        private ReplayMode replayMode = null;

        public ReplayModeWrapper()
        {
        }

        public void ReplaySet(string labelName)
        {
            if (replayMode == null)
            {
                replayMode = new ReplayMode();
            }
            replayMode.ReplaySet(labelName);
        }

        public void ReplayEnd()
        {
            if (replayMode == null)
            {
                replayMode = new ReplayMode();
            }

            replayMode.ReplayEnd();
        }

        /// <summary>
        /// Even a read creates the ReplayMode if none exists yet.
        /// </summary>
        public bool GetReplayMode()
        {
            if (replayMode == null)
            {
                replayMode = new ReplayMode();
            }

            return replayMode.GetReplayMode();
        }

        public void SetReplayMode(bool isValue)
        {
            if (replayMode == null)
            {
                replayMode = new ReplayMode();
            }

            replayMode.SetReplayMode(isValue);
        }
    }
}
