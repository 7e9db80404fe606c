/*
 * Main splits the command line into --Name=value settings and plain words. The first word is
 * looked up in Commands, which says how many values follow it, and every later word is a file
 * path. The watermark command sends the settings to WatermarkOptions and writes a captioned copy
 * of each file. Any other command applies the settings to the exiftool argument builder. It then
 * asks exiftool for each file's type, lets the adjustment set date values, and runs ProcessFile,
 * which clears those dates again. So the adjustment must run before ProcessFile for every file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using EXIFDateChanger.EXIFTool;
using EXIFDateChanger.EXIFTool.Adjustment;
using EXIFDateChanger.Watermark;
using EXIFDateChanger.Watermark.Panels;

namespace EXIFDateChanger
{
    /// <summary>
    /// Runs a date adjustment or the watermark on the files named on the command line.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Each entry is a command word followed by its placeholders, and the placeholder count is
        /// the number of values Main takes after the command; "increment DATETIME STEP", for
        /// example, takes two. Usage prints these strings as they stand.
        /// </summary>
        private static readonly string[] Commands =
        {
            "none", "fixed DATETIME", "increment DATETIME STEP", "date DATE", "shift TIMESPAN",
            "filename", "created", "modified", "watermark TEXT"
        };

        /// <summary>
        /// Returns 0 once every file is handled, and 1 on a bad command line or an unknown setting.
        /// </summary>
        public static int Main(string[] args)
        {
            // Settings are picked out wherever they stand, so they may come before, between or
            // after the file names.
            List<string> settings = args.Where(arg => arg.StartsWith("--")).ToList();
            List<string> words = args.Where(arg => !arg.StartsWith("--")).ToList();
            // With no plain words at all, usage stays null and the usage text is printed.
            string usage = Commands.FirstOrDefault(command => words.Count > 0 && command.Split(' ')[0] == words[0]);
            int valueCount = usage == null ? 0 : usage.Split(' ').Length - 1;
            // A command needs its values and at least one file: "shift 01:00:00 a.jpg" has
            // valueCount 1, so three words are the minimum.
            if (usage == null || words.Count < valueCount + 2)
                return Usage();

            string[] values = words.Skip(1).Take(valueCount).ToArray();
            IEnumerable<string> files = words.Skip(valueCount + 1);
            // Checked before the exiftool setup so that the settings go to WatermarkOptions, not
            // to ArgumentsBR.
            if (words[0] == "watermark")
                return Watermark(values[0], files, settings);

            EXIFToolBR exifTool = new EXIFToolBR();
            exifTool.StdOutReceived += (sender, e) => Console.WriteLine(e.Data);
            exifTool.StdErrReceived += PrintError;
            // An unknown setting stops the run before any file is read or written.
            if (!ApplySettings(exifTool.Arguments, settings))
                return 1;
            // One adjustment instance serves every file, so state it keeps between files, such as
            // the next date of an increment, carries from one file to the next.
            IImageDateTimeAdjustment adjustment = CreateAdjustment(words[0], values);
            foreach (string file in files)
            {
                FileTypeValid fileType = exifTool.GetFileType(file);
                // Invalid means exiftool printed no MIME type, as for a missing file; its message
                // has already reached stderr through PrintError.
                if (fileType == FileTypeValid.Invalid)
                    continue;
                // Puts this file's date values into exifTool.Arguments, which ProcessFile writes
                // and then clears.
                adjustment.AdjustedDateTime(exifTool, new FileInfo(file), fileType);
                exifTool.ProcessFile(file, fileType);
            }
            return 0;
        }

        private static IImageDateTimeAdjustment CreateAdjustment(string command, string[] values)
        {
            switch (command)
            {
                case "fixed":
                    return new ImageDateTimeAdjustmentFixed(ReadDate(values[0]));
                case "increment":
                    // false with a step gives each later file the date one step on, while true
                    // with a zero step (the date command) keeps each file's own time of day, as
                    // the tests show.
                    return new ImageDateTimeAdjustmentFixed(ReadDate(values[0]), false, ReadTimeSpan(values[1]));
                case "date":
                    return new ImageDateTimeAdjustmentFixed(ReadDate(values[0]), true, TimeSpan.Zero);
                case "shift":
                    return new ImageDateTimeAdjustmentDateShift(ReadTimeSpan(values[0]));
                case "filename":
                    return new ImageDateTimeAdjustmentFileName();
                case "created":
                    return new ImageDateTimeAdjustmentFileCreatedDate();
                case "modified":
                    return new ImageDateTimeAdjustmentFileModifiedDate();
                // Any other word, "none" included, leaves the dates unchanged.
                default:
                    return new ImageDateTimeAdjustmentNone();
            }
        }

        private static int Watermark(string text, IEnumerable<string> files, List<string> settings)
        {
            WatermarkOptions options = new WatermarkOptions();
            if (!ApplySettings(options, settings))
                return 1;
            foreach (string file in files)
            {
                // Each file gets its own watermarker, so its error handler is attached per file.
                ImageWatermarker watermarker = new ImageWatermarker(file, options);
                watermarker.StdErrReceived += PrintError;
                string newPath = watermarker.SaveWatermarkedImage(new WatermarkTextBuilder(text));
                // The path is printed only when the copy exists, since a refused file yields an
                // empty path.
                if (File.Exists(newPath))
                    Console.WriteLine(file + " -> " + newPath);
            }
            return 0;
        }

        /// <summary>
        /// Sets each --Name=value on the property of that name, through its type's converter.
        /// </summary>
        private static bool ApplySettings(object target, List<string> settings)
        {
            foreach (string setting in settings)
            {
                // Drops the leading "--" and splits at the first '=' only, so "--CameraModel=a=b"
                // sets CameraModel to "a=b".
                string[] parts = setting.Substring(2).Split(new[] { '=' }, 2);
                // The name must match a public property exactly, case included.
                System.Reflection.PropertyInfo property = target.GetType().GetProperty(parts[0]);
                if (property == null)
                {
                    Console.Error.WriteLine("Unknown setting: " + parts[0]);
                    return false;
                }
                // A setting written without '=' passes an empty string to the converter.
                string value = parts.Length > 1 ? parts[1] : "";
                // The invariant culture makes numbers and dates read the same on every machine. A
                // value the converter can't read throws here and is not caught.
                property.SetValue(target, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(value));
            }
            return true;
        }

        /// <summary>
        /// Returns 1, so Main can return its result directly.
        /// </summary>
        private static int Usage()
        {
            Console.Error.WriteLine("EXIFDateChanger.exe COMMAND [VALUE...] FILE... [--Setting=value...]");
            foreach (string command in Commands)
            {
                string[] words = command.Split(' ');
                // Each placeholder gets a sample value, only to build the adjustment for its name.
                string[] samples = words.Skip(1).Select(word => word.StartsWith("DATE") ? "2000-01-01" : "00:00:00").ToArray();
                // Watermark has no adjustment to ask for a description, so its text is fixed.
                string description = words[0] == "watermark"
                    ? "Caption drawn onto a copy of each JPEG"
                    : CreateAdjustment(words[0], samples).Description;
                // Pads the command to 26 characters, left-aligned, so the descriptions line up.
                Console.Error.WriteLine("  {0,-26}{1}", command, description);
            }
            return 1;
        }

        private static DateTime ReadDate(string text)
        {
            // Throws FormatException on unreadable text. Nothing here catches it, so a bad DATE
            // ends the program.
            return DateTime.Parse(text, CultureInfo.InvariantCulture);
        }

        private static TimeSpan ReadTimeSpan(string text)
        {
            // Accepts forms such as "01:00:00" or "-1.02:00:00", a negative span moving dates
            // earlier.
            return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
        }

        private static void PrintError(object sender, DataReceivedEventArgs e)
        {
            Console.Error.WriteLine(e.Data);
        }
    }
}
