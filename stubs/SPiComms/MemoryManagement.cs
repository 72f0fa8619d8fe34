// Stand-in for the device and its comms library, written from the program's calls. It simulates
// one device whose state lives in a folder on disk: $SPICOMMS_DEVICE_DIR, or ~/.spicomms-device.
// device.ini there is the device (present only while it exists; this code never creates it), its
// files are kept under storage/, their attribute bytes in attributes.ini, and the last firmware
// image installed in firmware.bin. Values the device changes are written back to device.ini.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace SPiComms
{
    public class MemoryManagement
    {
        // Only compared and passed on by the program; device.ini keeps the number (towbar_subscription=).
        public enum SubscriptionType : byte
        {
            None = 0
        }

        public event SetProgressBytesEventHandler SetProgressBytes;

        public event SetTextEventHandler SetText;

        public event SetTextEventHandler SetRemainingText;

        private const int ChunkSize = 4096;

        private bool connected;
        private string currentFile;
        private byte[] listing;
        private CommsEngine.NAKTypes lastNak;
        private CultureInfo culture = CultureInfo.InvariantCulture;
        private bool seedIssued;
        private int expectedAnswer;
        private Random random = new Random();

        public MemoryManagement()
        {
        }

        #region Library-wide (static)

        // Clears the library's record of a serial port in use (device.ini's port_in_use=), which
        // isSerialPortInUse reads.
        public static void RegistryDelete()
        {
            Dictionary<string, string> changes = new Dictionary<string, string>();
            changes["port_in_use"] = null;
            DeviceFolder.Write(DeviceFolder.SettingsFile, changes, true);
        }

        // True only when the device is present and device.ini says port_in_use=1.
        public static bool isSerialPortInUse()
        {
            return DeviceFolder.IsPresent() && DeviceFolder.GetFlag(DeviceFolder.Read(DeviceFolder.SettingsFile), "port_in_use", false);
        }

        // The device's hid= entry when present and set; empty otherwise.
        public static List<string> GetHIDDevices()
        {
            return HidList();
        }

        // The device's port name when present; empty otherwise (paired by index with GetWindowsSerialPortNames).
        public static string[] GetFilteredSerialPortNames()
        {
            return PortList();
        }

        // The device's port name when present; empty otherwise.
        public static string[] GetWindowsSerialPortNames()
        {
            return PortList();
        }

        // The device's port name when present; empty otherwise.
        public static string[] GetInstalledProductSerialPortNames()
        {
            return PortList();
        }

        // The device's port name when present; empty otherwise.
        public static string[] GetConnectedProductSerialPortNames()
        {
            return PortList();
        }

        // The device's hid= entry when present and set; empty otherwise.
        public static List<string> GetConnectedProductsHID()
        {
            return HidList();
        }

        private static string[] PortList()
        {
            if (!DeviceFolder.IsPresent())
            {
                return new string[0];
            }
            return new string[] { DeviceFolder.Port(DeviceFolder.Read(DeviceFolder.SettingsFile)) };
        }

        private static List<string> HidList()
        {
            List<string> list = new List<string>();
            if (DeviceFolder.IsPresent())
            {
                string hid = DeviceFolder.GetText(DeviceFolder.Read(DeviceFolder.SettingsFile), "hid", string.Empty);
                if (hid.Length != 0)
                {
                    list.Add(hid);
                }
            }
            return list;
        }

        #endregion

        #region Library unlock

        // Culture for the progress texts the stand-in raises.
        public void SetLanguage(CultureInfo cultureInfo)
        {
            if (cultureInfo != null)
            {
                culture = cultureInfo;
            }
        }

        // A fresh positive seed, picked so that MainForm's loop over it ends within 64 rounds.
        public int LoginRequestSeed()
        {
            while (true)
            {
                int seed = random.Next(1, int.MaxValue);
                int answer;
                if (LoginAnswer(seed, 64, out answer))
                {
                    expectedAnswer = answer;
                    seedIssued = true;
                    return seed;
                }
            }
        }

        // True only for the answer MainForm computes from the last seed issued; each seed is good
        // for one attempt, and with no seed outstanding every answer is refused.
        public bool Login(int answer)
        {
            bool accepted = seedIssued && answer == expectedAnswer;
            seedIssued = false;
            return accepted;
        }

        // The same loop as MainForm.setPermRegStatus (its bound changes as the seed does); false
        // when it would run more than maxRounds rounds.
        private static bool LoginAnswer(int seed, int maxRounds, out int answer)
        {
            answer = 0;
            for (int i = 0; i < seed; i++)
            {
                if (i >= maxRounds)
                {
                    return false;
                }
                seed ^= 1471029508;
                seed = seed << 1 ^ seed >> 31;
            }
            answer = seed;
            return true;
        }

        #endregion

        #region Session

        // True when the device is present (device.ini exists); message is then its port name,
        // otherwise it says why the connection failed.
        public bool Connect(out string message)
        {
            currentFile = null;
            if (!DeviceFolder.IsPresent())
            {
                connected = false;
                lastNak = CommsEngine.NAKTypes.NotConnected;
                message = "No device found: " + DeviceFolder.SettingsFile + " does not exist";
                return false;
            }
            try
            {
                Directory.CreateDirectory(DeviceFolder.Storage);
            }
            catch (Exception e)
            {
                connected = false;
                lastNak = CommsEngine.NAKTypes.StorageError;
                message = "Device storage unusable: " + e.Message;
                return false;
            }
            connected = true;
            lastNak = CommsEngine.NAKTypes.None;
            message = DeviceFolder.Port(DeviceFolder.Read(DeviceFolder.SettingsFile));
            return true;
        }

        // Ends the session; later device calls fail until Connect succeeds again.
        public void Disconnect()
        {
            EndSession();
        }

        // Ends the session, as Disconnect.
        public void Disconnect_Non_PC()
        {
            EndSession();
        }

        // Ends the session, as Disconnect (the device is expected to be unplugged).
        public void Disconnect_Unplug()
        {
            EndSession();
        }

        // The device restarts, which drops the session.
        public void RebootHandset()
        {
            if (Device() != null)
            {
                EndSession();
            }
        }

        private void EndSession()
        {
            connected = false;
            currentFile = null;
        }

        // The device's settings while it is connected and present, or null (NAK NotConnected).
        private Dictionary<string, string> Device()
        {
            if (!connected || !DeviceFolder.IsPresent())
            {
                EndSession();
                lastNak = CommsEngine.NAKTypes.NotConnected;
                return null;
            }
            lastNak = CommsEngine.NAKTypes.None;
            return DeviceFolder.Read(DeviceFolder.SettingsFile);
        }

        // Writes changed settings back to device.ini; false (NAK NotConnected) if it has gone.
        private bool Store(Dictionary<string, string> changes)
        {
            try
            {
                if (DeviceFolder.Write(DeviceFolder.SettingsFile, changes, true))
                {
                    return true;
                }
                EndSession();
                lastNak = CommsEngine.NAKTypes.NotConnected;
            }
            catch (Exception)
            {
                lastNak = CommsEngine.NAKTypes.StorageError;
            }
            return false;
        }

        private bool Store(string key, string value)
        {
            Dictionary<string, string> changes = new Dictionary<string, string>();
            changes[key] = value;
            return Store(changes);
        }

        // CommsEngine.NAKTypes.None when the last command was carried out, else why it was refused.
        public CommsEngine.NAKTypes GetNAKByte()
        {
            return lastNak;
        }

        #endregion

        #region Identity

        // True with serial= from device.ini; false (serial 0) when not connected or serial= is missing.
        public bool GetSerialNumber(out uint serialNumber)
        {
            serialNumber = 0;
            Dictionary<string, string> settings = Device();
            return settings != null && DeviceFolder.TryGetUInt(settings, "serial", out serialNumber);
        }

        // firmware_major= (default 0); 0 when not connected.
        public ushort GetFirmwareVersionMajor()
        {
            Dictionary<string, string> settings = Device();
            return settings == null ? (ushort)0 : (ushort)DeviceFolder.GetUInt(settings, "firmware_major", 0);
        }

        // firmware_minor= (default 0); 0 when not connected.
        public ushort GetFirmwareVersionMinor()
        {
            Dictionary<string, string> settings = Device();
            return settings == null ? (ushort)0 : (ushort)DeviceFolder.GetUInt(settings, "firmware_minor", 0);
        }

        // fpga_version= (default 0); 0 when not connected.
        public ushort GetFPGAVersion()
        {
            Dictionary<string, string> settings = Device();
            return settings == null ? (ushort)0 : (ushort)DeviceFolder.GetUInt(settings, "fpga_version", 0);
        }

        // debugN= for function N (default 0); 0 when not connected.
        public uint ReadDebugFunction(byte function)
        {
            Dictionary<string, string> settings = Device();
            return settings == null ? 0u : DeviceFolder.GetUInt(settings, "debug" + function.ToString(CultureInfo.InvariantCulture), 0);
        }

        // sd_state= (1 or 9 = card usable; default 1 for model 15, else 0); 0 when not connected.
        public byte GetSDCardState()
        {
            Dictionary<string, string> settings = Device();
            if (settings == null)
            {
                return 0;
            }
            uint defaultState = DeviceFolder.GetUInt(settings, "model", 0) == 15 ? 1u : 0u;
            return (byte)DeviceFolder.GetUInt(settings, "sd_state", defaultState);
        }

        // sd_serial= as bytes (hex in device.ini; empty when not set); null when not connected.
        public byte[] GetSDSerialNumber()
        {
            Dictionary<string, string> settings = Device();
            return settings == null ? null : DeviceFolder.GetBytes(settings, "sd_serial");
        }

        // Sets the device clock (clock= in device.ini, yyyy-MM-dd HH:mm:ss); ignored when not connected.
        public void SetRTCDateTime(DateTime dateTime)
        {
            if (Device() != null)
            {
                Store("clock", dateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            }
        }

        // Enters (true) or leaves (false) SD card update mode (sd_updating= 1/0); ignored when not connected.
        public void SetSDCardUpdateStatus(bool updating)
        {
            if (Device() != null)
            {
                Store("sd_updating", updating ? "1" : "0");
            }
        }

        // Switches group 1..64 on or off (groups= lists the active ones); other numbers are refused (NAK OutOfRange).
        public void ActivateGroup(byte group, bool activate)
        {
            Dictionary<string, string> settings = Device();
            if (settings == null)
            {
                return;
            }
            if (group < 1 || group > 64)
            {
                lastNak = CommsEngine.NAKTypes.OutOfRange;
                return;
            }
            List<int> groups = new List<int>();
            foreach (string part in DeviceFolder.GetText(settings, "groups", string.Empty).Split(','))
            {
                int number;
                if (int.TryParse(part.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out number) && !groups.Contains(number))
                {
                    groups.Add(number);
                }
            }
            groups.Remove(group);
            if (activate)
            {
                groups.Add(group);
            }
            groups.Sort();
            List<string> texts = new List<string>();
            foreach (int number in groups)
            {
                texts.Add(number.ToString(CultureInfo.InvariantCulture));
            }
            Store("groups", string.Join(",", texts.ToArray()));
        }

        // Stores the image in firmware.bin and sets the firmware version, raising SetText,
        // SetProgressBytes and SetRemainingText on the calling thread as it goes. True when
        // installed; false when not connected, the image is empty, or it can't be stored.
        public bool InstallFirmware(MemoryStream image, uint versionMajor, uint versionMinor)
        {
            if (Device() == null)
            {
                return false;
            }
            // ToArray takes the whole image whatever the stream's position (the caller leaves it at the end).
            byte[] data = image == null ? new byte[0] : image.ToArray();
            if (data.Length == 0)
            {
                lastNak = CommsEngine.NAKTypes.OutOfRange;
                return false;
            }
            RaiseText(SetText, string.Format(culture, "Installing firmware {0}.{1}", versionMajor, versionMinor));
            try
            {
                using (FileStream stream = new FileStream(DeviceFolder.FirmwareFile, FileMode.Create, FileAccess.Write))
                {
                    int done = 0;
                    while (done < data.Length)
                    {
                        int count = Math.Min(ChunkSize, data.Length - done);
                        stream.Write(data, done, count);
                        done += count;
                        RaiseProgress((uint)done, data.Length);
                        RaiseText(SetRemainingText, string.Format(culture, "{0:N0} bytes remaining", data.Length - done));
                    }
                }
            }
            catch (Exception)
            {
                lastNak = CommsEngine.NAKTypes.StorageError;
                return false;
            }
            Dictionary<string, string> changes = new Dictionary<string, string>();
            changes["firmware_major"] = versionMajor.ToString(CultureInfo.InvariantCulture);
            changes["firmware_minor"] = versionMinor.ToString(CultureInfo.InvariantCulture);
            if (!Store(changes))
            {
                return false;
            }
            RaiseText(SetText, string.Format(culture, "Firmware {0}.{1} installed", versionMajor, versionMinor));
            return true;
        }

        private void RaiseText(SetTextEventHandler handler, string text)
        {
            if (handler != null)
            {
                handler(this, new SetTextEventArgs(text));
            }
        }

        private void RaiseProgress(uint bytesWritten, long bytesTotal)
        {
            SetProgressBytesEventHandler handler = SetProgressBytes;
            if (handler != null)
            {
                handler(this, new SetProgressBytesEventArgs(bytesWritten, bytesTotal));
            }
        }

        #endregion

        #region Tokens

        // supports_tokens= (default true for model 18); false when not connected.
        public bool supportsTokens
        {
            get
            {
                Dictionary<string, string> settings = Device();
                return settings != null && DeviceFolder.GetFlag(settings, "supports_tokens", DeviceFolder.GetUInt(settings, "model", 0) == 18);
            }
        }

        // supports_towbar_tokens= (default true for model 15); false when not connected.
        public bool supportsTowbarTokens
        {
            get
            {
                Dictionary<string, string> settings = Device();
                return settings != null && DeviceFolder.GetFlag(settings, "supports_towbar_tokens", DeviceFolder.GetUInt(settings, "model", 0) == 15);
            }
        }

        // tokens= (the token count), with token_data= in data; 0 and 0 when not connected.
        public byte GetPincodeAccessTokens(out uint data)
        {
            data = 0;
            Dictionary<string, string> settings = Device();
            if (settings == null)
            {
                return 0;
            }
            data = DeviceFolder.GetUInt(settings, "token_data", 0);
            return (byte)DeviceFolder.GetUInt(settings, "tokens", 0);
        }

        // Stores tokens=, token_type= and token_data=; ignored when not connected.
        public void SetPincodeAccessTokens(byte tokens, byte tokenType, uint data)
        {
            if (Device() == null)
            {
                return;
            }
            Dictionary<string, string> changes = new Dictionary<string, string>();
            changes["tokens"] = tokens.ToString(CultureInfo.InvariantCulture);
            changes["token_type"] = tokenType.ToString(CultureInfo.InvariantCulture);
            changes["token_data"] = data.ToString(CultureInfo.InvariantCulture);
            Store(changes);
        }

        // towbar_tokens= (the token count), with towbar_data= in data; 0 and null when not connected.
        public byte GetTowbarTokens(out byte[] data)
        {
            data = null;
            Dictionary<string, string> settings = Device();
            if (settings == null)
            {
                return 0;
            }
            data = DeviceFolder.GetBytes(settings, "towbar_data");
            return (byte)DeviceFolder.GetUInt(settings, "towbar_tokens", 0);
        }

        // towbar_subscription= (a number, default None), with towbar_data= in data; None and null when not connected.
        public SubscriptionType GetTowbarSubscriptionType(out byte[] data)
        {
            data = null;
            Dictionary<string, string> settings = Device();
            if (settings == null)
            {
                return SubscriptionType.None;
            }
            data = DeviceFolder.GetBytes(settings, "towbar_data");
            return (SubscriptionType)(byte)DeviceFolder.GetUInt(settings, "towbar_subscription", 0);
        }

        // Stores towbar_tokens=, towbar_subscription= and towbar_data= (hex); ignored when not connected.
        public void SetTowbarTokens(byte tokens, SubscriptionType subscription, byte[] data)
        {
            if (Device() == null)
            {
                return;
            }
            Dictionary<string, string> changes = new Dictionary<string, string>();
            changes["towbar_tokens"] = tokens.ToString(CultureInfo.InvariantCulture);
            changes["towbar_subscription"] = ((byte)subscription).ToString(CultureInfo.InvariantCulture);
            changes["towbar_data"] = DeviceFolder.ToHex(data);
            Store(changes);
        }

        #endregion

        #region File system

        // Maps a device path ("\dir\file", "A:\dir\file", "dir/file") into storage/, or null when it
        // can't be (null, "..", a second ':' or a NUL). Names match existing entries ignoring case,
        // as on the device's card; the storage folder itself stands for the root.
        private static string MapPath(string devicePath)
        {
            if (devicePath == null)
            {
                return null;
            }
            string path = devicePath;
            int colon = path.IndexOf(':');
            if (colon >= 0)
            {
                for (int i = 0; i < colon; i++)
                {
                    if (!char.IsLetterOrDigit(path[i]))
                    {
                        return null;
                    }
                }
                path = path.Substring(colon + 1);
            }
            string full = DeviceFolder.Storage;
            foreach (string part in path.Split('\\', '/'))
            {
                if (part.Length == 0 || part == ".")
                {
                    continue;
                }
                if (part == ".." || part.IndexOf(':') >= 0 || part.IndexOf('\0') >= 0)
                {
                    return null;
                }
                full = Path.Combine(full, ExistingName(full, part));
            }
            return full;
        }

        private static string ExistingName(string folder, string name)
        {
            if (Directory.Exists(folder) && !File.Exists(Path.Combine(folder, name)) && !Directory.Exists(Path.Combine(folder, name)))
            {
                foreach (string entry in Directory.GetFileSystemEntries(folder))
                {
                    string entryName = Path.GetFileName(entry);
                    if (string.Equals(entryName, name, StringComparison.OrdinalIgnoreCase))
                    {
                        return entryName;
                    }
                }
            }
            return name;
        }

        private static bool IsRoot(string full)
        {
            return full == DeviceFolder.Storage;
        }

        // The path's key in attributes.ini: relative to storage/, with '/' between names.
        private static string AttributeKey(string full)
        {
            return full.Substring(DeviceFolder.Storage.Length + 1).Replace(Path.DirectorySeparatorChar, '/');
        }

        // Mapped path while connected, or null with the NAK set.
        private string Resolve(string devicePath)
        {
            if (Device() == null)
            {
                return null;
            }
            string full = MapPath(devicePath);
            if (full == null)
            {
                lastNak = CommsEngine.NAKTypes.BadPath;
            }
            return full;
        }

        // The selected file while connected, or null with the NAK set.
        private string Current()
        {
            if (Device() == null)
            {
                return null;
            }
            if (currentFile == null || !(listing != null ? Directory.Exists(currentFile) : File.Exists(currentFile)))
            {
                currentFile = null;
                lastNak = CommsEngine.NAKTypes.NoFileOpen;
            }
            return currentFile;
        }

        // True when the path names a file; false for folders, missing files, or when not connected.
        public bool FileExists(string path)
        {
            string full = Resolve(path);
            return full != null && File.Exists(full);
        }

        // True when the path names a folder (the root always does); false otherwise or when not connected.
        public bool FolderExists(string path)
        {
            string full = Resolve(path);
            return full != null && Directory.Exists(full);
        }

        // True and the file becomes the current one; false (nothing selected) when it doesn't exist or not connected.
        // A folder opens as its listing, read-only: for each file in it, 54 bytes, the name NUL-padded
        // to 50 bytes and its attribute bits little-endian in the last four. Sub-folders are not listed.
        public bool OpenFile(string path)
        {
            currentFile = null;
            listing = null;
            string full = Resolve(path);
            if (full == null)
            {
                return false;
            }
            if (Directory.Exists(full))
            {
                string[] files = Directory.GetFiles(full);
                Array.Sort(files, StringComparer.Ordinal);
                Dictionary<string, string> attributes = DeviceFolder.Read(DeviceFolder.AttributesFile);
                listing = new byte[54 * files.Length];
                for (int i = 0; i < files.Length; i++)
                {
                    byte[] name = System.Text.Encoding.ASCII.GetBytes(Path.GetFileName(files[i]));
                    Array.Copy(name, 0, listing, 54 * i, Math.Min(name.Length, 50));
                    BitConverter.GetBytes(DeviceFolder.GetUInt(attributes, AttributeKey(files[i]), 0)).CopyTo(listing, 54 * i + 50);
                }
                currentFile = full;
                return true;
            }
            if (!File.Exists(full))
            {
                lastNak = CommsEngine.NAKTypes.NoSuchFile;
                return false;
            }
            currentFile = full;
            return true;
        }

        // Releases the current file.
        public void CloseFile()
        {
            currentFile = null;
        }

        // Size in bytes of the current file; 0 when none is open or not connected.
        public uint FileSize()
        {
            string file = Current();
            return file == null ? 0u : listing != null ? (uint)listing.Length : (uint)new FileInfo(file).Length;
        }

        // length bytes of the current file from offset; null when none is open, not connected, or
        // the range goes past the end of the file.
        public byte[] ReadFile(uint offset, uint length)
        {
            bool success;
            return ReadFile(offset, length, out success);
        }

        // As ReadFile(offset, length), with success true exactly when the bytes were returned.
        public byte[] ReadFile(uint offset, uint length, out bool success)
        {
            success = false;
            string file = Current();
            if (file == null)
            {
                return null;
            }
            try
            {
                using (Stream stream = listing != null ? (Stream)new MemoryStream(listing) : new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    if ((long)offset + length > stream.Length)
                    {
                        lastNak = CommsEngine.NAKTypes.OutOfRange;
                        return null;
                    }
                    byte[] data = new byte[length];
                    stream.Position = offset;
                    int done = 0;
                    while (done < data.Length)
                    {
                        int count = stream.Read(data, done, data.Length - done);
                        if (count <= 0)
                        {
                            lastNak = CommsEngine.NAKTypes.StorageError;
                            return null;
                        }
                        done += count;
                    }
                    success = true;
                    return data;
                }
            }
            catch (Exception)
            {
                lastNak = CommsEngine.NAKTypes.StorageError;
                return null;
            }
        }

        // True when data was written into the current file at offset (growing it as needed); false
        // when none is open, not connected, data is null, or offset is past the end of the file.
        public bool WriteFile(uint offset, byte[] data)
        {
            return Write(offset, data, false);
        }

        // As WriteFile, for whole files: raises SetProgressBytes (bytes of data written so far /
        // data's length) after each chunk, on the calling thread.
        public bool SDWriteFile(uint offset, byte[] data)
        {
            return Write(offset, data, true);
        }

        private bool Write(uint offset, byte[] data, bool reportProgress)
        {
            string file = Current();
            if (file == null || listing != null)
            {
                return false;
            }
            if (data == null)
            {
                lastNak = CommsEngine.NAKTypes.OutOfRange;
                return false;
            }
            try
            {
                using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Write, FileShare.Read))
                {
                    if (offset > stream.Length)
                    {
                        lastNak = CommsEngine.NAKTypes.OutOfRange;
                        return false;
                    }
                    stream.Position = offset;
                    int done = 0;
                    while (done < data.Length)
                    {
                        int count = Math.Min(ChunkSize, data.Length - done);
                        stream.Write(data, done, count);
                        done += count;
                        if (reportProgress)
                        {
                            RaiseProgress((uint)done, data.Length);
                        }
                    }
                }
                return true;
            }
            catch (Exception)
            {
                lastNak = CommsEngine.NAKTypes.StorageError;
                return false;
            }
        }

        // True when the current file was emptied; false (see GetNAKByte) when none is open or not connected.
        public bool ClearFileContents()
        {
            string file = Current();
            if (file == null)
            {
                return false;
            }
            try
            {
                using (new FileStream(file, FileMode.Truncate, FileAccess.Write))
                {
                }
                return true;
            }
            catch (Exception)
            {
                lastNak = CommsEngine.NAKTypes.StorageError;
                return false;
            }
        }

        // 1 = created empty (an existing file is emptied), attributes 0; 6 = the parent folder
        // doesn't exist; 0 = refused (not connected, bad path, the root, or a folder of that name).
        public int CreateFile(string path)
        {
            string full = Resolve(path);
            if (full == null)
            {
                return 0;
            }
            if (IsRoot(full) || Directory.Exists(full))
            {
                lastNak = CommsEngine.NAKTypes.BadPath;
                return 0;
            }
            if (!Directory.Exists(Path.GetDirectoryName(full)))
            {
                lastNak = CommsEngine.NAKTypes.NoSuchFolder;
                return 6;
            }
            try
            {
                File.WriteAllBytes(full, new byte[0]);
                StoreAttribute(full, 0);
                return 1;
            }
            catch (Exception)
            {
                lastNak = CommsEngine.NAKTypes.StorageError;
                return 0;
            }
        }

        // 1 = deleted; 0 = refused (not connected, bad path, no such file, or a folder).
        public int DeleteFile(string path)
        {
            string full = Resolve(path);
            if (full == null)
            {
                return 0;
            }
            if (!File.Exists(full))
            {
                lastNak = CommsEngine.NAKTypes.NoSuchFile;
                return 0;
            }
            try
            {
                File.Delete(full);
                if (currentFile == full)
                {
                    currentFile = null;
                }
                StoreAttribute(full, 0);
                return 1;
            }
            catch (Exception)
            {
                lastNak = CommsEngine.NAKTypes.StorageError;
                return 0;
            }
        }

        // 1 = created, or already there as a folder; 6 = the parent folder doesn't exist;
        // 0 = refused (not connected, bad path, or a file of that name).
        public int CreateFolder(string path)
        {
            string full = Resolve(path);
            if (full == null)
            {
                return 0;
            }
            if (Directory.Exists(full))
            {
                return 1;
            }
            if (File.Exists(full))
            {
                lastNak = CommsEngine.NAKTypes.BadPath;
                return 0;
            }
            if (!Directory.Exists(Path.GetDirectoryName(full)))
            {
                lastNak = CommsEngine.NAKTypes.NoSuchFolder;
                return 6;
            }
            try
            {
                Directory.CreateDirectory(full);
                return 1;
            }
            catch (Exception)
            {
                lastNak = CommsEngine.NAKTypes.StorageError;
                return 0;
            }
        }

        // 1 = the bits under mask were set from attributes (the others kept; attributes.ini holds
        // them); 0 = refused (not connected, bad path, the root, or no such file or folder).
        public int SetFileAttributes(string path, byte attributes, byte mask)
        {
            string full = Resolve(path);
            if (full == null)
            {
                return 0;
            }
            if (IsRoot(full) || (!File.Exists(full) && !Directory.Exists(full)))
            {
                lastNak = CommsEngine.NAKTypes.NoSuchFile;
                return 0;
            }
            try
            {
                uint old = DeviceFolder.GetUInt(DeviceFolder.Read(DeviceFolder.AttributesFile), AttributeKey(full), 0);
                StoreAttribute(full, (byte)((old & ~(uint)mask) | (uint)(attributes & mask)));
                return 1;
            }
            catch (Exception)
            {
                lastNak = CommsEngine.NAKTypes.StorageError;
                return 0;
            }
        }

        // Records a file's attribute byte in attributes.ini; 0 removes its line.
        private static void StoreAttribute(string full, byte value)
        {
            string key = AttributeKey(full);
            Dictionary<string, string> values = DeviceFolder.Read(DeviceFolder.AttributesFile);
            if (value == 0 && !values.ContainsKey(key))
            {
                return;
            }
            Dictionary<string, string> changes = new Dictionary<string, string>();
            changes[key] = value == 0 ? null : value.ToString(CultureInfo.InvariantCulture);
            DeviceFolder.Write(DeviceFolder.AttributesFile, changes, false);
        }

        #endregion
    }
}
