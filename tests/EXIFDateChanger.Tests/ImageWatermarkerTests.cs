/*
 * These tests watermark a freshly written JPEG and check the result. The caption must go to a new
 * file in the same folder, and the source bytes must stay unchanged. The caption is then located
 * by comparing the two images pixel by pixel. The bounds in the asserts take the image as 640 by
 * 480, so 320 and 240 are its middle. Other tests cover the refusal of a non-JPEG and an XML round
 * trip of WatermarkOptions.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using EXIFDateChanger.Watermark;
using EXIFDateChanger.Watermark.Panels;
using Xunit;

namespace EXIFDateChanger.Tests
{
    public class ImageWatermarkerTests : IDisposable
    {
        private readonly TestFiles files = new TestFiles();

        public void Dispose()
        {
            files.Dispose();
        }

        /// <summary>
        /// Watermarks a new JPEG and returns the box around the pixels that changed.
        /// </summary>
        private Rectangle WatermarkAndFindChange(WatermarkOptions options, string caption)
        {
            string source = files.Jpeg("photo.jpg");
            byte[] sourceBytes = File.ReadAllBytes(source);

            string newPath = new ImageWatermarker(source, options).SaveWatermarkedImage(new WatermarkTextBuilder(caption));

            Assert.True(File.Exists(newPath));
            Assert.Equal(Path.GetDirectoryName(source), Path.GetDirectoryName(newPath));
            // The source must be byte for byte unchanged; only the copy is drawn on.
            Assert.Equal(sourceBytes, File.ReadAllBytes(source));
            using (Bitmap before = new Bitmap(source))
            using (Bitmap after = new Bitmap(newPath))
            {
                // The box starts inverted, and each changed pixel widens it. If right is still -1
                // afterwards, no pixel changed.
                int left = after.Width, top = after.Height, right = -1, bottom = -1;
                for (int y = 0; y < after.Height; y++)
                    for (int x = 0; x < after.Width; x++)
                    {
                        Color a = before.GetPixel(x, y), b = after.GetPixel(x, y);
                        // Pixels whose R, G and B differences sum below 60 count as JPEG noise; a
                        // change of 10 in each channel sums to 30 and is skipped.
                        if (Math.Abs(a.R - b.R) + Math.Abs(a.G - b.G) + Math.Abs(a.B - b.B) < 60)
                            continue;
                        left = Math.Min(left, x);
                        top = Math.Min(top, y);
                        right = Math.Max(right, x);
                        bottom = Math.Max(bottom, y);
                    }
                Assert.True(right >= 0, "no pixel changed");
                // FromLTRB takes the right and bottom edges as exclusive, hence the + 1.
                return Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
            }
        }

        [Fact]
        public void CaptionGoesToANewJpegNearTheBottomRight()
        {
            Rectangle change = WatermarkAndFindChange(new WatermarkOptions(), "Hello BottomRight");

            // Default options put the caption in the right half and below row 400.
            Assert.True(change.Left > 320 && change.Top > 400 && change.Right <= 640 && change.Bottom <= 480, change.ToString());
        }

        [Fact]
        public void CenterCaptionsStayInsideTheirEdgeAndStraddleTheMiddle()
        {
            Rectangle left = WatermarkAndFindChange(new WatermarkOptions { Location = WatermarkLocation.CenterLeft }, "Hello CenterLeft");
            Rectangle right = WatermarkAndFindChange(new WatermarkOptions { Location = WatermarkLocation.CenterRight }, "Hello CenterRight");

            // CenterLeft starts within 20 pixels of the left edge but not on it, and stays in the
            // left half; CenterRight mirrors this on the right.
            Assert.True(left.Left > 0 && left.Left < 20 && left.Right < 320, left.ToString());
            Assert.True(right.Right < 640 && right.Right > 620 && right.Left > 320, right.ToString());
            // Both captions must cross row 240, the vertical middle.
            Assert.All(new[] { left, right }, change => Assert.True(change.Top < 240 && change.Bottom > 240, change.ToString()));
        }

        [Fact]
        public void OtherImageTypesAreRefusedWithAMessage()
        {
            string png = Path.Combine(files.Folder, "photo.png");
            // The file holds no image data. The watermarker must still refuse it, returning an
            // empty path and an error naming the file instead of throwing.
            File.WriteAllText(png, "not read");
            ImageWatermarker watermarker = new ImageWatermarker(png, new WatermarkOptions());
            List<string> errors = new List<string>();
            watermarker.StdErrReceived += (sender, e) => errors.Add(e.Data);

            Assert.Equal("", watermarker.SaveWatermarkedImage(new WatermarkTextBuilder("Hello")));
            Assert.Contains(errors, error => error.Contains(png));
        }

        [Fact]
        public void OptionsSurviveAnXmlRoundTrip()
        {
            WatermarkOptions options = new WatermarkOptions
            {
                Location = WatermarkLocation.TopCenter,
                Font = new Font("DejaVu Sans", 20, FontStyle.Italic),
                FontColor = Color.FromArgb(100, 10, 20, 30),
                Padding = 12,
                FontSize = WaterMarkSize.Large
            };
            XmlSerializer serializer = new XmlSerializer(typeof(WatermarkOptions));
            StringWriter xml = new StringWriter();
            serializer.Serialize(xml, options);

            WatermarkOptions read = (WatermarkOptions)serializer.Deserialize(new StringReader(xml.ToString()));

            Assert.Equal(WatermarkLocation.TopCenter, read.Location);
            // The font is compared through FontSerialize, the form the serializer stores.
            Assert.Equal(options.FontSerialize, read.FontSerialize);
            Assert.Equal(FontStyle.Italic, read.Font.Style);
            // Compared as ARGB numbers so the alpha of 100 is checked along with the color.
            Assert.Equal(Color.FromArgb(100, 10, 20, 30).ToArgb(), read.FontColor.ToArgb());
            Assert.Equal(12, read.Padding);
            Assert.Equal(WaterMarkSize.Large, read.FontSize);
        }
    }
}
