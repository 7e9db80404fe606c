/*
 * Holds a file name and a file mask, both public fields that the constructor sets together.
 */
namespace EXIFDateChanger.EXIFTool
{
    class FileRenamer
    {
        public string FileMask;
        public string FileName;

        public FileRenamer(string fileName, string fileMask)
        {
            FileMask = fileMask;
            FileName = fileName;
        }

        public void StripDate()
        {

        }
    }
}
