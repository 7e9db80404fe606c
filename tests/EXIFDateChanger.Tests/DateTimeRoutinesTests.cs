/*
 * These tests check that DateTimeRoutines takes the first real date in a file name, along with a
 * time directly after it. A month of 13 gives no date. A date with the year last is read day first
 * for EU and month first for UK.
 */
using System;
using EXIFDateChanger.Conversion;
using Xunit;
using Format = EXIFDateChanger.Conversion.DateTimeRoutines.DateTimeFormat;

namespace EXIFDateChanger.Tests
{
    public class DateTimeRoutinesTests
    {
        private static DateTime? Parse(string text, Format format)
        {
            return DateTimeRoutines.TryParseDateOrTime(text, format, out DateTime date) ? date : (DateTime?)null;
        }

        [Fact]
        public void FindsTheFirstRealDateAndTheTimeAfterIt()
        {
            DateTime withTime = new DateTime(2020, 1, 2, 10, 10, 10);
            foreach (Format format in new[] { Format.UK, Format.EU })
            {
                Assert.Equal(withTime, Parse("IMG_20200102_101010.jpg", format));
                Assert.Equal(withTime, Parse("2020-01-02 10.10.10.jpg", format));
                Assert.Equal(new DateTime(2020, 1, 2), Parse("20200102.jpg", format));
                Assert.Null(Parse("IMG_1234.jpg", format));
                Assert.Null(Parse("holiday.jpg", format));
                // The digits fit the pattern, but month 13 fails TryParseExact, so no date is
                // found.
                Assert.Null(Parse("20201399.jpg", format));
            }
            Assert.Equal(new DateTime(2020, 2, 3), Parse("Holiday 03-02-2020.jpg", Format.EU));
            // In "03-02-2020", EU takes 03 as the day (3 February) and UK takes 03 as the month (2
            // March).
            Assert.Equal(new DateTime(2020, 3, 2), Parse("Holiday 03-02-2020.jpg", Format.UK));
        }
    }
}
