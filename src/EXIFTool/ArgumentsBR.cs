/*
 * Holds three exiftool argument sets, one for each FileTypeValid value (Valid, Other, Video), each
 * a TagBuilderBR of Tag entries created once in the constructor. The properties are write-through
 * setters: each looks up named tags in one or more sets and flips Enabled, sets TagValue or sets
 * OverrideValue, so one option can land in different sets under different tag names. SetFixedDate
 * and ClearDateValues manage the date tags that the adjustment classes write for each file. A
 * setter only works for sets where CreateTagBuilder registered its tag name, since getTagByName
 * throws on an unknown name.
 */
using System.Collections.Generic;
using System.Globalization;

namespace EXIFDateChanger.EXIFTool
{
    public class ArgumentsBR
    {
        /// <summary>
        /// Keyed by file type and filled by CreateTagBuilder. Every setter indexes it directly, so
        /// removing or replacing an entry from outside makes those setters throw.
        /// </summary>
        public Dictionary<FileTypeValid, TagBuilderBR> TagBuilder;

        public ArgumentsBR()
        {
            // Must run before any setter, because each setter indexes all the keys it needs
            // without checking that they exist.
            CreateTagBuilder();
        }

        /// <summary>
        /// Set value for Recursive
        /// </summary>
        public bool Recursive
        {
            set
            {
                // Tag recursive has ID r and is a switch, so when enabled it renders as -r in
                // every set's argument string; when disabled it renders nothing.
                TagBuilder[FileTypeValid.Valid].getTagByName("recursive").Enabled = value;
                TagBuilder[FileTypeValid.Other].getTagByName("recursive").Enabled = value;
                TagBuilder[FileTypeValid.Video].getTagByName("recursive").Enabled = value;
            }
        }

        /// <summary>
        /// Set value for Verbose
        /// </summary>
        public bool Verbose
        {
            set
            {
                // Switch with ID v, rendered as -v in all three sets when enabled.
                TagBuilder[FileTypeValid.Valid].getTagByName("verbose").Enabled = value;
                TagBuilder[FileTypeValid.Other].getTagByName("verbose").Enabled = value;
                TagBuilder[FileTypeValid.Video].getTagByName("verbose").Enabled = value;
            }
        }

        /// <summary>
        /// Set value for Short
        /// </summary>
        /// <remarks>
        /// Uses the short and extra ShortFormat
        /// </remarks>
        public bool Short
        {
            set
            {
                // Only the Valid set has these two tags; enabling both renders -s -S there and
                // nothing in the other sets.
                TagBuilder[FileTypeValid.Valid].getTagByName("short").Enabled = value;
                TagBuilder[FileTypeValid.Valid].getTagByName("extrashort").Enabled = value;
            }
        }

        /// <summary>
        /// Set value for Fast
        /// </summary>
        public bool Fast
        {
            set
            {
                // Registered only in the Valid set, so other file types never get it; the switch
                // renders as -fast2.
                TagBuilder[FileTypeValid.Valid].getTagByName("fast2").Enabled = value;
            }
        }

        /// <summary>
        /// Set value for PreserveOrigModifyDate
        /// </summary>
        public bool PreserveOrigModifyDate
        {
            set
            {
                // Switch with ID P, so each set gets -P when enabled.
                TagBuilder[FileTypeValid.Valid].getTagByName("preserveorigmodifydate").Enabled = value;
                TagBuilder[FileTypeValid.Other].getTagByName("preserveorigmodifydate").Enabled = value;
                TagBuilder[FileTypeValid.Video].getTagByName("preserveorigmodifydate").Enabled = value;
            }
        }

        /// <summary>
        /// Set value for OverwriteOriginal
        /// </summary>
        public bool OverwriteOriginal
        {
            get
            {
                // Reads only the Valid set. The setter keeps all three sets in step, so this value
                // matches the others as long as nothing writes them separately through the
                // TagBuilder dictionary.
                return TagBuilder[FileTypeValid.Valid].getTagByName("overwrite_original").Enabled;

            }
            set
            {
                TagBuilder[FileTypeValid.Valid].getTagByName("overwrite_original").Enabled = value;
                TagBuilder[FileTypeValid.Other].getTagByName("overwrite_original").Enabled = value;
                TagBuilder[FileTypeValid.Video].getTagByName("overwrite_original").Enabled = value;
            }
        }

