/*
 * Declares the handler signature for events carrying DataReceivedEventArgs.
 */
using System;

namespace EXIFDateChanger
{
    public delegate void DataReceivedHandler(Object sender, DataReceivedEventArgs e);
}
