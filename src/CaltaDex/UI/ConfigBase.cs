/*
 * Abstract base for config screen sections. Subclasses implement Initialize, ChangeParameter and
 * ResetParameter, and share the config/ directory name and an image limit of 10.
 */
using UnityEngine;
using UnityEngine.UI;
using CaltaDex.AdvSystem;
using DG.Tweening;

namespace CaltaDex.UI
{
    /// <summary>
    /// config画面
    /// </summary>
    public abstract class ConfigBase : MonoBehaviour
    {
        public const string LastDirectryName = "config/";

        public const int ConfigImageMax = 10;

        public abstract void Initialize();

        public abstract void ChangeParameter();

        public abstract void ResetParameter();
    }
}
