namespace dalbelix.data
{
    /// <summary>
    /// DALBELIXHelper's text helpers, called on the string itself.
    /// </summary>
    public static class StringExt
    {
        public static string translitString(this string inputString, int state = 0)
        {
            return DALBELIXHelper.translitString(inputString, state);
        }
    }
}
