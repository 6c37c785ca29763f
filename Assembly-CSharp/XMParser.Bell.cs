//class XMParser: escape sequences

public partial class XMParser
{
    /// <summary>
    /// Called with the position just past a backslash: returns the character there as it is
    /// (so "\<", "\>", "\"" and "\\" give plain '<', '>', '"' and '\') and steps past it. At
    /// the end of the text there is none and the result is 0.
    /// </summary>
    private char ReadBellCharacter( ParseParam parseParam )
    {
        if ( parseParam.IsValidPos() == false ) return (char)0;

        char c = parseParam.GetCurChar();
        parseParam.StepNextPos();
        return c;
    }
}
