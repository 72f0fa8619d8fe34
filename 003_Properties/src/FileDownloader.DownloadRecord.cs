using System;

public static partial class FileDownloader
{
    public sealed partial class DownloadRecord
    {
        public void SetId(Int16 value)
        {
            id = value;
        }

        public void SetData(Byte[] value)
        {
            data = value;
        }

        public void SetChecksum(UInt32 value)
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
