/*
 * Holds one visual gallery entry as public fields; the constructor stores all six arguments
 * unchanged.
 */
namespace CaltaDex
{
    /// <summary>
    /// One cgmode row of the visual gallery, with its read flag.
    /// </summary>
    public class UiVisualList
    {
        public int    visualCharaValue     ;
        public string visualImageName      ;
        public string visualThumbnailImage ;
        public int    visualViewValue      ;
        public int    visualViewDefference ;
        public bool   galleryReadingFlag   ;

        /// <summary>
        /// No argument is checked, so null names and any view numbers are stored exactly as given.
        /// </summary>
        public UiVisualList(int visualCharaValue, string visualImageName, string visualThumbnailImage, int visualViewValue, int visualViewDefference, bool galleryReadingFlag)
        {
            this.visualCharaValue = visualCharaValue;
            this.visualImageName = visualImageName;
            this.visualThumbnailImage = visualThumbnailImage;
            this.visualViewValue = visualViewValue;
            this.visualViewDefference = visualViewDefference;
            this.galleryReadingFlag = galleryReadingFlag;
        }
    }
}
