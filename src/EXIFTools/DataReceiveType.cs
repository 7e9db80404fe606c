namespace EXIFDateChanger.EXIFTools
{
    /// <summary>
    /// Data Receive Types enum
    /// </summary>
    public enum DataReceiveType
    {
        /// <summary>
        /// Standard output
        /// </summary>
        dtStandardOutput,
        /// <summary>
        /// Standard error
        /// </summary>
        dtStandardError
    };
}
