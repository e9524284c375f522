using System;

namespace CaltaDex
{
    /// <summary>
    /// The number of entries of each gallery, indexed by GalleryMode.
    /// </summary>
    public class UiGalleryCount
    {
        public int[] countAllValue;

        public void Setup()
        {
            countAllValue = new int[Enum.GetValues(typeof(GalleryMode)).Length];
        }

        public void SetParam(GalleryMode galleryMode, int countValue, int pageValue)
        {
            countAllValue[(int)galleryMode] = countValue;
        }
    }
}