        /// <summary>
        /// Set value for CameraMake
        /// </summary>
        public string CameraMake
        {
            set
            {
                // OverrideValue replaces normal rendering, so the tag emits exactly -make=<value>,
                // with no quoting of the value; Canon gives "-make=Canon ". Even a null or empty
                // value gives "-make=", which is non-empty and therefore still emitted.
                TagBuilder[FileTypeValid.Valid].getTagByName("make").OverrideValue = string.Format("-make={0}", value);
            }
        }

        /// <summary>
        /// Set value for ClearEXIFData
        /// </summary>
        public bool ClearEXIFData
        {
            set
            {
                // The all= switch renders as -all= in the Valid set only.
                TagBuilder[FileTypeValid.Valid].getTagByName("all=").Enabled = value;
            }
        }

        /// <summary>
        /// Set value for ClearGeoTagging
        /// </summary>
        public bool ClearGeoTagging
        {
            set
            {
                // Three separate switches in the Valid set, each rendered as -<id> when enabled;
                // the other xmp gps tags registered in CreateTagBuilder are not changed here.
                TagBuilder[FileTypeValid.Valid].getTagByName("gps:all=").Enabled = value;
                TagBuilder[FileTypeValid.Valid].getTagByName("xmp:geotag=").Enabled = value;
                TagBuilder[FileTypeValid.Valid].getTagByName("gps*=").Enabled = value;
            }
        }

        /// <summary>
        /// Set value for CameraModel
        /// </summary>
        public string CameraModel
        {
            set
            {
                // Same override pattern as CameraMake: the Valid set emits -model=<value>
                // unquoted, and a null or empty value still emits -model=.
                TagBuilder[FileTypeValid.Valid].getTagByName("model").OverrideValue = string.Format("-model={0}", value);
            }
        }

        /// <summary>
        /// Set value for IgnoreMinorErrors
        /// </summary>
        public bool IgnoreMinorErrors
        {
            set
            {
                // Switch with ID m, rendered as -m. Other has no such tag, so setting it there
                // would throw.
                TagBuilder[FileTypeValid.Valid].getTagByName("ignoreMinorErrors").Enabled = value;
                TagBuilder[FileTypeValid.Video].getTagByName("ignoreMinorErrors").Enabled = value;
            }
        }

        /// <summary>
        /// Set value for Latin
        /// </summary>
        public bool Latin
        {
            set
            {
                // Switch with ID L, rendered as -L in the Valid and Video sets.
                TagBuilder[FileTypeValid.Valid].getTagByName("Latin").Enabled = value;
                TagBuilder[FileTypeValid.Video].getTagByName("Latin").Enabled = value;
            }
        }

        /// <summary>
        /// Set value for Duplicates
        /// </summary>
        public bool Duplicates
        {
            set
            {
                // Switch with ID a, set in the Valid set only.
                TagBuilder[FileTypeValid.Valid].getTagByName("duplicates").Enabled = value;
            }
        }

        /// <summary>
        /// Set value for the model Filter
        /// </summary>
        public string ModelFilter
        {
            set
            {
                // An empty string disables the model filter instead of matching an empty model.
                if (value == "")
                {
                    TagBuilder[FileTypeValid.Valid].getTagByName("if-model").ClearValues();
                    TagBuilder[FileTypeValid.Video].getTagByName("if-model").ClearValues();
                    return;
                }
                // NONE asks for files whose Model is empty: it becomes an empty string and
                // produces $Model eq ''.
                if (value == "NONE") value = "";
                // Backslashes are escaped before quotes, so a quote in the value stays inside the
                // single-quoted expression. Escaping quotes first would double the backslash just
                // added. Example: O'Brien becomes O\'Brien. A null value skips escaping and
                // concatenates as empty, giving the same expression as NONE.
                if (value != null) value = value.Replace("\\", "\\\\").Replace("'", "\\'");
                // Both if-model tags have ID if and render as -if followed by the quoted
                // expression. Other has no if-model tag, so its files are never filtered by model.
                TagBuilder[FileTypeValid.Valid].getTagByName("if-model").TagValue = "$Model eq '" + value + "'";
                TagBuilder[FileTypeValid.Video].getTagByName("if-model").TagValue = "$Model eq '" + value + "'";
            }
        }

