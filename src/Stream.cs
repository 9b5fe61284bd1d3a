namespace Common
{
    /// <summary>
    /// Stream keyword constants. STREAM holds the prefix shared by the keyword STREAM and its short
    /// form STRM, so a name that starts with it is a stream whichever form the file uses.
    /// </summary>
    public static class CStream
    {
        public static readonly string STREAM = "STR";
    }
}
