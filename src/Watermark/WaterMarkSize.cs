/*
 * Three watermark sizes with explicit values: Small 0, Medium 1, Large 2.
 */
namespace EXIFDateChanger.Watermark
{
    public enum WaterMarkSize
    {
        Small = 0,
        Medium = 1,
        Large = 2
    }
}