        /// <summary>
        /// Set value for the ignore dir
        /// </summary>
        public string IgnoreDir
        {
            set
            {
                // ignoredir has ID i and is a value tag, so a non-empty value renders as -i
                // <quoted value>. An empty string clears the tag through TagValue's setter, and
                // Other has no ignoredir tag.
                TagBuilder[FileTypeValid.Valid].getTagByName("ignoredir").TagValue = value;
                TagBuilder[FileTypeValid.Video].getTagByName("ignoredir").TagValue = value;
            }
        }

        /// <summary>
        /// Set value for OutputFolder
        /// </summary>
        public string OutputFolder
        {
            set
            {
                // Value tags render from TagValue, so it is the assigned value that produces -o
                // <quoted folder>. An empty folder clears the tag, including the Enabled flag set
                // just before it.
                TagBuilder[FileTypeValid.Valid].getTagByName("outputfolder").Enabled = true;
                TagBuilder[FileTypeValid.Valid].getTagByName("outputfolder").TagValue = value;
                TagBuilder[FileTypeValid.Other].getTagByName("outputfolder").Enabled = true;
                TagBuilder[FileTypeValid.Other].getTagByName("outputfolder").TagValue = value;
                TagBuilder[FileTypeValid.Video].getTagByName("outputfolder").Enabled = true;
                TagBuilder[FileTypeValid.Video].getTagByName("outputfolder").TagValue = value;
            }
        }

        /// <summary>
        /// Set the DateGreaterThanFilter member
        /// </summary>
        public System.DateTime? DateGreaterThanFilter
        {
            set
            {
                // Null clears the if-datege tag in every set, dropping the date condition.
                if (value == null)
                {
                    TagBuilder[FileTypeValid.Valid].getTagByName("if-datege").ClearValues();
                    TagBuilder[FileTypeValid.Other].getTagByName("if-datege").ClearValues();
                    TagBuilder[FileTypeValid.Video].getTagByName("if-datege").ClearValues();
                }
                else
                {
                    // For example, 5 Mar 2021 becomes 2021:03:05. Zero-padded, year-first text
                    // sorts in date order, so the text comparison ge works as an on-or-after test.
                    // A stored value like 2021:03:05 08:00:00 also passes, because it begins with
                    // the compared text.
                    string datevalue = value.Value.ToString("yyyy:MM:dd", CultureInfo.InvariantCulture);
                    // Each set compares a different date tag: CreateDate for Valid, FileCreateDate
                    // for Other and the QuickTime createdate for Video.
                    TagBuilder[FileTypeValid.Valid].getTagByName("if-datege").TagValue = "$CreateDate ge '" + datevalue + "'";
                    TagBuilder[FileTypeValid.Other].getTagByName("if-datege").TagValue = "$FileCreateDate ge '" + datevalue + "'";
                    TagBuilder[FileTypeValid.Video].getTagByName("if-datege").TagValue = "$quicktime:createdate ge '" + datevalue + "'";
                }
            }
        }

        /// <summary>
        /// Sets the CaptionAbstract member
        /// </summary>
        public string CaptionAbstract
        {
            set
            {
                // The same text goes into Caption-Abstract and Title in the Valid set, but Video
                // gets only Caption-Abstract. All of them are override strings, so the value is
                // not quoted.
                TagBuilder[FileTypeValid.Valid].getTagByName("Caption-Abstract").OverrideValue = string.Format("-Caption-Abstract={0}", value);
                TagBuilder[FileTypeValid.Valid].getTagByName("Title").OverrideValue = string.Format("-Title={0}", value);
                TagBuilder[FileTypeValid.Video].getTagByName("Caption-Abstract").OverrideValue = string.Format("-Caption-Abstract={0}", value);
            }
        }

        /// <summary>
        /// Sets the CopyrightNotice member
        /// </summary>
        public string CopyrightNotice
        {
            set
            {
                TagBuilder[FileTypeValid.Valid].getTagByName("CopyrightNotice").OverrideValue = string.Format("-copyright={0}", value);
                TagBuilder[FileTypeValid.Video].getTagByName("CopyrightNotice").OverrideValue = string.Format("-copyright={0}", value);
            }
        }
        /// <summary>
        /// Sets the Credit member
        /// </summary>
        public string Credit
        {
            set
            {
                // Credit fills -credit and -Creator for the Valid set, and only -Credit for the
                // Video set.
                TagBuilder[FileTypeValid.Valid].getTagByName("Credit").OverrideValue = string.Format("-credit={0}", value);
                TagBuilder[FileTypeValid.Valid].getTagByName("Creator").OverrideValue = string.Format("-Creator={0}", value);
                TagBuilder[FileTypeValid.Video].getTagByName("Credit").OverrideValue = string.Format("-Credit={0}", value);
            }

        }

