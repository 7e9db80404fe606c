/*
 * These tests check how ArgumentsBR renders its tags for image, other and video files. Each case
 * is checked both as the builder's whole string, with quoted values and a trailing space, and as
 * the argument list ProcessFile sends. Date values are set under a culture whose time separator is
 * a dot, to show the rendered dates keep colons whatever the current culture.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using EXIFDateChanger.EXIFTool;
using Xunit;

namespace EXIFDateChanger.Tests
{
    public class ArgumentsBRTests
    {
        private static readonly FileTypeValid[] FileTypes = { FileTypeValid.Valid, FileTypeValid.Other, FileTypeValid.Video };

        /// <summary>
        /// Follows ProcessFile's steps, dropping empty tags and splitting multi-line ones at '\n',
        /// so the result is what exiftool reads line by line.
        /// </summary>
        private static string[] Args(ArgumentsBR arguments, FileTypeValid fileType)
        {
            return arguments.TagBuilder[fileType].Tags.Select(tag => tag.ToArgString()).Where(arg => arg != "")
                .SelectMany(arg => arg.Split('\n')).ToArray();
        }

        /// <summary>
        /// Runs a step under a culture whose time separator is a dot, as some cultures have.
        /// </summary>
        private static void WithDotTimeSeparator(Action step)
        {
            CultureInfo previous = Thread.CurrentThread.CurrentCulture;
            // Clones the invariant culture because InvariantCulture itself is read-only and
            // setting its TimeSeparator would throw.
            CultureInfo culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            culture.DateTimeFormat.TimeSeparator = ".";
            Thread.CurrentThread.CurrentCulture = culture;
            try
            {
                step();
            }
            finally
            {
                // Restoring in finally keeps a failed step from leaving the dot separator on the
                // thread for later tests.
                Thread.CurrentThread.CurrentCulture = previous;
            }
        }

        [Fact]
        public void FreshBuilderRendersNothingAndSetFixedDateReachesEachFileTypesDates()
        {
            ArgumentsBR arguments = new ArgumentsBR();
            foreach (FileTypeValid fileType in FileTypes)
            {
                // A fresh builder renders nothing for any type, so no flag reaches exiftool until
                // something is set.
                Assert.Equal("", arguments.TagBuilder[fileType].ToString());
                Assert.Empty(Args(arguments, fileType));
            }

            // Setting the date for Valid alone also fills the Other and Video tags, as the asserts
            // below show.
            WithDotTimeSeparator(() => arguments.SetFixedDate(new DateTime(2020, 1, 2, 10, 10, 10), FileTypeValid.Valid));
            const string date = "2020:01:02 10:10:10";
            // The string form quotes each value, whereas the argument list leaves values bare
            // because each line is one argument.
            Assert.Equal("-DateTimeDigitized=\"" + date + "\" -AllDates=\"" + date + "\" ", arguments.TagBuilder[FileTypeValid.Valid].ToString());
            Assert.Equal(new[] { "-FileCreateDate=" + date }, Args(arguments, FileTypeValid.Other));
            Assert.Equal(new[] { "-AllDates=" + date, "-quicktime:createdate=" + date, "-quicktime:MediaCreateDate=" + date, "-quicktime:MediaModifyDate=" + date },
                Args(arguments, FileTypeValid.Video));

            // The same call ProcessFile makes after each file, and it empties the dates for every
            // type.
            arguments.ClearDateValues();
            Assert.All(FileTypes, fileType => Assert.Empty(Args(arguments, fileType)));
        }

        [Fact]
        public void OverridesRenderAsSeparateArguments()
        {
            ArgumentsBR arguments = new ArgumentsBR { CameraMake = "Canon", CameraModel = "EOS 5", OverwriteOriginal = true };

            Assert.Equal("-overwrite_original -make=Canon -model=EOS 5 ", arguments.TagBuilder[FileTypeValid.Valid].ToString());
            // "EOS 5" stays one argument, space included, since arguments go to exiftool one a
            // line.
            Assert.Equal(new[] { "-overwrite_original", "-make=Canon", "-model=EOS 5" }, Args(arguments, FileTypeValid.Valid));
        }

        [Fact]
        public void FiltersRenderAsIfConditions()
        {
            ArgumentsBR arguments = new ArgumentsBR { ModelFilter = @"O'Brien\1" };
            // Inside the single-quoted condition, a quote and a backslash in the filter each get a
            // backslash before them.
            Assert.Equal(new[] { "-if", @"$Model eq 'O\'Brien\\1'" }, Args(arguments, FileTypeValid.Valid));
            Assert.Equal(new[] { "-if", @"$Model eq 'O\'Brien\\1'" }, Args(arguments, FileTypeValid.Video));

            // "NONE" turns into a match on an empty model, while "" drops the condition
            // altogether.
            arguments.ModelFilter = "NONE";
            Assert.Equal(new[] { "-if", "$Model eq ''" }, Args(arguments, FileTypeValid.Valid));
            arguments.ModelFilter = "";
            Assert.Empty(Args(arguments, FileTypeValid.Valid));
            Assert.Empty(Args(arguments, FileTypeValid.Video));

            WithDotTimeSeparator(() => arguments.DateGreaterThanFilter = new DateTime(2020, 1, 2));
            // A date filter renders the date only, with colons, whatever the culture's separator.
            Assert.Equal(new[] { "-if", "$CreateDate ge '2020:01:02'" }, Args(arguments, FileTypeValid.Valid));
            Assert.Equal(new[] { "-if", "$FileCreateDate ge '2020:01:02'" }, Args(arguments, FileTypeValid.Other));
            // Contains is used because the video list holds more conditions than this one.
            Assert.Contains("$quicktime:createdate ge '2020:01:02'", Args(arguments, FileTypeValid.Video));
            arguments.DateGreaterThanFilter = null;
            Assert.Empty(Args(arguments, FileTypeValid.Other));
            Assert.Empty(Args(arguments, FileTypeValid.Valid));
        }
    }
}
