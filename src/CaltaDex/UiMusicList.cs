/*
 * Holds one music gallery entry as public fields; the constructor stores every argument except the
 * button index.
 */
namespace CaltaDex
{
    /// <summary>
    /// One bgmmode row as the music gallery and the BGM player read it.
    /// </summary>
    public class UiMusicList
    {
        public string bgmName           ;
        public string bgmFileName       ;
        public bool   bgmHalfwayLoop    ;
        /// <summary>
        /// Stored as passed, with no link to the halfway-loop flag, so it is kept even when that
        /// flag is false.
        /// </summary>
        public int    bgmLoopPosition   ;
        public string bgmTitle          ;
        public int    bgmVolumeValue    ;
        public bool   galleryReadingFlag;

        public UiMusicList(string bgmName, string bgmFileName, bool bgmHalfwayLoop, int bgmLoopPosition, int bgmButtonIndex, string bgmTitle, int bgmVolumeValue, bool galleryReadingFlag)
        {
            this.bgmName = bgmName;
            this.bgmFileName = bgmFileName;
            this.bgmHalfwayLoop = bgmHalfwayLoop;
            this.bgmLoopPosition = bgmLoopPosition;
            this.bgmTitle = bgmTitle;
            this.bgmVolumeValue = bgmVolumeValue;
            this.galleryReadingFlag = galleryReadingFlag;
        }
    }
}
