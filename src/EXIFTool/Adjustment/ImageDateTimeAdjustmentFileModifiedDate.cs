/*
 * Writes each file's last-write time, in local time, as an absolute date into the shared
 * arguments, replacing earlier date values; the description comes from localized resources.
 */
using System.IO;
using EXIFDateChanger.Resources;

namespace EXIFDateChanger.EXIFTool.Adjustment
{
    public class ImageDateTimeAdjustmentFileModifiedDate : AImageDateTimeAdjustment
    {
        public override void AdjustedDateTime(EXIFToolBR exifToolBr, FileInfo fileInfo, FileTypeValid fileType)
        {
            exifToolBr.Arguments.SetFixedDate(fileInfo.LastWriteTime, fileType);
        }

        public override string Description
        {
            get { return Localization.FileModifiedDate; }
        }
    }
}