        /// <summary>
        /// Sets the keyword member
        /// </summary>
        public string Keywords
        {
            set
            {
                // The += form adds to the Keywords list rather than replacing it; the whole
                // argument is one unquoted override string, such as -Keywords+=holiday.
                TagBuilder[FileTypeValid.Valid].getTagByName("Keywords+=").OverrideValue = string.Format("-Keywords+={0}", value);
            }
        }

        /// <summary>
        /// Clear all the dates and sets the new date for the three EXIF dates
        /// </summary>
        /// <remarks>
        /// Sets AllDates and DateTimeDigitized, plus the file and QuickTime dates
        /// </remarks>
        public void SetFixedDate(System.DateTime datetime, FileTypeValid fileType)
        {
            // Clearing first drops any earlier shift (+= or -=) or fixed values, so they are not
            // emitted alongside the new absolute date.
            ClearDateValues();
            // For example 2 Jan 2020 10:10:10 becomes "2020:01:02 10:10:10"; HH gives 24-hour
            // time, and the invariant culture keeps the colons and the Gregorian year.
            var date = datetime.ToString("yyyy:MM:dd HH:mm:ss", CultureInfo.InvariantCulture);
            // Every set gets the same date text. Other writes only the file-system creation date,
            // Valid writes AllDates and DateTimeDigitized, and Video writes three QuickTime dates
            // and AllDates. These IDs end with =, so each renders as -ID directly followed by the
            // quoted date.
            TagBuilder[FileTypeValid.Other].getTagByName("FileCreateDate=").TagValue = date;
            TagBuilder[FileTypeValid.Valid].getTagByName("AllDates=").TagValue = date;
            TagBuilder[FileTypeValid.Valid].getTagByName("DateTimeDigitized=").TagValue = date;

            TagBuilder[FileTypeValid.Video].getTagByName("quicktime:createdate=").TagValue = date;
            TagBuilder[FileTypeValid.Video].getTagByName("quicktime:MediaCreateDate=").TagValue = date;
            TagBuilder[FileTypeValid.Video].getTagByName("quicktime:MediaModifyDate=").TagValue = date;
            TagBuilder[FileTypeValid.Video].getTagByName("AllDates=").TagValue = date;
        }

