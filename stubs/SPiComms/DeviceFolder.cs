// Stand-in for the device and its comms library, written from the program's calls. It simulates
// one device whose state lives in a folder on disk: $SPICOMMS_DEVICE_DIR, or ~/.spicomms-device.
// This file knows that folder: device.ini (the device's identity and settings, key=value lines),
// storage/ (the device's files), attributes.ini (their attribute bytes) and firmware.bin (the last
// firmware image installed).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace SPiComms
{
    internal static class DeviceFolder
    {
        public static string Root
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("SPICOMMS_DEVICE_DIR");
                if (!string.IsNullOrEmpty(dir))
                {
                    return Path.GetFullPath(dir);
                }
                string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                if (string.IsNullOrEmpty(home))
                {
                    home = Environment.GetEnvironmentVariable("HOME") ?? ".";
                }
                return Path.GetFullPath(Path.Combine(home, ".spicomms-device"));
            }
        }

        public static string SettingsFile { get { return Path.Combine(Root, "device.ini"); } }

        public static string AttributesFile { get { return Path.Combine(Root, "attributes.ini"); } }

        public static string FirmwareFile { get { return Path.Combine(Root, "firmware.bin"); } }

        public static string Storage { get { return Path.Combine(Root, "storage"); } }

        // The device is plugged in exactly when its settings file exists.
        public static bool IsPresent()
        {
            return File.Exists(SettingsFile);
        }

        // Reads key=value lines; blank lines and lines starting with # or ; are skipped. Keys are
        // not case sensitive. A missing file reads as empty.
        public static Dictionary<string, string> Read(string file)
        {
            Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (!File.Exists(file))
            {
                return values;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                string key;
                string value;
                if (Split(line, out key, out value))
                {
                    values[key] = value;
                }
            }
            return values;
        }

        // Writes the changed keys back, keeping the other lines and comments as they were. A null
        // value removes the key. When mustExist is set the file is only updated, never created.
        public static bool Write(string file, Dictionary<string, string> changes, bool mustExist)
        {
            if (mustExist && !File.Exists(file))
            {
                return false;
            }
            List<string> lines = new List<string>();
            Dictionary<string, string> left = new Dictionary<string, string>(changes, StringComparer.OrdinalIgnoreCase);
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    string key;
                    string value;
                    if (Split(line, out key, out value) && changes.ContainsKey(key))
                    {
                        if (left.ContainsKey(key) && left[key] != null)
                        {
                            lines.Add(key + "=" + left[key]);
                        }
                        left.Remove(key);
                        continue;
                    }
                    lines.Add(line);
                }
            }
            foreach (KeyValuePair<string, string> pair in left)
            {
                if (pair.Value != null)
                {
                    lines.Add(pair.Key + "=" + pair.Value);
                }
            }
            File.WriteAllLines(file, lines.ToArray());
            return true;
        }

        // The key ends at the last '=', so keys that are file paths may contain '='.
        private static bool Split(string line, out string key, out string value)
        {
            key = null;
            value = null;
            string text = line.Trim();
            if (text.Length == 0 || text.StartsWith("#") || text.StartsWith(";"))
            {
                return false;
            }
            int equals = text.LastIndexOf('=');
            if (equals <= 0)
            {
                return false;
            }
            key = text.Substring(0, equals).Trim();
            value = text.Substring(equals + 1).Trim();
            return true;
        }

        // Decimal, or hexadecimal with a 0x prefix.
        public static bool TryGetUInt(Dictionary<string, string> values, string key, out uint result)
        {
            result = 0;
            string text;
            if (!values.TryGetValue(key, out text))
            {
                return false;
            }
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                return uint.TryParse(text.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out result);
            }
            return uint.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out result);
        }

        public static uint GetUInt(Dictionary<string, string> values, string key, uint defaultValue)
        {
            uint result;
            return TryGetUInt(values, key, out result) ? result : defaultValue;
        }

        // 1/0, true/false, yes/no.
        public static bool GetFlag(Dictionary<string, string> values, string key, bool defaultValue)
        {
            string text;
            if (!values.TryGetValue(key, out text))
            {
                return defaultValue;
            }
            text = text.ToLowerInvariant();
            return text == "1" || text == "true" || text == "yes";
        }

        public static string GetText(Dictionary<string, string> values, string key, string defaultValue)
        {
            string text;
            return values.TryGetValue(key, out text) && text.Length != 0 ? text : defaultValue;
        }

        // Bytes written as hex digits, e.g. 5344303132333435; spaces are allowed between bytes.
        public static byte[] GetBytes(Dictionary<string, string> values, string key)
        {
            string text = GetText(values, key, string.Empty).Replace(" ", string.Empty);
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                text = text.Substring(2);
            }
            byte[] bytes = new byte[text.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                if (!byte.TryParse(text.Substring(i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out bytes[i]))
                {
                    return new byte[0];
                }
            }
            return bytes;
        }

        public static string ToHex(byte[] bytes)
        {
            return bytes == null ? string.Empty : BitConverter.ToString(bytes).Replace("-", string.Empty);
        }

        // Port name the device shows up on; COM3 unless device.ini says port=.
        public static string Port(Dictionary<string, string> values)
        {
            return GetText(values, "port", "COM3");
        }
    }
}
