/*
 * Implements the adjustment contract as a no-op: AdjustedDateTime changes nothing, and Description
 * reports "No Date Adjustment".
 */
namespace EXIFDateChanger.EXIFTool.Adjustment
{
    public class ImageDateTimeAdjustmentNone : IImageDateTimeAdjustment
    {

        public ImageDateTimeAdjustmentNone()
        {
            
        }

        public void AdjustedDateTime(EXIFToolBR exifToolBr, System.IO.FileInfo fileInfo, FileTypeValid fileType)
        {

        }

        public string Description => "No Date Adjustment";
    }
}
