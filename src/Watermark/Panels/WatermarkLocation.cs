namespace EXIFDateChanger.Watermark.Panels
{
    /// <summary>
    /// The nine places a caption can be drawn at.
    /// </summary>
    public enum WatermarkLocation
    {
        TopLeft,
        TopCenter,
        TopRight,
        CenterLeft,
        Center,
        CenterRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }
}
