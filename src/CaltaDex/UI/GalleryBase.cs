/*
 * Abstract base for the gallery pages. It holds each page's view list, its current 0-based page
 * index and its character tab, and declares the initialization, thumbnail, count and reset
 * operations that every page implements.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using CaltaDex.System;

namespace CaltaDex.UI
{
    public abstract class GalleryBase : UIBaseObjectController
    {

        public List<GalleryViewController> GalleryViewList { get; protected set; }

        public int CurrentPage { get; set; }

        public RadioButtonController characterTab;

        public abstract void Initialize();
        public abstract void ChangeThumbnailSprite(int characterValue);
        public abstract int GetReleaseCount();
        public abstract int GetTotalCount();
        public abstract void ParameterReset(int selectCharaId);

    }
}
