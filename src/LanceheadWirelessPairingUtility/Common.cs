/*
 * Process-wide static state with no locking: the parsed settings, the page Program.Main shows
 * next, connection and pairing flags, theme colour and button spacing, and command byte values.
 * VidPid turns hexadecimal ID strings into numbers.
 */
using System;
using System.Drawing;

namespace WirelessDevicePairingUtility
{
    public static class Common
    {
        public static UpdateInfo updateInfo;
        public static PageIndex NextPage;

        public static bool dongleconn = false;
        public static bool mouseconn = false;
        public static bool iskbpairing = false;
        public static int Mousestatus = 0; //0 unpaired, 1 paired
        public static int KBstatus = 0;

        public static Color greendarktheme = Color.FromArgb(68, 214, 44);
        public static Color btnfontcolor = Color.White;
        public static int hspacebtnbottom = 33;
        public static int wspacebutton = 23;

        //Device commands
        public const byte DeviceInformationCmdCls = 0x00;
        /// <summary>
        /// Each Get code is its Set code with the high bit 0x80 added, so Set 0x02 gives Get 0x82.
        /// </summary>
        public const byte GetMouseMIDCodeCMDID = 0x81;
        public const byte SetDockMIDCodeCMDID = 0x02;
        public const byte GetDockMIDCodeCMDID = 0x82;
        public const byte SetDeviceMIDCodeCMDID = 0x03;
        public const byte GetDeviceMIDCodeCMDID = 0x83;

        public class VidPid
        {
            public uint Vid;
            public uint Pid;
            public bool Connected;

            /// <summary>
            /// Parses both strings as base 16, so "1A2B" becomes 6699; an empty or non-hex string
            /// throws FormatException.
            /// </summary>
            public VidPid(string vid, string pid, bool connected)
            {
                Vid = Convert.ToUInt32(vid, 16);
                Pid = Convert.ToUInt32(pid, 16);
                Connected = connected;
            }
        }
    }
}
