/*
 * Takes the date from text in the file name, extension included, and writes it as an absolute
 * date. A name with no parsable date leaves the date arguments exactly as they were.
 */
using System;
using System.IO;
using EXIFDateChanger.Conversion;
using EXIFDateChanger.Resources;

namespace EXIFDateChanger.EXIFTool.Adjustment
{
    public class ImageDateTimeAdjustmentFileName : AImageDateTimeAdjustment
    {
        public override void AdjustedDateTime(EXIFToolBR exifToolBr, FileInfo fileInfo, FileTypeValid fileType)
        {
            var mode = DateTimeRoutines.DateTimeFormat.UK;

            // A short date pattern starting with d, such as dd/MM/yyyy, selects EU order; any
            // other pattern, such as M/d/yyyy, keeps UK.
            if (System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.ToUpper()[0] == 'D') 
                mode = DateTimeRoutines.DateTimeFormat.EU;
            if (DateTimeRoutines.TryParseDateOrTime(fileInfo.Name, mode, out var fileNameDate))
                exifToolBr.Arguments.SetFixedDate(fileNameDate,fileType);
        }

        public override string Description
        {
            get { return Localization.TextInFileName; }
        }
    }
}
