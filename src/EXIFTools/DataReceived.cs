/*
 * Handler signature for DataReceivedEventArgs events in the EXIFTools namespace.
 */
using System;
using EXIFDateChanger.EXIFTools;

namespace EXIFDateChanger.EXIFTools
{
    public delegate void DataReceivedHandler(Object sender, DataReceivedEventArgs e);
}
