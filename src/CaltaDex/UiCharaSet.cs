namespace CaltaDex
{
    /// <summary>
    /// The gallery's current character choice: the mode and the character value of each mode.
    /// </summary>
    public class UiCharaSet
    {
        public CharaSetMode charaSetMode;
        public int[] charaSetValue = new int[(int)CharaSetMode.Max];
    }
}
