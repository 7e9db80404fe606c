using System;

namespace EXIFDateChanger
{
    /// <summary>
    /// Carries one message's text to a DataReceivedHandler.
    /// </summary>
    public class DataReceivedEventArgs : EventArgs
    {
        public string Data { get; }

        public DataReceivedEventArgs(string data)
        {
            Data = data;
        }
    }
}
