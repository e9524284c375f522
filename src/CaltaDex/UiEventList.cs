/*
 * Holds one event gallery entry as public fields; the constructor stores six of its eight
 * arguments and ignores the title and scene text.
 */
namespace CaltaDex
{
    /// <summary>
    /// One rpmode row of the event (replay) gallery, with its read flag.
    /// </summary>
    public class UiEventList
    {
        public int    eventCharaValue     ;
        public string eventLabelName      ;
        public string eventScriptName     ;
        public string eventThumbnailImage ;
        public int    eventViewValue      ;
        /// <summary>
        /// Set once by the constructor; nothing in this class updates it afterwards.
        /// </summary>
        public bool   galleryReadingFlag  ;

        public UiEventList(int eventCharaValue, string eventLabelName, string eventScriptName, string eventTitleName, string eventSceneText, string eventThumbnailImage, int eventViewValue, bool galleryReadingFlag)
        {
            this.eventCharaValue = eventCharaValue;
            this.eventLabelName = eventLabelName;
            this.eventScriptName = eventScriptName;
            this.eventThumbnailImage = eventThumbnailImage;
            this.eventViewValue = eventViewValue;
            this.galleryReadingFlag = galleryReadingFlag;
        }
    }
}
