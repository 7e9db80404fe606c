using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace EXIFDateChanger.Conversion
{
    /// <summary>
    /// Finds a date, and the time that directly follows it, in text such as a file name.
    /// </summary>
    public static class DateTimeRoutines
    {
        /// <summary>
        /// How a date with the year last is read: EU day first, UK month first.
        /// </summary>
        public enum DateTimeFormat
        {
            UK,
            EU
        }

        // A date with the year first (20200102, 2020-01-02) or last (03-02-2020, with a and b in
        // the order the format gives), then an optional time of day (101010, 10.10.10).
        private static readonly Regex DatePattern = new Regex(
            @"(?<!\d)(?:(?<y>\d{4})(?<m>\d{2})(?<d>\d{2})" +
            @"|(?<y>\d{4})(?<s>[-_./ ])(?<m>\d{1,2})\k<s>(?<d>\d{1,2})" +
            @"|(?<a>\d{1,2})(?<s>[-_./ ])(?<b>\d{1,2})\k<s>(?<y>\d{4}))(?!\d)" +
            @"(?:[ _T-]?(?<H>\d{2})[.:-]?(?<M>\d{2})[.:-]?(?<S>\d{2})(?!\d))?");

        /// <summary>
        /// True when the text holds a real date; the first one found is given, at midnight when no
        /// time follows it.
        /// </summary>
        public static bool TryParseDateOrTime(string text, DateTimeFormat format, out DateTime dateTime)
        {
            foreach (Match match in DatePattern.Matches(text))
            {
                string day = match.Groups["d"].Value, month = match.Groups["m"].Value;
                if (match.Groups["a"].Success)
                {
                    day = format == DateTimeFormat.EU ? match.Groups["a"].Value : match.Groups["b"].Value;
                    month = format == DateTimeFormat.EU ? match.Groups["b"].Value : match.Groups["a"].Value;
                }
                string time = match.Groups["H"].Success
                    ? match.Groups["H"].Value + ":" + match.Groups["M"].Value + ":" + match.Groups["S"].Value
                    : "00:00:00";
                if (DateTime.TryParseExact(match.Groups["y"].Value + "-" + month + "-" + day + " " + time, "yyyy-M-d HH:mm:ss",
                        CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime))
                    return true;
            }
            dateTime = DateTime.MinValue;
            return false;
        }
    }
}
