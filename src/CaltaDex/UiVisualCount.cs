namespace CaltaDex
{
    /// <summary>
    /// How many images one view of a character has and how many of them were seen; a view value
    /// of -1 holds the character's number of views (LoadDatabase.GetVisualCount).
    /// </summary>
    public class UiVisualCount
    {
        public int countCharaValue  ;
        public int countViewValue   ;
        public int countAllValue    ;
        public int countViewingValue;

        public UiVisualCount(int countCharaValue, int countViewValue, int countAllValue, int countViewingValue)
        {
            this.countCharaValue = countCharaValue;
            this.countViewValue = countViewValue;
            this.countAllValue = countAllValue;
            this.countViewingValue = countViewingValue;
        }
    }
}
