/*
 * Event arguments carrying a VidPid and a separate connection flag that is independent of
 * VidPid.Connected.
 */
using System;

namespace WirelessDevicePairingUtility
{
    public class DeviceListenerEvent : EventArgs
    {
        Common.VidPid vidpid;
        bool connected;

        public DeviceListenerEvent(Common.VidPid vidpid, bool connected)
        {
            this.vidpid = vidpid;
            this.connected = connected;
        }

        public Common.VidPid GetVidPid() { return vidpid; }
        public bool IsConnected() { return connected; }
    }
}
