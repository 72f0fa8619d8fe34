using System;

public static partial class FileDownloader
{
    public sealed partial class DownloadRecord
    {
        public void SetValue(Int16 value)
        {
            id = value;
        }

        public void SetValue(Byte[] value)
        {
            data = value;
        }

        public void SetValue(UInt32 value)
        {
            checksum = value;
        }

        public Byte[] GetData()
        {
            return data;
        }

        public UInt32 GetChecksum()
        {
            return checksum;
        }
    }
}
