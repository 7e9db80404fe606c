namespace EXIFDateChanger.EXIFTool
{
    public static class ExifUtils
    {
        /// <summary>
        /// Wraps a tag value in double quotes, as in -AllDates="2020:01:02 10:10:10".
        /// </summary>
        public static string QuoteString(string value)
        {
            return "\"" + value + "\"";
        }
    }
}
