/*
 * Exception raised when a date cannot be read; the adjustments that read image dates catch it and
 * clear the date arguments.
 */
using System;

namespace EXIFDateChanger.EXIFTool.Exceptions
{
    public class DateNotFoundException: Exception
    {
        public string FileName = null;
        public string Date = null;
        
        public DateNotFoundException(string fileName,string date,string message)
            : base(message)
        {
            this.FileName = fileName;
            this.Date = date;
        }

        public DateNotFoundException(string message)
            : base(message)
        {
            
        }

        public override string ToString()
        {
            // With a file name, this reports a parse failure naming the file and the date text;
            // otherwise it returns only the message.
            if (!string.IsNullOrEmpty(FileName))
            {
                return string.Format("Failed to parse date from {0} with {1}",FileName,Date);
            }
            else
                return Message;
        }
    }
}
