/*
 * Writes each file's file-system creation time, in local time, as an absolute date into the shared
 * arguments, replacing earlier date values; the description comes from localized resources.
 */
using System.IO;
using EXIFDateChanger.Resources;

namespace EXIFDateChanger.EXIFTool.Adjustment
{
    public class ImageDateTimeAdjustmentFileCreatedDate : AImageDateTimeAdjustment
    {
        public override void AdjustedDateTime(EXIFToolBR exifToolBr, FileInfo fileInfo, FileTypeValid fileType)
        {
            exifToolBr.Arguments.SetFixedDate(fileInfo.CreationTime, fileType);
        }

        public override string Description
        {
            get { return Localization.FileCreatedDate; }
        }
    }
}
