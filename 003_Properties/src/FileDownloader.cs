/*
 * Fetches one stored record through a stored procedure keyed by two strings, checks its bytes
 * against a stored checksum, and writes them to a file under the user's application data folder.
 * DownloadFile runs the command on the connection from SqlConnectionManager and reads only the
 * first row into a DownloadRecord. It writes the file only when AppCleanup.ComputeCrc32 of the
 * bytes equals the stored value. The shared connection is closed on both the normal and the
 * exception path, and the reader is closed before the result is returned.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

public static partial class FileDownloader
{
    public sealed partial class DownloadRecord
    {
        private Int16 id;
        private Byte[] data;
        /// <summary>
        /// Holds the column value read as a long and cast to UInt32; it is compared with the
        /// ComputeCrc32 result for data.
        /// </summary>
        private UInt32 checksum;
    }

    //下载程序集
    public static Boolean DownloadFile(String fileName, String firstKey, String secondKey)
    {
        //内部变量
        Boolean success = false;
        DownloadRecord record = new DownloadRecord();
        // Declared outside the try so the catch block and the final close can both reach it; it
        // stays null if anything fails before ExecuteReader returns.
        SqlDataReader reader = null;

        try
        {
            //设置内部变量
            SqlCommand command = new SqlCommand(StringTable.LookupString(1125033750)) { CommandType = CommandType.StoredProcedure, Connection = SqlConnectionManager.GetConnection() };

            //设置参数
            command.Parameters.AddWithValue(StringTable.LookupString(1125033841), firstKey);
            command.Parameters.AddWithValue(StringTable.LookupString(1125033794), secondKey);

            //获取
            reader = command.ExecuteReader();

            //解析
            if (reader.Read() == true)
            {
                record.SetId(SqlConnectionManager.GetShort(ref reader, StringTable.LookupString(1125033810)));
                record.SetData(SqlConnectionManager.GetBytes(ref reader, StringTable.LookupString(1125033820)));
                record.SetChecksum((UInt32)SqlConnectionManager.GetLong(ref reader, StringTable.LookupString(1125033641)));

                // A mismatch skips the write and leaves success false, so bytes that fail the
                // check are not written to disk.
                if (AppCleanup.ComputeCrc32(record.GetData()) == record.GetChecksum() )
                {
                    // FileMode.Create replaces any existing file with the same name. The path is
                    // the app-data folder plus a looked-up string plus fileName.
                    using (FileStream stream = new FileStream(Application.UserAppDataPath + StringTable.LookupString(1125033658) + fileName, FileMode.Create))
                    {
                        BinaryWriter writer = new BinaryWriter(stream);

                        //保存
                        writer.Write(record.GetData(), 0, record.GetData().Length);

                        //关闭
                        writer.Close();
                        stream.Close();
                    }

                    // Set only after the write completes; an exception while writing jumps to the
                    // catch and leaves it false.
                    success = true;
                }
            }

            //关闭
            SqlConnectionManager.CloseConnection();
        }
        catch (Exception ex) { ex.ToString(); if (reader != null) { reader.Close(); } SqlConnectionManager.CloseConnection(); }

        //关闭
        if (reader != null) { reader.Close(); }

        // False means no row came back, the checksum did not match, or an exception was caught.
        return success;
    }
}
