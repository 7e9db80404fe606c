namespace EXIFDateChanger.EXIFTool
{
    /// <summary>
    /// One command-line argument for the external utility: a switch that is on or off, or a tag
    /// with a value. TagName is the lookup key, TagID is what is written.
    /// </summary>
    public class Tag
    {
        public string TagID;
        public string TagName;
        private string tagValue = "";
        public TagType tagType;
        public bool Enabled = false;
        /// <summary>
        /// Empty means unused; any other text is emitted as given, with ToString's trailing space,
        /// and replaces normal rendering.
        /// </summary>
        public string OverrideValue = "";

        /// <param name="TagName">Name used to retrieve the value using the given property</param>
        /// <param name="TagID">The ID that exiftool.exe needs as an argument</param>
        /// <param name="tagType">The tag type can be a switch or value</param>
        public Tag(string TagName, string TagID, TagType tagType)
        {
            this.TagName = TagName;
            this.TagID = TagID;
            this.tagType = tagType;
        }


        /// <param name="TagID">The ID that exiftool.exe needs as an argument, the TagID will use the same value for the TagName</param>
        /// <param name="tagType">The tag type can be a switch or value</param>
        public Tag(string TagID, TagType tagType)
        {
            this.TagName = TagID;
            this.TagID = TagID;
            this.tagType = tagType;
        }

        /// <summary>
        /// Sets the value for a named tag
        /// </summary>
        public string TagValue
        {
            get { return tagValue; }
            set
            {
                // Setting an empty string clears the whole tag, including Enabled and
                // OverrideValue, not just the value.
                if (value == "")
                {
                    ClearValues();
                }
                else
                {
                    tagValue = value;
                }

            }

        }

        /// <summary>
        /// Builds a string using the tag and value to pass to cmd exiftool.exe
        /// </summary>
        /// <remarks>
        /// for example  To CHANGE the value for a TagName placeholder enter something like -DateTimeOriginal="2020:01:02 10:10:10"
        /// in the text box.
        /// </remarks>
        /// <returns>string</returns>
        public override string ToString()
        {
            // OverrideValue wins over both switch and value rendering, even when Enabled is false.
            if (OverrideValue != "") return OverrideValue + " ";
            if (tagType == TagType.tagSwitch)
            {
                return (Enabled) ? "-" + TagID + " " : "";
            }
            else
            {
                if (TagValue != "")
                {
                    // IDs ending in "=" take the quoted value directly after them, as in
                    // -AllDates="2020:01:02 10:10:10"; other IDs take the value as a separate
                    // word.
                    if (TagID.EndsWith("="))
                        return "-" + TagID + ExifUtils.QuoteString(TagValue) + " ";
                    else
                        return "-" + TagID + " " + ExifUtils.QuoteString(TagValue) + " ";
                }
                else
                    return "";
            }
        }

        /// <summary>
        /// Clears the value for the tag
        /// </summary>
        public void ClearValues()
        {
            // tagValue is reset to "", not null, because the render methods compare against "".
            tagValue = "";
            Enabled = false;
            OverrideValue = "";
        }

        /// <summary>
        /// Function to build individual arguments for a Process.StartInfo.ArgumentsList.
        /// </summary>
        /// <remarks>
        /// From MSDN documentation:
        /// Gets the collection of command-line arguments to use when starting the application.
        /// Arguments that contain spaces are surrounded by double quotation marks, no additional quotation marks need to be added.
        /// </remarks>
        /// <returns>string</returns>
        public string ToArgString()
        {
            if (OverrideValue != "") return OverrideValue;
            if (tagType == TagType.tagSwitch)
            {
                // Same rules as ToString but with no trailing space, so each result can be one
                // list entry.
                return (Enabled) ? "-" + TagID : "";
            }
            if (TagValue != "")
            {
                if (TagID.EndsWith("="))
                    return "-" + TagID + TagValue;
                else
                    return "-" + TagID + "\n" + TagValue;
            }
            return "";
        }
    }
}