        /// <summary>
        /// Clears the values of the date tags in each TagBuilder of the dictionary.
        /// </summary>
        public void ClearDateValues()
        {
            // Resets the value, Enabled and OverrideValue of the absolute, += and -= forms of the
            // listed date tags in all three sets; metadata, option and filter tags keep their
            // settings. SetFixedDate calls it first, and the adjustments call it when no image
            // date is found.
            TagBuilder[FileTypeValid.Valid].getTagByName("AllDates=").ClearValues();
            TagBuilder[FileTypeValid.Valid].getTagByName("AllDates-=").ClearValues();
            TagBuilder[FileTypeValid.Valid].getTagByName("AllDates+=").ClearValues();
            TagBuilder[FileTypeValid.Valid].getTagByName("DateTimeDigitized=").ClearValues();
            TagBuilder[FileTypeValid.Valid].getTagByName("DateTimeOriginal=").ClearValues();
            TagBuilder[FileTypeValid.Valid].getTagByName("DateTimeOriginal-=").ClearValues();
            TagBuilder[FileTypeValid.Valid].getTagByName("DateTimeOriginal+=").ClearValues();
            TagBuilder[FileTypeValid.Valid].getTagByName("CreateDate=").ClearValues();
            TagBuilder[FileTypeValid.Valid].getTagByName("CreateDate-=").ClearValues();
            TagBuilder[FileTypeValid.Valid].getTagByName("CreateDate+=").ClearValues();
            TagBuilder[FileTypeValid.Valid].getTagByName("ModifyDate=").ClearValues();
            TagBuilder[FileTypeValid.Valid].getTagByName("ModifyDate-=").ClearValues();
            TagBuilder[FileTypeValid.Valid].getTagByName("ModifyDate+=").ClearValues();
            TagBuilder[FileTypeValid.Valid].getTagByName("AllDates=").ClearValues();
            TagBuilder[FileTypeValid.Valid].getTagByName("AllDates-=").ClearValues();
            TagBuilder[FileTypeValid.Valid].getTagByName("AllDates+=").ClearValues();

            TagBuilder[FileTypeValid.Other].getTagByName("FileCreateDate-=").ClearValues();
            TagBuilder[FileTypeValid.Other].getTagByName("FileCreateDate+=").ClearValues();
            TagBuilder[FileTypeValid.Other].getTagByName("FileCreateDate=").ClearValues();

            TagBuilder[FileTypeValid.Video].getTagByName("quicktime:createdate-=").ClearValues();
            TagBuilder[FileTypeValid.Video].getTagByName("quicktime:createdate+=").ClearValues();
            TagBuilder[FileTypeValid.Video].getTagByName("quicktime:createdate=").ClearValues();
            TagBuilder[FileTypeValid.Video].getTagByName("quicktime:MediaCreateDate-=").ClearValues();
            TagBuilder[FileTypeValid.Video].getTagByName("quicktime:MediaCreateDate+=").ClearValues();
            TagBuilder[FileTypeValid.Video].getTagByName("quicktime:MediaCreateDate=").ClearValues();
            TagBuilder[FileTypeValid.Video].getTagByName("quicktime:MediaModifyDate-=").ClearValues();
            TagBuilder[FileTypeValid.Video].getTagByName("quicktime:MediaModifyDate+=").ClearValues();
            TagBuilder[FileTypeValid.Video].getTagByName("quicktime:MediaModifyDate=").ClearValues();
            TagBuilder[FileTypeValid.Video].getTagByName("AllDates=").ClearValues();
            TagBuilder[FileTypeValid.Video].getTagByName("AllDates-=").ClearValues();
            TagBuilder[FileTypeValid.Video].getTagByName("AllDates+=").ClearValues();
        }

