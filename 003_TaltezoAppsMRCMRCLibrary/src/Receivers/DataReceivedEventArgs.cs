/*
 * Event arguments that carry one received block of bytes as an array.
 */
using System;

namespace Taltezo.Apps.MRC.MRCLibrary.Receivers
{
    public class DataReceivedEventArgs : EventArgs
    {
        public byte[] Data { get; set; }
    }
}
