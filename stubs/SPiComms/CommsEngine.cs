// Stand-in for the device and its comms library, written from the program's calls. It simulates
// one device whose state lives in a folder on disk: $SPICOMMS_DEVICE_DIR, or ~/.spicomms-device.
// The program uses CommsEngine only as the container of NAKTypes.
namespace SPiComms
{
    public static class CommsEngine
    {
        // Why the simulated device refused the last command; None when it was carried out.
        public enum NAKTypes : byte
        {
            None = 0,
            NotConnected = 1,
            BadPath = 2,
            NoSuchFile = 3,
            NoSuchFolder = 4,
            NoFileOpen = 5,
            OutOfRange = 6,
            StorageError = 7
        }
    }
}
