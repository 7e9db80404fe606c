/*
 * Writes a text watermark onto a JPEG and saves the result under a random file name in the
 * source's folder. SaveWatermarkedImage checks the extension, loads the bitmap and reads its EXIF
 * orientation. It first tries to draw directly on the loaded image, and if that throws it redraws
 * the picture onto a fresh bitmap and stamps that instead. Both paths size the font from a
 * measurement of the builder's text, turn the drawing frame for rotated photos and pass the bitmap
 * to SaveJpeg with JpgQuality. Failures are reported through StdErrReceived rather than thrown,
 * and WatermarkOptions carries the settings with XML-friendly forms of the font and colour.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using EXIFDateChanger.Resources;
using EXIFDateChanger.Watermark.Panels;

namespace EXIFDateChanger.Watermark
{
    internal class ImageWatermarker
    {
        private readonly string imageFileName;
        private readonly WatermarkOptions options;
        /// <summary>
        /// Encoder quality passed to SaveJpeg on both drawing paths; it is read at save time, so a
        /// change made before SaveWatermarkedImage takes effect.
        /// </summary>
        public int JpgQuality = 100;

        /// <summary>
        /// Raised with a localized message holding the file name, both when the extension is
        /// rejected and when any step of watermarking fails.
        /// </summary>
        public event DataReceivedHandler StdErrReceived;

        public ImageWatermarker(string fileName, WatermarkOptions watermarkOptions)
        {
            imageFileName = fileName;
            options = watermarkOptions;
        }

        /// <summary>
        /// Returns "" when the extension check fails; otherwise it returns the random path. After a
        /// failure the file at that path has been deleted, so whether it exists shows whether the
        /// save succeeded.
        /// </summary>
        public string SaveWatermarkedImage(WatermarkTextBuilder textBuilder)
        {
            if (!ValidJpegImage())
            {
                return "";
            }
            FileInfo file = new FileInfo(imageFileName);
            // The result goes to a new name because a GDI+ Bitmap built from a file keeps that
            // file open until it is disposed, so saving over the source here would fail.
            string newPath = Path.Combine(file.Directory.FullName, Path.GetRandomFileName());
            try
            {
                using (Image imageFile = new Bitmap(imageFileName))
                {
                    int rotation = GetImageRotation(imageFile);

                    try
                    {
                        // If drawing on the loaded image throws, for example because
                        // Graphics.FromImage rejects indexed pixel formats, the fallback paints
                        // the picture onto a new bitmap. Any exception from the fallback reaches
                        // the outer catch.
                        ProcessImageNormal(textBuilder, rotation, newPath, imageFile);
                    }
                    catch (Exception)
                    {
                        ProcessImageAsNew(textBuilder, rotation, newPath, imageFile);
                    }
                }
            }
            catch (Exception)
            {
                if (StdErrReceived != null)
                    StdErrReceived(this, new DataReceivedEventArgs(String.Format(Resources.Localization.ErrorWatermarkingImage, imageFileName)));
                // Clears a partly written output so that no stray random-named file is left beside
                // the source.
                if (File.Exists(newPath))
                    File.Delete(newPath);
            }
            return newPath;
        }

        /// <summary>
        /// Draws the source onto a new bitmap of the same pixel size and writes the text on that
        /// copy. The width(int, int) Bitmap constructor gives a 32bpp ARGB surface, which GDI+ can
        /// always draw on.
        /// </summary>
        private void ProcessImageAsNew(WatermarkTextBuilder textBuilder, int rotation, string newFilename, Image imageFile)
        {
            using (Bitmap bitmap = new Bitmap(imageFile.Width, imageFile.Height))
            {
                // Copies the source's metadata, including the orientation tag, so the saved JPEG
                // keeps it.
                foreach (PropertyItem propItem in imageFile.PropertyItems)
                {
                    bitmap.SetPropertyItem(propItem);
                }

                using (Graphics graph = Graphics.FromImage(bitmap))
                {
                    // Giving matching source and destination rectangles draws at 1:1 pixels, so a
                    // resolution setting in the source does not rescale it.
                    graph.DrawImage(imageFile, new Rectangle(0, 0, bitmap.Width, bitmap.Height), 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);

                    Font font = options.Font;
                    double desiredWidth = imageFile.Width*0.35;
                    SizeF stringSize = graph.MeasureString(textBuilder.GetText(), font);
                    // The text's measured width per point lets the font be scaled linearly. For
                    // example, for a 2000 px wide image the target is 700 px; if the text measures
                    // 1400 px at 128 pt, the ratio is 10.9375 and the size becomes 64.
                    float widthRatio = stringSize.Width/font.SizeInPoints;

                    int widthFontSize = Convert.ToInt32(desiredWidth/widthRatio);

                    if (rotation == 0)
                    {
                        // This path always anchors near the bottom-right corner, 5 pixels in, and
                        // uses whatever StringFormat the builder holds at this point. TextPosition
                        // may have set it during the failed first attempt.
                        graph.DrawString(textBuilder.GetText(), new Font(font.Name, widthFontSize), new SolidBrush(options.FontColor), imageFile.Width - 5, imageFile.Height - 5, textBuilder.StringFormat);
                    }
                    else
                    {
                        SizeF axisOffset = graph.VisibleClipBounds.Size;
                        if (rotation == 90)
                        {
                            graph.TranslateTransform(axisOffset.Width, 0);
                        }
                        else
                        {
                            graph.TranslateTransform(0f, axisOffset.Height);
                        }
                        graph.RotateTransform(rotation);

                        // The layout rectangle swaps width and height, so in the rotated frame it
                        // covers the whole image and StringFormat alignment works along the
                        // photo's upright axes.
                        graph.DrawString(textBuilder.GetText(), new Font(font.Name, widthFontSize), new SolidBrush(options.FontColor), new RectangleF(0, 0, axisOffset.Height, axisOffset.Width), textBuilder.StringFormat);

                        graph.ResetTransform();
                    }
                }
                SaveJpeg(newFilename, bitmap, JpgQuality);
            }
        }

        /// <summary>
        /// Sets the builder's StringFormat as a side effect and returns the anchor point that the
        /// alignment works from. With BottomRight on a 4000×3000 image and padding 5, the point is
        /// (3995, 2995) and Far/Far alignment puts the text's bottom-right corner there. Any other
        /// value falls back to the same layout.
        /// </summary>
        public Point TextPosition(WatermarkTextBuilder textBuilder, Image imageFile, SizeF stringFontSize)
        {
            switch (options.Location)
            {
                case WatermarkLocation.TopLeft:
                    textBuilder.StringFormat = new StringFormat {LineAlignment = StringAlignment.Near, Alignment = StringAlignment.Near};
                    return new Point(options.Padding, options.Padding);
                case WatermarkLocation.TopCenter:
                    textBuilder.StringFormat = new StringFormat { LineAlignment = StringAlignment.Near, Alignment = StringAlignment.Center };
                    return new Point(imageFile.Width / 2, options.Padding);
                case WatermarkLocation.TopRight:
                    textBuilder.StringFormat = new StringFormat { LineAlignment = StringAlignment.Near, Alignment = StringAlignment.Far };
                    return new Point(imageFile.Width - options.Padding, options.Padding);
                case WatermarkLocation.CenterLeft:
                    textBuilder.StringFormat = new StringFormat { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Near };
                    return new Point(options.Padding, imageFile.Height / 2);
                case WatermarkLocation.Center:
                    textBuilder.StringFormat = new StringFormat { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center };
                    return new Point(imageFile.Width / 2, imageFile.Height / 2);
                case WatermarkLocation.CenterRight:
                    textBuilder.StringFormat = new StringFormat { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Far };
                    return new Point(imageFile.Width - options.Padding, imageFile.Height / 2);
                case WatermarkLocation.BottomLeft:
                    textBuilder.StringFormat = new StringFormat { LineAlignment = StringAlignment.Far, Alignment = StringAlignment.Near };
                    return new Point(options.Padding, imageFile.Height - options.Padding);
                case WatermarkLocation.BottomCenter:
                    textBuilder.StringFormat = new StringFormat { LineAlignment = StringAlignment.Far, Alignment = StringAlignment.Center };
                    return new Point(imageFile.Width / 2, imageFile.Height - options.Padding);
                case WatermarkLocation.BottomRight:
                    textBuilder.StringFormat = new StringFormat { LineAlignment = StringAlignment.Far, Alignment = StringAlignment.Far };
                    return new Point(imageFile.Width - options.Padding, imageFile.Height - options.Padding);
                default:
                    textBuilder.StringFormat = new StringFormat { LineAlignment = StringAlignment.Far, Alignment = StringAlignment.Far };
                    return new Point(imageFile.Width - options.Padding, imageFile.Height - options.Padding);
            }
        }

        /// <summary>
        /// Maps the size setting to a target text width as a fraction of the image width. It throws
        /// for any value other than the three handled.
        /// </summary>
        private double CalcDesiredWidth(Image imageFile)
        {
            switch (options.FontSize)
            {
                case WaterMarkSize.Small:
                    return imageFile.Width*0.9;
                case WaterMarkSize.Medium:
                    return imageFile.Width*0.45;
                case WaterMarkSize.Large:
                    return imageFile.Width*0.5;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Target text height for the height-based font size in ProcessImageNormal. Small on a 3000
        /// px tall image gives 75 px.
        /// </summary>
        private double CalcDesiredHeight(Image imageFile)
        {
            switch (options.FontSize)
            {
                case WaterMarkSize.Small:
                    return imageFile.Height*0.025;
                case WaterMarkSize.Medium:
                    return imageFile.Height*0.35;
                case WaterMarkSize.Large:
                    return imageFile.Height*0.5;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Scales the pixel area, Height × Width, by a factor chosen from the size setting.
        /// </summary>
        private double CalcDesiredSize(Image imageFile)
        {
            int imagesize = imageFile.Height*imageFile.Width;
            switch (options.FontSize)
            {
                case WaterMarkSize.Small:
                    return imagesize*0.0002;
                case WaterMarkSize.Medium:
                    return imagesize*0.35;
                case WaterMarkSize.Large:
                    return imagesize*0.5;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Draws on the loaded image itself, which throws if GDI+ cannot create a Graphics for its
        /// pixel format.
        /// </summary>
        private void ProcessImageNormal(WatermarkTextBuilder textBuilder, int rotation, string newFilename, Image imageFile)
        {
            using (Graphics graph = Graphics.FromImage(imageFile))
            {
                Font font = options.Font;
                double desiredWidth = imageFile.Width*0.9; // Watermark Width 90% of image
                SizeF stringSize = graph.MeasureString(textBuilder.GetText(), font);
                float widthRatio = stringSize.Width/font.SizeInPoints;
                // The width-based candidate size fills 90% of the image width, found the same way
                // as in the fallback: the target width divided by the width measured per point.
                double widthFontSize = (desiredWidth/(widthRatio));

                double desiredHeight = CalcDesiredHeight(imageFile);
                stringSize = graph.MeasureString(textBuilder.GetText(), font);
                // The measured height is divided by font.Height, the line spacing, so the
                // height-based size is the target height scaled by that ratio.
                float heightRatio = stringSize.Height/font.Height;
                double heightFontSize = (desiredHeight/(heightRatio));

                Font desiredFont = new Font(font.Name, (float) heightFontSize);

                SizeF desiredSize = graph.MeasureString(textBuilder.GetText(), desiredFont);

                // The height-based size is kept unless its text would be wider than 90% of the
                // image. In that case the width-based size is used, so the tighter of the two
                // limits wins.
                if (desiredSize.Width > desiredWidth)
                {
                    desiredFont = new Font(font.Name, (float) widthFontSize);
                }

                // Reset the desiredSize, as it may / may not have changed,
                desiredSize = graph.MeasureString(textBuilder.GetText(), desiredFont);

                if (rotation == 0)
                {
                    // Only the upright case uses TextPosition. The rotated branch lays text out in
                    // a full-image rectangle with whatever StringFormat the builder already holds.
                    Point position = TextPosition(textBuilder, imageFile, desiredSize);

                    graph.DrawString(textBuilder.GetText(), desiredFont, new SolidBrush(options.FontColor), position.X, position.Y, textBuilder.StringFormat);
                }
                else
                {
                    // For a 4000×3000 image with rotation 90, the origin moves to (4000, 0) and
                    // the axes turn clockwise. The rectangle of 3000 by 4000 then maps exactly
                    // onto the image. For 270, moving the origin to (0, 3000) does the same.
                    SizeF axisOffset = graph.VisibleClipBounds.Size;
                    if (rotation == 90)
                    {
                        graph.TranslateTransform(axisOffset.Width, 0);
                    }
                    else
                    {
                        graph.TranslateTransform(0f, axisOffset.Height);
                    }
                    graph.RotateTransform(rotation);

                    graph.DrawString(textBuilder.GetText(), desiredFont, new SolidBrush(options.FontColor), new RectangleF(0, 0, axisOffset.Height, axisOffset.Width), textBuilder.StringFormat);

                    // Clears the translation and rotation so that nothing drawn afterwards on this
                    // Graphics inherits them.
                    graph.ResetTransform();
                }
                SaveJpeg(newFilename, imageFile, JpgQuality);
            }
        }

        /// <summary>
        /// Returns a Graphics for the image or, if that throws, one for a new bitmap of the same
        /// size into which the image has been drawn. In the second case the drawing does not reach
        /// the original image.
        /// </summary>
        private Graphics GetGraphicFromImage(Image imageFile)
        {
            Graphics result;
            try
            {

                result = Graphics.FromImage(imageFile);

            }
            catch (Exception)
            {
                Image temp = new Bitmap(imageFile.Width, imageFile.Height);
                result = Graphics.FromImage(temp);
                result.DrawImage(imageFile, 0, 0);
            }
            return result;
        }

        /// <summary>
        /// Reads the EXIF Orientation tag (0x112) and looks at only the first byte of its value. A
        /// value of 6 maps to 270, 8 maps to 90, and anything else, or a missing tag, gives 0.
        /// </summary>
        private static int GetImageRotation(Image imageFile)
        {
            int rotation = 0;
            foreach (PropertyItem propItem in imageFile.PropertyItems)
            {
                // Orientation (these are for Exif images, which is what you have) 
                if (propItem.Id == 0x112)
                {
                    if (propItem.Value[0] == 6)
                    {
                        rotation = 270;
                    }
                    if (propItem.Value[0] == 8)
                    {
                        rotation = 90;
                    }
                }
            }
            return rotation;
        }

        private bool ValidJpegImage()
        {
            // Only the file extension is checked, case-insensitively through ToUpper; the file
            // contents are not inspected.
            if (Path.GetExtension(imageFileName).ToUpper() == ".JPG" || Path.GetExtension(imageFileName).ToUpper() == ".JPEG")
                return true;

            if (StdErrReceived != null)
                StdErrReceived(this, new DataReceivedEventArgs(String.Format(Localization.ErrorWatermarkImageType, imageFileName)));

            return false;
        }

        /// <summary>Write JPEG compression quality using dot Net framework system object</summary>     
        private void SaveJpeg(string path, Image img, long quality)
        {
            // Find the correct image codec
            ImageCodecInfo codec = getEncoderInfo("image/jpeg");

            if (codec == null)
            {
                return;
            }

            // One encoder parameter holds the quality as a long, the type the JPEG Quality
            // parameter expects.
            EncoderParameters parms = new EncoderParameters(1) { Param = { [0] = new EncoderParameter(Encoder.Quality, quality) } };


            img.Save(path, codec, parms);
        }

        /// <summary> Retrieve a specific format type from the ImageEncoders </summary> 
        private ImageCodecInfo getEncoderInfo(string mimeType)
        {
            // Scans the installed GDI+ encoders for an exact MIME-type string match and throws
            // when none is found.
            foreach (ImageCodecInfo encoder in ImageCodecInfo.GetImageEncoders())
            {
                if (encoder.MimeType == mimeType)
                    return encoder;
            }
            throw new Exception("Image codec not found");
        }
    }

    /// <summary>
    /// Stored through the application settings as XML. Font itself is skipped by the serializer and
    /// travels as FontSerialize instead.
    /// </summary>
    [Serializable]
    [System.Configuration.SettingsSerializeAs(System.Configuration.SettingsSerializeAs.Xml)]
    public class WatermarkOptions
    {
        public WatermarkLocation Location { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public Font Font { get; set; }

        [System.ComponentModel.Browsable(false)]
        public string FontSerialize
        {
            get { return System.ComponentModel.TypeDescriptor.GetConverter(typeof(Font)).ConvertToInvariantString(Font); }
            // Converts through the Font TypeConverter's invariant string form, so the value
            // round-trips without depending on culture. A string that does not convert to a Font
            // leaves Font null.
            set { Font = System.ComponentModel.TypeDescriptor.GetConverter(typeof(Font)).ConvertFromInvariantString(value) as Font; }
        }

        /// <summary>
        /// Color cannot be XML-serialized directly, so the XmlColor type named here is used for
        /// this element.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Type = typeof(RellikSoftware.Common.Common.XmlColor))]
        public Color FontColor { get; set; }

        public int Padding { get; set; }

        public WaterMarkSize FontSize { get; set; }

        /// <summary>
        /// The defaults are bottom-right placement, bold Verdana at 128 pt, green at half alpha and
        /// padding of 5. FontSize is not set, so it keeps the enum's zero value.
        /// </summary>
        public WatermarkOptions()
        {
            Location = WatermarkLocation.BottomRight;
            Font = new Font("Verdana", 128, FontStyle.Bold);
            FontColor = Color.FromArgb(128, 0, 255, 0);
            Padding = 5;
        }
    }
}
