/*
 * Writes a user-chosen date to each image. In full mode each call uses the stored date and then
 * advances it by a step, so files processed in turn get increasing dates. In date-only mode the
 * stored date's day is combined with the image's own time of day.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EXIFDateChanger.Conversion;
using EXIFDateChanger.EXIFTool.Exceptions;

namespace EXIFDateChanger.EXIFTool.Adjustment
{
    public class ImageDateTimeAdjustmentFixed : IImageDateTimeAdjustment
    {
        /// <summary>
        /// Not readonly: full mode advances it on every call, so the instance carries state from
        /// one file to the next.
        /// </summary>
        private DateTime fixedDateTime;
        private readonly TimeSpan incrementEachImageBy;

        private readonly bool adjustDateOnly;
        
        public ImageDateTimeAdjustmentFixed(DateTime fixedDateTime, bool adjustDateOnly,TimeSpan incrementEachImageBy)
        {
            this.fixedDateTime = fixedDateTime;
            this.incrementEachImageBy = incrementEachImageBy;
            this.adjustDateOnly = adjustDateOnly;
        }

        public ImageDateTimeAdjustmentFixed(DateTime fixedDateTime)
        {
            this.fixedDateTime = fixedDateTime;
            this.incrementEachImageBy = new TimeSpan();
            this.adjustDateOnly = false;
        }

        public void AdjustedDateTime(EXIFToolBR exifToolBr, FileInfo fileInfo, FileTypeValid fileType)
        {
            if (adjustDateOnly == false)
            {
                exifToolBr.Arguments.SetFixedDate(fixedDateTime, fileType);
                // Advanced after writing, so the first file gets the start value; with a
                // one-minute step, three files get 10:00, 10:01 and 10:02. A zero step, as from
                // the one-argument constructor, gives every file the same date.
                fixedDateTime = fixedDateTime.Add(incrementEachImageBy);
            }
            else
            {
                try
                {
                    DateTime imagedate;
                    DateTime? ImageTime = exifToolBr.GetDateTimeFromImage(fileInfo.FullName,fileType);
                    // With no image time, the stored date's own time is used. For example, stored
                    // 2021-05-01 and image 2019-12-24 18:30:15 give 2021-05-01 18:30:15;
                    // milliseconds are dropped and the step is not applied in this mode.
                    imagedate = ImageTime == null ? fixedDateTime : ImageTime.GetValueOrDefault();


                    exifToolBr.Arguments.SetFixedDate(new DateTime(fixedDateTime.Year, fixedDateTime.Month,
                        fixedDateTime.Day, imagedate.Hour, imagedate.Minute, imagedate.Second),fileType);
                }
                catch (DateNotFoundException)
                {
                    exifToolBr.Arguments.ClearDateValues();
                }
            }
        }

        public string Description
        {
            get { return "Fixed DateTime"; }
        }
    }
}
