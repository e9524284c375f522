/// <summary>
/// Gives Visual Basic style substring helpers over String.Substring, with one-based start
/// positions, and with lengths that run past the end cut down to the string.
/// </summary>
public class VBStrings
{
    public VBStrings()
    {
    }

    //
    // Leftメソッド
    //
    public static string Left(string stTarget, int iLength)
    {
        if (iLength <= stTarget.Length)
        {
            return stTarget.Substring(0, iLength);
        }
        else
        {
            return stTarget;
        }
    }

    //
    // Midメソッド(1)
    //
    public static string Mid(string stTarget, int iStart)
    {
        if (iStart <= stTarget.Length)
        {
            // iStart is one-based: Mid("abcde", 2) returns "bcde", and a start past the length
            // gives an empty string.
            return stTarget.Substring(iStart - 1);
        }
        else
        {
            return string.Empty;
        }
    }

    //
    // Midメソッド(2)
    //
    public static string Mid(string stTarget, int iStart, int iLength)
    {
        if (iStart <= stTarget.Length)
        {
            // The last wanted position is iStart + iLength - 1: Mid("abcde", 2, 3) returns "bcd",
            // while Mid("abcde", 4, 5) asks for position 8 and returns the rest, "de".
            if (iStart + iLength - 1 <= stTarget.Length)
            {
                return stTarget.Substring(iStart - 1, iLength);
            }
            else
            {
                return stTarget.Substring(iStart - 1);
            }
        }
        else
        {
            return string.Empty;
        }
    }

    //
    // Rightメソッド
    //
    public static string Right(string stTarget, int iLength)
    {
        if (iLength <= stTarget.Length)
        {
            // Right("abcde", 2) takes from index 3, giving "de".
            return stTarget.Substring(stTarget.Length - iLength);
        }
        else
        {
            return stTarget;
        }
    }
}
