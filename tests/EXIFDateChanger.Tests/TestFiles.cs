/*
 * Makes a per-test temp folder, draws solid-colour JPEGs into it, and runs the exiftool process
 * both to set DateTimeOriginal and to read single tags back. Disposing deletes the folder and
 * everything in it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace EXIFDateChanger.Tests
{
    /// <summary>
    /// A temporary folder of JPEGs made for one test, read back with exiftool.
    /// </summary>
    public sealed class TestFiles : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without dashes, so each instance gets its own folder
        /// name.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "exifdatechanger-" + Guid.NewGuid().ToString("N"));

        public TestFiles()
        {
            Directory.CreateDirectory(Folder);
        }

        /// <summary>
        /// Makes a plain 640x480 JPEG, and writes the DateTimeOriginal text as it is when one is named.
        /// </summary>
        public string Jpeg(string name, string dateTimeOriginal = null)
        {
            string path = Path.Combine(Folder, name);
            using (Bitmap bitmap = new Bitmap(640, 480))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                    graphics.Clear(Color.SteelBlue);
                bitmap.Save(path, ImageFormat.Jpeg);
            }
            if (dateTimeOriginal != null)
                Exiftool("-overwrite_original", "-DateTimeOriginal#=" + dateTimeOriginal, path);
            return path;
        }

        public static string Read(string path, string tagName)
        {
            // -s3 prints only the tag's value, without its name.
            return Exiftool("-s3", "-" + tagName, path);
        }

        private static string Exiftool(params string[] arguments)
        {
            // Each argument is wrapped in double quotes, so a path containing spaces stays one
            // argument.
            ProcessStartInfo startInfo = new ProcessStartInfo("exiftool", "\"" + string.Join("\" \"", arguments) + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process process = Process.Start(startInfo))
            {
                // The output is read to the end before waiting, so a full output pipe cannot stall
                // the wait.
                string output = process.StandardOutput.ReadToEnd().Trim();
                process.WaitForExit();
                return output;
            }
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }
}
