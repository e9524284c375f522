/*
 * Declares a serializable character set mode with a trailing Max member, and the gallery display
 * modes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using CaltaDex;
using CaltaDex.UI;

namespace CaltaDex
{
    [global::System.Serializable]
    public enum CharaSetMode
    {
        None,
        Visual,
        Event,
        Max
    }

    public enum GalleryMode
    {
        Visual,
        Event,
        BGM
    }
}
