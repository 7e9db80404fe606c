/*
 * Base for adjustments that write a date into the shared exiftool arguments; ToString returns
 * Description, so displaying an instance shows that text.
 */
using System.IO;
using EXIFDateChanger.Conversion;

namespace EXIFDateChanger.EXIFTool.Adjustment
{
    public abstract class AImageDateTimeAdjustment : IImageDateTimeAdjustment
    {
        public abstract void AdjustedDateTime(EXIFToolBR exifToolBr, FileInfo fileInfo, FileTypeValid fileType);

        public abstract string Description { get; }

        public override string ToString()
        {
            return Description;
        }
    }
}
