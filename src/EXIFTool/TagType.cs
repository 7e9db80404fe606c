namespace EXIFDateChanger.EXIFTool
{
    public enum TagType
    {
        /// <summary>
        /// Tag value
        /// </summary>
        tagValue = 0,
        /// <summary>
        /// The explicit values pin the numbering; an added kind needs a new number.
        /// </summary>
        tagSwitch = 1,
    }
}
