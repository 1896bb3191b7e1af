// Stand-in for the vendor's device library: the USB devices can't be had here.
// The connected devices are the lines "VID PID MIDCODE" (hex) of the devices file,
// whose path is in the environment variable DEVICES_FILE, else devices.txt in the working directory.
using System;
using System.IO;
using System.Linq;

namespace WirelessDevicePairingUtility
{
    public class DeviceInterface
    {
        static string DevicesFile
        {
            get { return Environment.GetEnvironmentVariable("DEVICES_FILE") ?? "devices.txt"; }
        }

        internal static string[][] ReadDevices()
        {
            if (!File.Exists(DevicesFile))
                return new string[0][];
            return File.ReadAllLines(DevicesFile)
                .Select(line => line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                .Where(fields => fields.Length == 3).ToArray();
        }

        internal static int FindDevice(string[][] devices, uint vid, uint pid)
        {
            return Array.FindIndex(devices, fields => Convert.ToUInt32(fields[0], 16) == vid && Convert.ToUInt32(fields[1], 16) == pid);
        }

        public IntPtr OpenDev(uint vid, uint pid, int devinterface, int path, int reporttype, int featurelen, int inputlen, int outputlen)
        {
            return FindDevice(ReadDevices(), vid, pid) < 0 ? IntPtr.Zero : new IntPtr((long)(vid << 16 | pid));
        }

        public void CloseDev(IntPtr handle)
        {
        }

        //Returns 2 on success
        public int SendCommand(IntPtr handle, int transactionid, byte cmdcls, byte cmdid, int param1, int param2, int datasize, int retries, int timeout, byte[] writedata, byte[] readdata)
        {
            string[][] devices = ReadDevices();
            long vidpid = handle.ToInt64();
            int index = FindDevice(devices, (uint)(vidpid >> 16), (uint)(vidpid & 0xFFFF));
            if (index < 0)
                return 1;
            if (cmdid == Common.SetDockMIDCodeCMDID || cmdid == Common.SetDeviceMIDCodeCMDID)
            {
                devices[index][2] = BitConverter.ToString(writedata, 0, 4).Replace("-", "");
                File.WriteAllLines(DevicesFile + ".new", devices.Select(fields => string.Join(" ", fields)));
                File.Replace(DevicesFile + ".new", DevicesFile, null);
            }
            else
            {
                for (int i = 0; i < 4; i++)
                    readdata[i] = Convert.ToByte(devices[index][2].Substring(2 * i, 2), 16);
            }
            return 2;
        }
    }
}
