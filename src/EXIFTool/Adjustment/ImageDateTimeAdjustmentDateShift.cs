/*
 * Moves each image's own date by a fixed TimeSpan. It reads the date from the image through the
 * exiftool wrapper, adds the span, and stores the result as an absolute date in the shared
 * arguments.
 */
using System;
using System.IO;
using EXIFDateChanger.Conversion;
using EXIFDateChanger.EXIFTool.Exceptions;

namespace EXIFDateChanger.EXIFTool.Adjustment
{
    public class ImageDateTimeAdjustmentDateShift : IImageDateTimeAdjustment
    {
        private readonly TimeSpan timeSpan;

        public ImageDateTimeAdjustmentDateShift(TimeSpan timeSpan)
        {
            this.timeSpan = timeSpan;
        }

        public void AdjustedDateTime(EXIFToolBR exifToolBr, FileInfo fileInfo, FileTypeValid fileType)
        {
            try
            {
                // A null result and a DateNotFoundException both clear the date arguments.
                DateTime? ImageTime = exifToolBr.GetDateTimeFromImage(fileInfo.FullName, fileType);
                if (ImageTime != null)
                {
                    // A negative span moves the date back, and 2020:01:02 10:10:10 plus one hour
                    // becomes 11:10:10. Add throws if the result leaves the DateTime range, and
                    // that exception is not caught here.
                    ImageTime = ImageTime.Value.Add(this.timeSpan);
                    exifToolBr.Arguments.SetFixedDate(ImageTime.Value, fileType);
                }
                else
                {
                    exifToolBr.Arguments.ClearDateValues();
                }
            }
            catch (DateNotFoundException)
            {
                exifToolBr.Arguments.ClearDateValues();
            }
        }

        public string Description
        {
            get { return "DateTime Shift"; }
        }
    }
}
