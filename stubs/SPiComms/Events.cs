// Stand-in for the device and its comms library, written from the program's calls. It simulates
// one device whose state lives in a folder on disk: $SPICOMMS_DEVICE_DIR, or ~/.spicomms-device.
// These are the event types the firmware screen subscribes to.
using System;

namespace SPiComms
{
    public delegate void SetTextEventHandler(object sender, SetTextEventArgs e);

    public delegate void SetProgressBytesEventHandler(object sender, SetProgressBytesEventArgs e);

    public class SetTextEventArgs : EventArgs
    {
        public SetTextEventArgs(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }

    // Only the type is used by the program (a handler nothing subscribes); the stand-in never raises it.
    public class SetProgressEventArgs : EventArgs
    {
        public SetProgressEventArgs(int progress)
        {
            iProgress = progress;
        }

        public int iProgress { get; private set; }
    }

    public class SetProgressBytesEventArgs : EventArgs
    {
        public SetProgressBytesEventArgs(uint bytesWritten, long bytesTotal)
        {
            uiBytesWritten = bytesWritten;
            lBytesTotal = bytesTotal;
        }

        public uint uiBytesWritten { get; private set; }

        public long lBytesTotal { get; private set; }
    }
}