        /// <summary>
        /// Creates the TagBuilder dictionary
        /// </summary>
        private void CreateTagBuilder()
        {
            // Each set starts empty. The order of AddTag calls is the order of the tags in the
            // rendered argument string, since TagBuilderBR.ToString walks Tags in list order.
            TagBuilder = new Dictionary<FileTypeValid, TagBuilderBR>();
            TagBuilder.Add(FileTypeValid.Valid, new TagBuilderBR());
            TagBuilder.Add(FileTypeValid.Other, new TagBuilderBR());
            TagBuilder.Add(FileTypeValid.Video, new TagBuilderBR());

            // Two-argument tags use the ID as the name too; three-argument tags give a lookup name
            // and a different ID, so recursive renders as -r.
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("lang", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("recursive", "r", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("verbose", "v", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("DateTimeOriginal+=", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("DateTimeOriginal-=", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("DateTimeOriginal=", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("DateTimeDigitized=", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("AllDates+=", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("AllDates-=", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("AllDates=", TagType.tagValue));

            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("CreateDate+=", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("CreateDate-=", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("CreateDate=", TagType.tagValue));

            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("ModifyDate+=", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("ModifyDate-=", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("ModifyDate=", TagType.tagValue));

            // if-model and if-datege share the ID if but have distinct names, so both conditions
            // can be set at once and each renders its own -if argument.
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("if-model", "if", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("if-datege", "if", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("overwrite_original", TagType.tagSwitch));
            // A switch whose ID holds a copy-from-tag expression; when enabled it renders as
            // -FileName<DateTimeOriginal.
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("FileName<DateTimeOriginal", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("preserveorigmodifydate", "P", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("ignoredir", "i", TagType.tagValue));

            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("CopyrightNotice", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("Credit", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("Creator", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("Caption-Abstract", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("Title", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("ignoreMinorErrors", "m", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("Latin", "L", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("duplicates", "a", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("all=", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("Keywords+=", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("ext", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("fast2", TagType.tagSwitch));

            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("short", "s", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("extrashort", "S", TagType.tagSwitch));

            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("make", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("model", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("outputfolder", "o", TagType.tagValue));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("gps:all=", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("gps*=", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("xmp:geotag=", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("xmp:gpsaltitude=", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("xmp:gpsaltituderef=", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Valid].AddTag(new Tag("xmp:gpsareainformation=", TagType.tagSwitch));


            // The Other set has a shorter list: output folder, recursion, verbosity, the
            // FileCreateDate forms, -P, the date condition and overwrite.
            TagBuilder[FileTypeValid.Other].AddTag(new Tag("outputfolder", "o", TagType.tagValue));
            TagBuilder[FileTypeValid.Other].AddTag(new Tag("recursive", "r", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Other].AddTag(new Tag("verbose", "v", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Other].AddTag(new Tag("FileCreateDate+=", TagType.tagValue));
            TagBuilder[FileTypeValid.Other].AddTag(new Tag("FileCreateDate-=", TagType.tagValue));
            TagBuilder[FileTypeValid.Other].AddTag(new Tag("FileCreateDate=", TagType.tagValue));
            TagBuilder[FileTypeValid.Other].AddTag(new Tag("preserveorigmodifydate", "P", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Other].AddTag(new Tag("if-datege", "if", TagType.tagValue));
            TagBuilder[FileTypeValid.Other].AddTag(new Tag("overwrite_original", TagType.tagSwitch));

            // The Video set has date and metadata tags like the Valid set, plus QuickTime and
            // FileCreateDate forms; its rename switch copies from quicktime:createdate.
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("AllDates+=", TagType.tagValue));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("AllDates-=", TagType.tagValue));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("AllDates=", TagType.tagValue));

            TagBuilder[FileTypeValid.Video].AddTag(new Tag("CreateDate+=", TagType.tagValue));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("CreateDate-=", TagType.tagValue));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("CreateDate=", TagType.tagValue));

            TagBuilder[FileTypeValid.Video].AddTag(new Tag("ModifyDate+=", TagType.tagValue));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("ModifyDate-=", TagType.tagValue));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("ModifyDate=", TagType.tagValue));

            TagBuilder[FileTypeValid.Video].AddTag(new Tag("if-model", "if", TagType.tagValue));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("if-datege", "if", TagType.tagValue));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("overwrite_original", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("FileName<quicktime:createdate", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("preserveorigmodifydate", "P", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("ignoredir", "i", TagType.tagValue));

            TagBuilder[FileTypeValid.Video].AddTag(new Tag("CopyrightNotice", TagType.tagValue));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("Credit", TagType.tagValue));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("Caption-Abstract", TagType.tagValue));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("ignoreMinorErrors", "m", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("Latin", "L", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("duplicates", "a", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("outputfolder", "o", TagType.tagValue));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("recursive", "r", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("verbose", "v", TagType.tagSwitch));

            // QuickTime date tags in +=, -= and absolute forms; SetFixedDate writes the absolute
            // forms and ClearDateValues resets all of them.
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("quicktime:createdate+=", TagType.tagValue));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("quicktime:createdate-=", TagType.tagValue));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("quicktime:createdate=", TagType.tagValue));

            TagBuilder[FileTypeValid.Video].AddTag(new Tag("quicktime:MediaCreateDate+=", TagType.tagValue));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("quicktime:MediaCreateDate-=", TagType.tagValue));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("quicktime:MediaCreateDate=", TagType.tagValue));

            TagBuilder[FileTypeValid.Video].AddTag(new Tag("quicktime:MediaModifyDate+=", TagType.tagValue));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("quicktime:MediaModifyDate-=", TagType.tagValue));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("quicktime:MediaModifyDate=", TagType.tagValue));

            TagBuilder[FileTypeValid.Video].AddTag(new Tag("preserveorigmodifydate", "P", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("if-datege", "if", TagType.tagValue));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("overwrite_original", TagType.tagSwitch));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("FileCreateDate+=", TagType.tagValue));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("FileCreateDate-=", TagType.tagValue));
            TagBuilder[FileTypeValid.Video].AddTag(new Tag("FileCreateDate=", TagType.tagValue));

        }

        /// <summary>
        /// Clears all TagBuilders in the dictionary
        /// </summary>
        public void ClearValues()
        {
            // Resets every tag in all three sets, option switches and metadata overrides as well
            // as dates; the sets and their tags stay registered.
            TagBuilder[FileTypeValid.Valid].ClearValues();
            TagBuilder[FileTypeValid.Other].ClearValues();
            TagBuilder[FileTypeValid.Video].ClearValues();
        }



    }
}
