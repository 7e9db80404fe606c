using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using EXIFDateChanger.EXIFTool.Exceptions;

namespace EXIFDateChanger.EXIFTool
{
    /// <summary>
    /// Runs exiftool on one file at a time with the arguments that Arguments builds; every line
    /// exiftool prints is raised on StdOutReceived or StdErrReceived.
    /// </summary>
    public class EXIFToolBR
    {
        public ArgumentsBR Arguments = new ArgumentsBR();

        public event DataReceivedHandler StdOutReceived;
        public event DataReceivedHandler StdErrReceived;

        /// <summary>
        /// Sorts a file by the MIMEType exiftool gives it; a file exiftool can't read is Invalid.
        /// </summary>
        public FileTypeValid GetFileType(string fileName)
        {
            string mimeType = RunExifTool(new[] { "-s3", "-MIMEType", fileName });
            if (mimeType == "")
                return FileTypeValid.Invalid;
            if (mimeType.StartsWith("image/"))
                return FileTypeValid.Valid;
            if (mimeType.StartsWith("video/"))
                return FileTypeValid.Video;
            return FileTypeValid.Other;
        }

        /// <summary>
        /// Returns null when the file has no such date, and throws DateNotFoundException when the
        /// date it holds is no real date, such as 0000:00:00 00:00:00.
        /// </summary>
        public DateTime? GetDateTimeFromImage(string fileName, FileTypeValid fileType)
        {
            string tagName = fileType == FileTypeValid.Valid ? "DateTimeOriginal"
                : fileType == FileTypeValid.Video ? "QuickTime:CreateDate" : "FileCreateDate";
            string text = RunExifTool(new[] { "-s3", "-d", "%Y:%m:%d %H:%M:%S", "-" + tagName, fileName });
            if (text == "")
                return null;
            DateTime date;
            if (!DateTime.TryParseExact(text, "yyyy:MM:dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                throw new DateNotFoundException(fileName, text, tagName + " of " + fileName + " is no date: " + text);
            return date;
        }

        /// <summary>
        /// Runs the arguments built for the file type on one file, then clears the date values so
        /// the next file never gets this file's date.
        /// </summary>
        public void ProcessFile(string fileName, FileTypeValid fileType)
        {
            List<string> arguments = new List<string>();
            foreach (Tag tag in Arguments.TagBuilder[fileType].Tags)
            {
                string argument = tag.ToArgString();
                if (argument != "")
                    arguments.AddRange(argument.Split('\n'));
            }
            arguments.Add(fileName);
            RunExifTool(arguments);
            Arguments.ClearDateValues();
        }

        /// <summary>
        /// Writes the arguments one a line to "exiftool -@ -", so values with spaces stay whole, and
        /// returns what it printed on standard output, trimmed.
        /// </summary>
        private string RunExifTool(IEnumerable<string> arguments)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("exiftool", "-@ -")
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8,
                StandardErrorEncoding = Encoding.UTF8
            };
            StringBuilder output = new StringBuilder();
            using (Process process = new Process { StartInfo = startInfo })
            {
                process.OutputDataReceived += (sender, e) =>
                {
                    if (e.Data == null)
                        return;
                    output.AppendLine(e.Data);
                    StdOutReceived?.Invoke(this, new DataReceivedEventArgs(e.Data));
                };
                process.ErrorDataReceived += (sender, e) =>
                {
                    if (e.Data != null)
                        StdErrReceived?.Invoke(this, new DataReceivedEventArgs(e.Data));
                };
                process.Start();
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                using (StreamWriter input = new StreamWriter(process.StandardInput.BaseStream, new UTF8Encoding(false)) { NewLine = "\n" })
                {
                    foreach (string argument in arguments)
                        input.WriteLine(argument);
                }
                process.WaitForExit();
            }
            return output.ToString().Trim();
        }
    }
}
