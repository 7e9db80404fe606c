/*
 * These integration tests run the real exiftool on JPEGs that TestFiles writes into a folder, and
 * that folder is removed in Dispose after each test. Run repeats Program's loop: it reads the file
 * type, runs the adjustment, then ProcessFile, and it uses one adjustment instance for all files.
 * Results are read back through TestFiles.Read. The last tests check that leftover date values
 * never reach a later file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EXIFDateChanger.EXIFTool;
using EXIFDateChanger.EXIFTool.Adjustment;
using EXIFDateChanger.EXIFTool.Exceptions;
using Xunit;

namespace EXIFDateChanger.Tests
{
    public class EXIFToolBRTests : IDisposable
    {
        private readonly TestFiles files = new TestFiles();

        public void Dispose()
        {
            files.Dispose();
        }

        /// <summary>
        /// Runs the adjustment and exiftool on each file in turn, as the program does.
        /// </summary>
        private static EXIFToolBR Run(IImageDateTimeAdjustment adjustment, params string[] paths)
        {
            EXIFToolBR exifTool = new EXIFToolBR();
            // Makes exiftool write into the file itself, so the read-back sees the new value.
            exifTool.Arguments.OverwriteOriginal = true;
            foreach (string path in paths)
            {
                FileTypeValid fileType = exifTool.GetFileType(path);
                adjustment.AdjustedDateTime(exifTool, new FileInfo(path), fileType);
                exifTool.ProcessFile(path, fileType);
            }
            return exifTool;
        }

        [Fact]
        public void GetFileTypeSortsByMimeTypeAndReportsMissingFiles()
        {
            string text = Path.Combine(files.Folder, "note.txt");
            File.WriteAllText(text, "hello");
            EXIFToolBR exifTool = new EXIFToolBR();
            List<string> errors = new List<string>();
            exifTool.StdErrReceived += (sender, e) => errors.Add(e.Data);

            Assert.Equal(FileTypeValid.Valid, exifTool.GetFileType(files.Jpeg("a.jpg")));
            Assert.Equal(FileTypeValid.Other, exifTool.GetFileType(text));
            Assert.Empty(errors);
            // For a missing file, exiftool prints no MIME type, so the result is Invalid, and its
            // stderr message names the file.
            Assert.Equal(FileTypeValid.Invalid, exifTool.GetFileType(Path.Combine(files.Folder, "missing.jpg")));
            Assert.Contains(errors, error => error.Contains("missing.jpg"));
        }

        [Fact]
        public void FixedWithIncrementGivesEachFileTheNextDate()
        {
            string first = files.Jpeg("a.jpg"), second = files.Jpeg("b.jpg");

            // The same instance handles both files, so the second gets 10:10:10 plus 5 minutes,
            // which is 10:15:10.
            Run(new ImageDateTimeAdjustmentFixed(new DateTime(2020, 1, 2, 10, 10, 10), false, TimeSpan.FromMinutes(5)), first, second);

            Assert.Equal("2020:01:02 10:10:10", TestFiles.Read(first, "DateTimeOriginal"));
            Assert.Equal("2020:01:02 10:15:10", TestFiles.Read(second, "DateTimeOriginal"));
        }

        [Fact]
        public void FixedDateOnlyKeepsEachFilesTimeOfDay()
        {
            string first = files.Jpeg("a.jpg", "2019:05:05 08:30:00"), second = files.Jpeg("b.jpg", "2018:01:01 23:59:58");

            // Only the date 2022-07-08 is taken, and each file keeps its own time, 08:30:00 and
            // 23:59:58.
            Run(new ImageDateTimeAdjustmentFixed(new DateTime(2022, 7, 8, 12, 0, 0), true, TimeSpan.Zero), first, second);

            Assert.Equal("2022:07:08 08:30:00", TestFiles.Read(first, "DateTimeOriginal"));
            Assert.Equal("2022:07:08 23:59:58", TestFiles.Read(second, "DateTimeOriginal"));
        }

        [Fact]
        public void ShiftMovesTheDateEarlier()
        {
            string path = files.Jpeg("a.jpg", "2019:05:05 08:30:00");

            // Minus one day and two hours: 2019-05-05 08:30:00 becomes 2019-05-04 06:30:00.
            Run(new ImageDateTimeAdjustmentDateShift(new TimeSpan(-1, -2, 0, 0)), path);

            Assert.Equal("2019:05:04 06:30:00", TestFiles.Read(path, "DateTimeOriginal"));
        }

        [Fact]
        public void FileModifiedDateIsWritten()
        {
            string path = files.Jpeg("a.jpg");
            File.SetLastWriteTime(path, new DateTime(2018, 2, 3, 4, 5, 6));

            Run(new ImageDateTimeAdjustmentFileModifiedDate(), path);

            Assert.Equal("2018:02:03 04:05:06", TestFiles.Read(path, "DateTimeOriginal"));
        }

        [Fact]
        public void DateInFileNameIsWritten()
        {
            string path = files.Jpeg("IMG_20200102_101010.jpg");

            Run(new ImageDateTimeAdjustmentFileName(), path);

            Assert.Equal("2020:01:02 10:10:10", TestFiles.Read(path, "DateTimeOriginal"));
        }

        [Fact]
        public void NoDateAdjustmentKeepsTheDateWhileASettingIsWritten()
        {
            string path = files.Jpeg("a.jpg", "2019:05:05 08:30:00");
            EXIFToolBR exifTool = new EXIFToolBR();
            exifTool.Arguments.CameraMake = "Canon";
            exifTool.Arguments.SetFixedDate(new DateTime(2000, 1, 1), FileTypeValid.Valid);
            // The leftover fixed date is written to first.jpg and then cleared by ProcessFile, so
            // the None adjustment below adds no date and only Make changes on path.
            exifTool.ProcessFile(files.Jpeg("first.jpg"), FileTypeValid.Valid);

            new ImageDateTimeAdjustmentNone().AdjustedDateTime(exifTool, new FileInfo(path), FileTypeValid.Valid);
            exifTool.ProcessFile(path, FileTypeValid.Valid);

            Assert.Equal("2019:05:05 08:30:00", TestFiles.Read(path, "DateTimeOriginal"));
            Assert.Equal("Canon", TestFiles.Read(path, "Make"));
        }

        [Fact]
        public void DateThatIsNoDateThrowsAndClearsThePreviousDate()
        {
            string path = files.Jpeg("a.jpg", "0000:00:00 00:00:00");
            EXIFToolBR exifTool = new EXIFToolBR();

            // The all-zero date is not a real date, so it throws instead of returning null.
            DateNotFoundException error = Assert.Throws<DateNotFoundException>(() => exifTool.GetDateTimeFromImage(path, FileTypeValid.Valid));
            Assert.Equal(path, error.FileName);
            string noDate = files.Jpeg("b.jpg");
            // A JPEG without DateTimeOriginal gives null instead of an exception.
            Assert.Null(exifTool.GetDateTimeFromImage(noDate, FileTypeValid.Valid));

            foreach (string file in new[] { path, noDate })
            {
                // A leftover date is set before the shift. The empty builder afterwards shows that
                // a file whose date can't be read gets no date tags, neither the shifted one nor
                // the leftover.
                exifTool.Arguments.SetFixedDate(new DateTime(2000, 1, 1), FileTypeValid.Valid);
                new ImageDateTimeAdjustmentDateShift(TimeSpan.FromHours(1)).AdjustedDateTime(exifTool, new FileInfo(file), FileTypeValid.Valid);
                Assert.Equal("", exifTool.Arguments.TagBuilder[FileTypeValid.Valid].ToString());
            }
        }
    }
}
