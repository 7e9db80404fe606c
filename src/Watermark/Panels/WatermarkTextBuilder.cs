using System.Drawing;

namespace EXIFDateChanger.Watermark.Panels
{
    /// <summary>
    /// The caption to draw and the StringFormat it is drawn with; ImageWatermarker.TextPosition
    /// replaces the format to match the chosen location.
    /// </summary>
    public class WatermarkTextBuilder
    {
        private readonly string text;

        public StringFormat StringFormat { get; set; } = new StringFormat();

        public WatermarkTextBuilder(string text)
        {
            this.text = text;
        }

        public string GetText()
        {
            return text;
        }
    }
}
