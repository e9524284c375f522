namespace CaltaDex
{
    /// <summary>
    /// One voice sample of a character's voice test: its file name and the folder it is in.
    /// </summary>
    public class UiVoiceTest
    {
        public string testFileRootPath;
        public string testFileName    ;

        public UiVoiceTest(int testGroupValue, string testFileRootPath, string testFileName)
        {
            this.testFileRootPath = testFileRootPath;
            this.testFileName = testFileName;
        }
    }
}
