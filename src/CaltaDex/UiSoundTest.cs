namespace CaltaDex
{
    /// <summary>
    /// One SE, system SE or ambient SE row offered by the sound test.
    /// </summary>
    public class UiSoundTest
    {
        public SoundTableType type       ;
        public string         fileName   ;
        public int            sampleValue;

        public UiSoundTest(SoundTableType type, string fileName, int volumeValue, int sampleValue)
        {
            this.type = type;
            this.fileName = fileName;
            this.sampleValue = sampleValue;
        }
    }
}
