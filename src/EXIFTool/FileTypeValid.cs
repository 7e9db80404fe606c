/*
 * Five file classifications: Invalid, InvalidTrial, Valid, Video and Other.
 */
namespace EXIFDateChanger.EXIFTool
{
    public enum FileTypeValid
    {
        Invalid,
        InvalidTrial,
        Valid,
        Video,
        Other

    }
}
