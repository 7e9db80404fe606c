/*
 * Contract for a date-time adjustment applied to one file, with a display description.
 */
namespace EXIFDateChanger.EXIFTool.Adjustment
{
    public interface IImageDateTimeAdjustment
    {
        void AdjustedDateTime(EXIFToolBR exifToolBr, System.IO.FileInfo fileInfo, FileTypeValid fileType);
        string Description { get; }
    }
}
