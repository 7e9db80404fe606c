/*
 * Runs Program.Main as a command line would on a generated JPEG and expects exit code 0 for a
 * fixed date plus a setting, and 1 for an unknown mode or setting name.
 */
using Xunit;

namespace EXIFDateChanger.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void MainWritesAFixedDateAndASettingAndRefusesUnknownWords()
        {
            using (TestFiles files = new TestFiles())
            {
                string path = files.Jpeg("a.jpg");

                Assert.Equal(0, Program.Main(new[] { "fixed", "2020-01-02 10:10:10", path, "--CameraMake=Canon", "--OverwriteOriginal=true" }));

                // The date given with dashes is read back in exiftool's colon-separated form.
                Assert.Equal("2020:01:02 10:10:10", TestFiles.Read(path, "DateTimeOriginal"));
                Assert.Equal("Canon", TestFiles.Read(path, "Make"));
                Assert.Equal(1, Program.Main(new[] { "rename", path }));
                Assert.Equal(1, Program.Main(new[] { "none", path, "--Colour=Red" }));
            }
        }
    }
}
