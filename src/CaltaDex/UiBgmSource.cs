namespace CaltaDex
{
    /// <summary>
    /// One bgmmode row picked for the title (title_call), as LoadDatabase.GetUiBgm builds it.
    /// </summary>
    public class UiBgmSource
    {
        public string bgmfilename    ;
        public int    bgmloopposition;
        public bool   bgmistiltecall ;

        public UiBgmSource(int bgmbuttonindex, string bgmfilename, bool bgmhalfwayloop, int bgmloopposition, int bgmvolumevalue, bool bgmistiltecall)
        {
            this.bgmfilename = bgmfilename;
            this.bgmloopposition = bgmloopposition;
            this.bgmistiltecall = bgmistiltecall;
        }
    }
}
