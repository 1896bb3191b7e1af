/*
 * Reads the comma-separated settings file once, at construction, and exposes each device row by a
 * 1-based index, so index 2 reads the second kept line. Fields are positional: VID, PID, report
 * type, feature, input and output report lengths, product name, device name.
 */
using System.Collections.Generic;
using System.IO;

namespace WirelessDevicePairingUtility
{
    //The product's settings file (LanceheadWireless.txt and the others): one device a line, 1 the dongle, 2 the mouse, 3 the keyboard
    public class UpdateInfo
    {
        List<string[]> devices = new List<string[]>();
        public int CurDevIndex;

        public UpdateInfo(string settingsfile)
        {
            foreach (string line in File.ReadAllLines(settingsfile))
            {
                // A line is skipped as a comment only when # is its first character, so an
                // indented # line is kept as a device row. Fields are not trimmed.
                if (line.Trim() != "" && !line.StartsWith("#"))
                    devices.Add(line.Split(','));
            }
        }

        public int SupportDevCount
        {
            get { return devices.Count; }
        }

        public string GetVID(int index) { return devices[index - 1][0]; }
        public string GetPID(int index) { return devices[index - 1][1]; }
        /// <summary>
        /// int.Parse throws FormatException on a non-number, and a row with too few fields throws
        /// IndexOutOfRangeException.
        /// </summary>
        public int GetDevReportType(int index) { return int.Parse(devices[index - 1][2]); }
        public int GetFeatureRptLen(int index) { return int.Parse(devices[index - 1][3]); }
        public int GetInputRptLen(int index) { return int.Parse(devices[index - 1][4]); }
        public int GetOutputRptLen(int index) { return int.Parse(devices[index - 1][5]); }
        public string GetProductName(int index) { return devices[index - 1][6]; }
        public string GetDeviceName(int index) { return devices[index - 1][7]; }
    }
}
