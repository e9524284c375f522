namespace CaltaDex
{
    /// <summary>
    /// One panel of the visual gallery; a difference of -1 marks a view with nothing seen yet.
    /// </summary>
    public class GalleryVisualList
    {
        public int    galleryCharaValue     ;
        public string galleryImageName      ;
        public string galleryThumbnailImage ;
        public int    galleryViewValue      ;
        public int    galleryViewDefference ;

        public GalleryVisualList(int galleryCharaValue, string galleryImageName, string galleryThumbnailImage, int galleryViewValue, int galleryViewDefference)
        {
            this.galleryCharaValue = galleryCharaValue;
            this.galleryImageName = galleryImageName;
            this.galleryThumbnailImage = galleryThumbnailImage;
            this.galleryViewValue = galleryViewValue;
            this.galleryViewDefference = galleryViewDefference;
        }
    }
}
